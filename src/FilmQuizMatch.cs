using UnityEngine;

// State of a friend challenge, read and set across the scenes of a match.
public class FilmQuizMatch : MonoBehaviour {

	public static int player, player1Points, player2Points, firstQNo;
	public static string challengeInstanceId, fileName, catCode;
	public static float tempScore;
}
