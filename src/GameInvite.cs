using UnityEngine;

// An entry of the challenge invites list, filled by ChallengeManager.
public class GameInvite : MonoBehaviour {

	public string challengeId, inviteName, inviteExpiry, facebookId, opponentGsId;
	public string stringfirstNo, stringplayer1points;
}
