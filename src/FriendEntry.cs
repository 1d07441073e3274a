using UnityEngine;
using System.Collections.Generic;

// An entry of the friends list, filled by FriendsManager.
public class FriendEntry : MonoBehaviour {

	public string userName, id, facebookId;
	public bool isOnline;

	// on clicking the entry's challenge button
	public void ChallengeFriend() {
		ChallengeManager.instance.ChallengeUser (new List<string> { id });
	}
}
