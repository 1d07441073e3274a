using UnityEngine;
using UnityEngine.SceneManagement;

// An entry of the challenge invites list, filled by ChallengeManager.
public class GameInvite : MonoBehaviour {

	public string challengeId, inviteName, inviteExpiry, facebookId, opponentGsId;
	public string stringfirstNo, stringplayer1points;

	// on clicking the entry's play button: this player is number 2 of the challenger's match
	public void PlayChallenge() {
		ChallengeManager.instance.challengeID = challengeId;
		ChallengeManager.instance.stringfirstNo = stringfirstNo;
		ChallengeManager.instance.stringplayer1points = stringplayer1points;
		ChallengeManager.reMatchFriendId = opponentGsId;
		FriendCard.nameStatic = inviteName;
		FriendCard.facebookStatic = facebookId;
		SetMatch ();
		SceneManager.LoadScene ("CntdownPreMulti");
	}

	protected virtual void SetMatch() {
		FilmQuizMatch.player = 2;
		FilmQuizMatch.challengeInstanceId = challengeId;
		FilmQuizMatch.player1Points = int.Parse (stringplayer1points);
		// ChallengeUser sent the first question's number divided by 6
		FilmQuizMatch.firstQNo = int.Parse (stringfirstNo) * 6;
		OpenGameInvite.openMulti = false;
	}
}
