using UnityEngine;

// State of an open challenge; kept apart from the friend challenge's FilmQuizMatch.
public class FilmQuizOpenMatch : MonoBehaviour {

	public static int player, player1Points, player2Points, firstQNo;
	public static string challengeInstanceId, fileName, catCode, stringfirstQNo;
	public static float tempScore;
}
