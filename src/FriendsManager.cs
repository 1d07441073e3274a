/*
 * Builds or counts the player's game friends, depending on the active scene. In "Multiplay" one
 * entry is instantiated per friend into the grid. In "PreMultiplay" friends are only counted. Both
 * paths clear earlier entries first and send a friends-list request. When it succeeds with zero
 * friends, the "no friends" object is shown.
 */
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using UnityEngine.SceneManagement;

public class FriendsManager : MonoBehaviour {

	public GameObject friendEntryPrefab, noFriends;
	public LayoutGroup friendGrid;
	public List<GameObject> friends = new List<GameObject>();

	void Start(){

		if (SceneManager.GetActiveScene ().name == "Multiplay") {
			GetFriends ();
		}
		if (SceneManager.GetActiveScene ().name == "PreMultiplay") {
			CountFriends ();
		}
	}

	void GetFriends(){

		// Destroys entries from an earlier call and empties the list so a repeated call does not
		// stack duplicate cards.
		for (int f = 0; f < friends.Count; f++) {
			Destroy (friends [f]);
		}

		friends.Clear ();

		new ListGameFriendsRequest ().Send ((response) => {

			// On an error response nothing is created and the "no friends" object keeps its
			// current state.
			if(response.HasErrors){
			}
			else {
				int creations = 0;

				foreach(ListGameFriendsResponse._Player player in response.Friends) {

					GameObject friendEntry = Instantiate<GameObject>(friendEntryPrefab);

					friendEntry.GetComponent<FriendEntry>().userName = player.DisplayName;

					friendEntry.GetComponent<FriendEntry>().id = player.Id;

					friendEntry.GetComponent<FriendEntry>().isOnline = (bool)player.Online;

					friendEntry.GetComponent<FriendEntry>().facebookId = player.ExternalIds.GetString("FB");

					friends.Add(friendEntry);

					// Passing false keeps the prefab's local transform instead of its world
					// position, so the grid's layout places the entry.
					friendEntry.transform.SetParent(friendGrid.transform, false);

					creations++;
				}
				// Only ever activates the placeholder; nothing here hides it again.
				if (creations == 0) {
					noFriends.SetActive (true);
				}
			}
		});
	}

	void CountFriends(){


		for (int f = 0; f < friends.Count; f++) {
			Destroy (friends [f]);
		}

		friends.Clear ();

		new ListGameFriendsRequest ().Send ((response) => {

			if(response.HasErrors){
			}
			else {
				int creations = 0;

				foreach(ListGameFriendsResponse._Player player in response.Friends) {

					creations++;
				}

				if (creations == 0) {
					noFriends.SetActive (true);
				}
			}
		});
	}
}
