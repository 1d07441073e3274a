/*
 * On the login screen, waits for an internet check and then decides between offering Facebook
 * login and showing a welcome with a loading bar. Offline, every login control is hidden and the
 * no-internet notice shows. Online, GoAheadStart offers login when the "facebookFirstTime" key is
 * absent or when LevelManager.showFBLoginBtn was set before returning to this scene. In Main Menu,
 * the invite button is enabled only when that key exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IsFBConnect : MonoBehaviour {



	public GameObject noInternet;
	public GameObject facebookBtn;
	public GameObject continueBtn;
	public GameObject welcome;
	public GameObject recommend;
	public Button inviteFriendsBtn;
	public GameObject loadingBar;

	/// <summary>
	/// Only the presence of this PlayerPrefs key is checked, never its value.
	/// </summary>
	string facebookFirstTimeDone = "facebookFirstTime";
   


	/// <summary>
	/// async void: Awake returns at the await, so the panels keep their scene state until the check
	/// completes.
	/// </summary>
	async void Awake()
	{
		// If have internet connection and GameSparks loaded
		// And it is login screen fire up facebook login stuff
		if (SceneManager.GetActiveScene ().name == "MainLogin") {
			if (!await CheckInternet.CheckForInternetConnection ()) {

				noInternet.SetActive (true);
				facebookBtn.SetActive (false);
				continueBtn.SetActive (false);
				recommend.SetActive (false);
				loadingBar.SetActive (false);
			} else {
				GoAheadStart ();
			}
		}
	}

	// If have internet then turn on facebook login button if first time or
	// if player has logged out of FB on FQ main menu then login button will show
	void GoAheadStart() {
		print ("ACTIVE SCENE" + SceneManager.GetActiveScene ().name);
		if (SceneManager.GetActiveScene ().name == "MainLogin") {
				if (!PlayerPrefs.HasKey (facebookFirstTimeDone)) {
					facebookBtn.SetActive (true);
					continueBtn.SetActive (true);
					recommend.SetActive (true);
					loadingBar.SetActive (false);

				} else if (PlayerPrefs.HasKey (facebookFirstTimeDone) && LevelManager.showFBLoginBtn) {
			facebookBtn.SetActive (true);
					continueBtn.SetActive (true);
					recommend.SetActive (true);
					loadingBar.SetActive (false);
				} else if (PlayerPrefs.HasKey (facebookFirstTimeDone)) {
					facebookBtn.SetActive (false);
					continueBtn.SetActive (false);
					welcome.SetActive (true);
					recommend.SetActive (false);
					loadingBar.SetActive (true);

				}
		} else if (SceneManager.GetActiveScene ().name == "Main Menu") {

			if (!PlayerPrefs.HasKey (facebookFirstTimeDone)) {
				inviteFriendsBtn.interactable = false;
			} else if (PlayerPrefs.HasKey (facebookFirstTimeDone)) {
				inviteFriendsBtn.interactable = true;
			}

		}
	}



 



}
