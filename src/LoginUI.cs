/*
 * Signs the player in to GameSparks by one of three routes (username and password with a fallback
 * to registration, a device login with a display name, or a Facebook token) and then loads the
 * main menu scene. Each route stores the returned display name and user ID in static fields that
 * stay set across the scene change. PlayerPrefs keeps the credentials, the display name and
 * whether the first Facebook bonus was paid, so later launches can skip the input forms. The
 * loading bar is moved forward at each stage, and OnGUI also draws a countdown while a booster
 * runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Facebook;
using Facebook.Unity;

using UnityEngine.SceneManagement;

public class LoginUI : MonoBehaviour
{
	public static string userNameField;
	public static string userId;	
	public InputField userNameInput;
	public InputField passwordInput;
	public InputField displayNameInput;
	public static bool isGSandFBconnect;
	public static int wonCoinsfromChallenges;
	public bool paused;
	public static TimeSpan timeSinceBoosterStart;
	public static DateTime boosterStartTime;
	public Image loadingBar;
	public static bool noFace;
	
	string ppuserEmail = "UserEmail";
	string ppuserPass = "UserPassword";
	string facebookFirstTimeDone = "facebookFirstTime";

	void Awake()
	{
	loadingBar.fillAmount = 0.3f;
	
	// Facebook reconnects on its own only after an earlier Facebook connect has succeeded, because
	// the facebookFirstTimeDone key is written only then.
	if(PlayerPrefs.HasKey(facebookFirstTimeDone) && GameSlyce.FBManager.myfbLogout == false)
		{
			FacebookConnect_bttn ();
		}
	}
	void Start()
	{
		GS.GameSparksAvailable += OnGameSparksConnected;
	}

	void OnDestroy()
	{
		// Removes the handler added in Start so the event never calls back into a destroyed
		// object.
		GS.GameSparksAvailable -= OnGameSparksConnected;
	}

	void OnGameSparksConnected(bool _isConnected)
    {
        if(_isConnected)
        {
			if (loadingBar != null) loadingBar.fillAmount = 0.4f;
        }
    }

	public void LoginWithEmailBtn() {
			// With no saved email the form opens; otherwise the saved values fill the fields and
			// sign-in starts without input.
			if(!PlayerPrefs.HasKey(ppuserEmail))
			EMMotionManager.Open ("Motionbf484");
			else
			{
				userNameInput.text = PlayerPrefs.GetString(ppuserEmail);
				passwordInput.text = PlayerPrefs.GetString(ppuserPass);
				UserAuthentication_Bttn ();
			}
	}
	
	public void UserAuthentication_Bttn()
	{
			// Credentials are remembered, and the main menu loads, only once they signed in.
			Action signedIn = () => {
			// Credentials are written only when none are stored, so later sign-ins with other
			// values don't replace the first ones.
			if(!PlayerPrefs.HasKey(ppuserEmail))
			{
				PlayerPrefs.SetString(ppuserEmail, userNameInput.text);
				PlayerPrefs.SetString(ppuserPass, passwordInput.text);
				PlayerPrefs.Save();
			}
			Resources.UnloadUnusedAssets();
			SceneManager.LoadScene("main Menu");
			};

			new AuthenticationRequest()
				.SetUserName(userNameInput.text)
				.SetPassword(passwordInput.text)
				.Send((auth_response) => {
					if(!auth_response.HasErrors)
						{
						userNameField=auth_response.DisplayName;
						userId = auth_response.UserId;
						signedIn ();
					}
				else
					{
						// Only an UNRECOGNISED user name leads to a registration with the same
						// name and password plus the display name. Any other error, or a failed
						// registration, does nothing.
						if (auth_response.Errors.GetString ("DETAILS") == "UNRECOGNISED") {
							new RegistrationRequest ()
								.SetDisplayName (displayNameInput.text)
								.SetUserName (userNameInput.text)
								.SetPassword (passwordInput.text)
								.Send ((RegistrationResponse reg_response) => {
									if (!reg_response.HasErrors) {
										userNameField = reg_response.DisplayName;
										userId = reg_response.UserId;
										signedIn ();
									}
								}
								);
					    }
					}
				}
			);
	}

	public void DeviceAuthentication()
	{
		if(!PlayerPrefs.HasKey("DisplayName"))
			EMMotionManager.Open ("Motionbf484");
		else
			DeviceAuthentication_bttn ();

	}

	public void DevAuthCheckifName()
	{
		// An empty name goes through DeviceAuthentication, which still signs in directly if a name
		// was saved before.
		if (displayNameInput.text == string.Empty)
			DeviceAuthentication ();
		else
			DeviceAuthentication_bttn ();
	}

	public void DeviceAuthentication_bttn(){
		// noFace is set before the request is sent, so it stays true even when the request fails.
		noFace = true;

		new DeviceAuthenticationRequest ()
			.SetDisplayName (displayNameInput.text)
				.Send ((auth_response) => {
					if(!auth_response.HasErrors)
						{
						PlayerPrefs.SetString("DisplayName", auth_response.DisplayName);
						PlayerPrefs.Save();
						loadingBar.fillAmount = 0.5f;
						userId = auth_response.UserId;
						userNameField=auth_response.DisplayName;
						SceneManager.LoadScene("main Menu");
					}
			}
			);
	}

	public void FacebookConnect_bttn()
	{
		// FB.Init calls ConnectFacebookToGameSparks when it finishes. That method calls back here
		// if Facebook is still not initialised, so the two keep retrying each other.
		if(!FB.IsInitialized)
		FB.Init(ConnectFacebookToGameSparks);
		else
		{
			FB.ActivateApp ();
			ConnectFacebookToGameSparks ();
			loadingBar.fillAmount = 0.6f;
		}
	}

	void ConnectFacebookToGameSparks()
	{
		if(FB.IsInitialized)
		{
			FB.ActivateApp ();

			var fbPermissions = new List<string>() { "public_profile", "email", "user_friends"}; 

			FB.LogInWithReadPermissions(fbPermissions, delegate(ILoginResult result)
				{
					if(FB.IsLoggedIn)
						{						
							new FacebookConnectRequest()
							.SetAccessToken(AccessToken.CurrentAccessToken.TokenString)
							.SetDoNotLinkToCurrentPlayer(false)
							.SetSwitchIfPossible(true)
							.SetDurable(true)
							.Send((fbauth_response) => {
							if(!fbauth_response.HasErrors)
							{
									
						
							isGSandFBconnect =true;
							userNameField=fbauth_response.DisplayName;
							userId = fbauth_response.UserId;
							// The 10-coin bonus is paid once per device, because the key is saved
							// right after the payment.
							if(!PlayerPrefs.HasKey(facebookFirstTimeDone))
							  {		
							ScoreSystem.coins+=10;
							ScoreSystem.fbBonus = true;
							ScoreSystem.Save();
							PlayerPrefs.SetString(facebookFirstTimeDone, "YES");
							PlayerPrefs.Save();
							if (loadingBar != null) loadingBar.fillAmount = 0.7f;
						  }											
							if(SceneManager.GetActiveScene().name != "Main Menu")
							{
							if (loadingBar != null) loadingBar.fillAmount = 1f;
							Resources.UnloadUnusedAssets();
							SceneManager.LoadScene("Main Menu");
							}

							}

							}
							);
							}
					}
				);
		}
		else
			FacebookConnect_bttn ();
	}

	public static void boosterIsOn()
	{
			// The timeStartBooster key must hold a date that can be parsed. For example, a start
			// 45 minutes ago leaves the booster on, and a start 61 minutes ago turns it off.
			boosterStartTime = Convert.ToDateTime (PlayerPrefs.GetString ("timeStartBooster"));
			timeSinceBoosterStart = DateTime.Now.Subtract (boosterStartTime);
			if (timeSinceBoosterStart.TotalMinutes > 60)
				ScoreSystem.booster = false;
			else
				ScoreSystem.booster = true;
	}

	void OnGUI()
	{
		GUIStyle counterStyle = new GUIStyle(GUI.skin.box);
			counterStyle.fontSize = 30;
			counterStyle.normal.textColor = Color.yellow;

			// The fill grows by deltaTime/60 on every OnGUI call, so on its own it takes at least
			// a minute to go from empty to full.
			if (loadingBar != null) loadingBar.fillAmount += Time.deltaTime / 60f;

		if (ScoreSystem.booster) {
			
			timeSinceBoosterStart = DateTime.Now.Subtract (boosterStartTime);
            // Shows the minutes left, rounded to two digits: 42.7 minutes elapsed gives 17.3,
            // which is shown as "17".
            GUI.Box (new Rect (Screen.width/2-50,0,100,50), (60d-timeSinceBoosterStart.TotalMinutes).ToString("00"), counterStyle);
            if(60d-timeSinceBoosterStart.TotalMinutes <= 0){
				ScoreSystem.booster = false;
			}
			
        }
	}

}
