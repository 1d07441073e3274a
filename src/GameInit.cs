/*
 * Runs on scene start in several scenes to restore saved state and react to server flags and
 * tapped notifications. Every scene shows the version, resumes a stored booster, resets both match
 * player numbers and loads the score. In MainLogin it also records coins, stores the kind of a
 * tapped push and asks the server whether a sale is running. Later scenes then fetch and show that
 * sale once per run and route the stored push kind to a scene or a gift. Main Menu fetches check
 * dates that light the bells, and payForSale grants whatever the sale name contains.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UTNotifications;


public class GameInit : MonoBehaviour {

	/// <summary>
	/// Holds the sale check file's text whenever it is anything other than "0".
	/// </summary>
	public static  string eventNo;
	/// <summary>
	/// Filled by the notification click handler and cleared by the first scene that acts on it, so
	/// each push is handled once.
	/// </summary>
	public static string kindofPush;

	/// <summary>
	/// Static, so once the popup has shown it stays true across scene loads for the rest of the
	/// run.
	/// </summary>
	static bool saleShowed;
	string saleofWhat;
	/// <summary>
	/// Coin amount for an "othercoins" sale, taken from the fourth line of the event file.
	/// </summary>
	int otherCoins;

	public GameObject eventPop;
	public Text eventText;
	public Text offSale;

	public static bool isThereEvent;
	public Text versionNo;
	public GameObject pushBonus;
	public ParticleSystem coinExposion;

	public GameObject bell1;
	public GameObject bell2;

	public static string movieOfDayDate;
	public static string newsDate;

	// Use this for initialization
	void Start () {

		if (versionNo != null)
			versionNo.text = "Version " + Application.version;

		// if boosterstart was set
		if (PlayerPrefs.HasKey ("timeStartBooster"))
			LoginUI.boosterIsOn ();

		// reset player variable before play
		FilmQuizMatch.player = 0;
		FilmQuizOpenMatch.player = 0;

		// Get play history from phone memory
		ScoreSystem.Load ();

		if (SceneManager.GetActiveScene ().name == "MainLogin") {

			// Taken right after ScoreSystem.Load, so it is the coin count the player had at login.
			UnitsOpened.coinsHad = ScoreSystem.coins;

			// a push that the player tapped gives its kind in its user data
			Manager.Instance.OnNotificationClicked += (notification) => notification.userData.TryGetValue ("kind", out kindofPush);

			// if there is a flash sale set by server
			StartCoroutine (GetIsThereEvent ());
		}


		// start sale in this scene when open another game 
		if (SceneManager.GetActiveScene ().name != "MainLogin" && isThereEvent && !saleShowed) {
			// The popup opens at once, while its texts and saleofWhat are filled only when the
			// event download completes.
			StartCoroutine (GetOurEvent ());
			showEventPop ();
		}

		if (SceneManager.GetActiveScene ().name != "MainLogin" && kindofPush == "newchallenge") {
			kindofPush = string.Empty;
			SceneManager.LoadScene ("PreMultiplay");

		}

		// Unlike the other push kinds, a gift is handled in any scene except Main Menu, MainLogin
		// included.
		if (SceneManager.GetActiveScene ().name != "Main Menu" && kindofPush == "gift")
		{
			kindofPush = string.Empty;
			pushBonus.SetActive (true);
		}

		if (SceneManager.GetActiveScene ().name != "MainLogin" && kindofPush == "news") {
			kindofPush = string.Empty;
			SceneManager.LoadScene ("FunFacts");
		}


		if (SceneManager.GetActiveScene ().name == "Main Menu") {
			StartCoroutine (GetifNewsorMovie ());
		}

	}

	void showEventPop() {
		eventPop.SetActive (true);
		// prevents sale showing up again on other scenes.
		saleShowed = true;
	}

	// on clicking push gift button 
	public void CollectGiftCoins() {

		pushBonus.SetActive (false);
		coinExposion.Play ();
		SoundManager.instance.kaChing.Play ();
		// Saved immediately so the five gift coins survive a quit.
		ScoreSystem.coins += 5;
		ScoreSystem.Save ();

	}


	// get the check text file to see if news or movie quiz ready from the server
	IEnumerator GetifNewsorMovie() {
		WWW w = new WWW ("http://content.gamestudio.example/checkfornews.txt");
		yield return w;
	
		if(w.error != null){
			Debug.Log ("Error reading check file " + w.error);

		} else {
			// Line one is the film-of-the-day date and line two the news date; fewer than two
			// lines makes the indexing throw.
			string[] checkDates = w.text.Split("\n"[0]);

			// checkDates[0] = film of the day check date checkDates[1] = news check date
			movieOfDayDate = checkDates [0];
			newsDate = checkDates [1];


			// A bell lights when the server date differs from the one stored the last time the
			// player opened that page.
			if (checkDates [0] != PlayerPrefs.GetString ("seenMOD"))
				bell1.SetActive (true);

			if (checkDates [1] != PlayerPrefs.GetString ("seenNEWS"))
				bell2.SetActive (true);
			

		}


	}


	// sale happening????
	IEnumerator GetIsThereEvent()
	{
		WWW w = new WWW ("http://content.gamestudio.example/fqsalecheck.txt");
		yield return w;

		// Any reply other than exactly "0" counts as a running sale.
		if(w.error != null){
			Debug.Log ("Error reading check file " + w.error);
		} else if (w.text != "0") {
		
			eventNo = w.text;


			isThereEvent = true;
		
		}


	}

	// Read txt file with deatils of sale
	IEnumerator GetOurEvent()
	{
		WWW w = new WWW ("http://content.gamestudio.example/fqevent.txt");
		yield return w;

		if(w.error != null){
			Debug.Log ("Error .. " + w.error);
		} else {

			// Event file lines in order: sale name, off-sale text, event text and the coin amount.
			string[] saleDetails = w.text.Split("\n"[0]);

			saleofWhat = saleDetails [0];
			offSale.text = saleDetails [1];
			eventText.text = saleDetails [2];

			// Convert.ToInt16 throws on text that is not a number between -32768 and 32767.
			otherCoins = System.Convert.ToInt16 (saleDetails [3]);

		}
	}


	// player has hit buy sale button
	// events hard coded here
	public void payForSale() {

		// Each check is separate, so a name containing several keys grants every matching item.
		if (saleofWhat.Contains ("unlimitedlives")) {
			eventPop.SetActive (false);

			// Set Stars to 99, deemed unlimited lives.
			ScoreSystem.stars = 99;
			ScoreSystem.Save ();

		}
		if (saleofWhat.Contains ("booster")) {
			eventPop.SetActive (false);
			// Saved under the same key Start checks, so the booster resumes in later scenes.
			PlayerPrefs.SetString ("timeStartBooster", System.Convert.ToString (System.DateTime.Now));
			LoginUI.boosterIsOn ();
		}
		if (saleofWhat.Contains ("removeads")) {
			eventPop.SetActive (false);
			ScoreSystem.noAds = true;
			ScoreSystem.Save ();
		}
		// "50coins" is also found inside "150coins" and "750coins", so those are excluded;
		// "150coins" therefore matches only the 150 branch.
		if (saleofWhat.Contains ("50coins") && !saleofWhat.Contains ("150coins") && !saleofWhat.Contains ("750coins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += 50;
			ScoreSystem.Save ();
		}
		if (saleofWhat.Contains ("150coins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += 150;
			ScoreSystem.Save ();
		}
		if (saleofWhat.Contains ("300coins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += 300;
			ScoreSystem.Save ();
		}
		if (saleofWhat.Contains ("750coins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += 750;
			ScoreSystem.Save ();
		}
		if (saleofWhat.Contains ("2000coins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += 2000;
			ScoreSystem.Save ();
		}
		if (saleofWhat.Contains ("othercoins")) {
			eventPop.SetActive (false);
			coinExposion.Play ();
			SoundManager.instance.kaChing.Play ();
			ScoreSystem.coins += otherCoins;
			ScoreSystem.Save ();
		}


	}




}
