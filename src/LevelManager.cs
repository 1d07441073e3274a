/*
 * Holds button handlers for scene navigation, menus, links and starting matches. Match handlers
 * reset static scores and the rematch id before loading a multiplayer scene.
 * CheckInternetConnection checks the connection and the Facebook–GameSparks link before starting a
 * challenge. After a half-second wait, WaitSeconds moves a countdown scene on to the scene that
 * fits the category or the kind of match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UTNotifications;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;
using Facebook.Unity;
using GameSparks;
using GameSparks.Core;
using GameSparks.Api.Responses;



public class LevelManager : MonoBehaviour {

	public GameObject settingsCanv;
	public GameObject instuctionsCanv;
	/// <summary>
	/// Read by IsFBConnect on MainLogin to show the login button even when the first Facebook login
	/// is already recorded.
	/// </summary>
	public static bool showFBLoginBtn;
	public Canvas parent;

	public void LoadLevel(string name)
	{

		SceneManager.LoadScene (name);	

	}

	/// <summary>
	/// The scene changes after a 0.5 second delay, not at once.
	/// </summary>
	public void LoadLevelFromCntdown ()
	{
		StartCoroutine (WaitSeconds ());
	}

	public void LikeUsFB() {

		Analytics.CustomEvent ("LikeusOnFacebook");
		Application.OpenURL ("fb://page/YOUR_PAGE_ID");
	}

	// play a challenge menu selected
	public void Player1() {
		// Points and the rematch id are cleared so a new challenge does not inherit values from an
		// earlier match.
		FilmQuizMatch.player = 1;
		ChallengeManager.reMatchFriendId = string.Empty;
		FilmQuizMatch.player1Points = 0;
		FilmQuizMatch.player2Points = 0;
		SceneManager.LoadScene ("Multiplay");
	}

	// play with someone from a shared challenge or openchallenge
	public void Player1forPlayOthers() {
		FilmQuizOpenMatch.player = 1;
		FilmQuizOpenMatch.player1Points = 0;
		FilmQuizOpenMatch.player2Points = 0;

		ChallengeManager.reMatchFriendId = string.Empty;
		SceneManager.LoadScene ("MultiOthersPlay");
	}
		

	//Notifications

	public void CreateLocalNotification()
	{

		Dictionary<string,string> userData = new Dictionary<string,string>();
		userData.Add("user", "data");
		Manager.Instance.PostLocalNotification("Test Title", "This is my Test Local Notification", 1, userData, "film_quiz", -1);

	}


	// check if play packs scene or actual questions' scene.
	public void CheckifUnitDone() {

		// A finished unit is recorded as a PlayerPrefs key made of category plus unit, so "quotes"
		// with unit "2" checks "quotes2"; only its existence matters.
		string completeUnit = CategorySelect.category + UnitSelect.unit;

		if (PlayerPrefs.HasKey (completeUnit)) {

			EMMotionManager.Open ("Motion720c8");


		} else {

			SceneManager.LoadScene ("Countdown");
		}
	}

	public void Settings ()
	{

		Analytics.CustomEvent ("Settings");
		settingsCanv.SetActive (true);

	}

	public void Instructions ()
	{

		instuctionsCanv.SetActive (true);

	}

	public void showFBloginBtn()
	{
		showFBLoginBtn = true;
		SceneManager.LoadScene ("MainLogin");
	}

	public void QuitApp() {
		// Deletes all cached bundles, so the next run downloads the unit pictures again whatever
		// their version.
		Caching.CleanCache();
		Application.Quit ();
	
	}

	public void SavefromLevelMngr() {
		ScoreSystem.Save ();
	}

	public void SuggestQuestion() {

		Application.OpenURL ("http://www.gamestudio.example/suggest_page.php");
	}

	public void GotoCredits() {
		Application.OpenURL("http://www.gamestudio.example/fqcredits/fqcreditsmain.html");

	}

	/// <summary>
	/// async void: the method returns at the await, and the chosen panel or scene appears once the
	/// check completes.
	/// </summary>
	public async void CheckInternetConnection() {


		// just incase GameSparks didn't connect before 
		if (FB.IsLoggedIn) {
			
			// Reconnecting first gives GameSparks another chance before LoginUI.isGSandFBconnect
			// is read below.
			GS.Reconnect ();


		}

	

		if (!await CheckInternet.CheckForInternetConnection()) {
		
			// Instantiates the NoInternet prefab from Resources on the canvas, keeping its local
			// layout.
			var NoInternetCon = (GameObject)Instantiate (Resources.Load ("NoInternet", typeof(GameObject)));
			NoInternetCon.transform.SetParent (parent.transform, false);

		} // so know this has to be Player 1. Player 2 not connected and doesnt seem to yet or doesn't have to
		else if (!LoginUI.isGSandFBconnect) {
			var FBnotConnected = (GameObject)Instantiate (Resources.Load ("NoFacebookConnect", typeof(GameObject)));
			FBnotConnected.transform.SetParent (parent.transform, false);


		//  FB not synced up to GameSparks
		} else {
	
			Analytics.CustomEvent ("StartNewChallengeButton");
			Player1 ();


		}
	}

	IEnumerator WaitSeconds() {

		yield return new WaitForSeconds (0.5f);

			// Actors units have their own play scene, and every other category uses Play Scene.
			if (SceneManager.GetActiveScene().name == "Countdown" && CategorySelect.category != "actors") {
				SceneManager.LoadScene ("Play Scene");
			}
			if (SceneManager.GetActiveScene().name == "Countdown" && CategorySelect.category == "actors") {
				SceneManager.LoadScene ("PlayActors");
			}
			// OpenGameInvite.openMulti picks between an open match with others and a regular
			// multiplayer match.
			if (SceneManager.GetActiveScene().name == "CntdownPreMulti" && !OpenGameInvite.openMulti) {
				SceneManager.LoadScene ("Multiplay");
			} else if (SceneManager.GetActiveScene().name == "CntdownPreMulti" && OpenGameInvite.openMulti) {
				SceneManager.LoadScene ("MultiOthersPlay");
			}
	}
}
