/*
 * Holds a finished challenge's players and shows them as "A VS B", then destroys itself after a
 * tween only when allowed.
 */
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using UnityEngine.SceneManagement;

public class GameComplete : MonoBehaviour {

	public string challengeId, challengerId;
	public List<string> playerNames= new List<string>();
	public List<string> playerIds= new List<string>();
	public bool canDestroy;
	public Text challengeLabel, statusLabel;

	void Start(){
		// playerNames must hold at least two names before Start, or indexing throws.
		challengeLabel.text = playerNames [0] + " VS " + playerNames [1];
	}

	public void DestroyAfterTween(){

		if (canDestroy) {
			Destroy (gameObject);
		}
	}

}
