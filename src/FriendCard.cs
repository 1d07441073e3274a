/*
 * Shows the opponent's name and profile picture only when the local player is player 2 in either
 * match type, and otherwise destroys the label, picture and mask components. Both values come from
 * the static fields, which must be set before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using UnityEngine.SceneManagement;

public class FriendCard : MonoBehaviour {

	/// <summary>
	/// Static, so the values can be written before any card exists and are read here when the card
	/// starts.
	/// </summary>
	public static string nameStatic, facebookStatic;
	public Text nameLabel;
	public RawImage profilePicture;
	public Image mask;
	public Texture defaultPic;

	void Start(){
		if (FilmQuizMatch.player == 2 || FilmQuizOpenMatch.player == 2) {
			UpdateFriend ();
		} else {
			Destroy (nameLabel);
			Destroy (profilePicture);
			Destroy (mask);
		}
	}

	public void UpdateFriend(){

		nameLabel.text = nameStatic;

		if (facebookStatic != null) {
			StartCoroutine (getFBPicture ());
		} else {
			profilePicture.texture = defaultPic;
		}
	}

	public IEnumerator getFBPicture(){
		
		var www = new WWW ("http://graph.facebook.com/" + facebookStatic + "/picture?width=128&height=128");

		// Suspends the coroutine until the Facebook picture download finishes, so the texture
		// below is read only afterwards.
		yield return www;

		profilePicture.texture = www.texture;

	}
}
