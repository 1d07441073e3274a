// An entry of the open challenges list, filled by ChallengeManager.
public class OpenGameInvite : GameInvite {

	// Set when the match comes from an open challenge rather than a friend's.
	public static bool openMulti;

	protected override void SetMatch() {
		FilmQuizOpenMatch.player = 2;
		FilmQuizOpenMatch.challengeInstanceId = challengeId;
		FilmQuizOpenMatch.player1Points = int.Parse (stringplayer1points);
		FilmQuizOpenMatch.stringfirstQNo = stringfirstNo;
		openMulti = true;
	}
}
