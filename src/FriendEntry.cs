using UnityEngine;

// An entry of the friends list, filled by FriendsManager.
public class FriendEntry : MonoBehaviour {

	public string userName, id, facebookId;
	public bool isOnline;
}
