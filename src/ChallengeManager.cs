/*
 * Drives asynchronous two-player challenges on GameSparks: on start it lists either received
 * friend invites or public open challenges, depending on the scene, as buttons built from a
 * prefab. Creating a challenge sends a CreateChallengeRequest, and only when that succeeds logs
 * the player's score and first-question value against the new instance id, which is then stored in
 * the static match class. Invite lists are rebuilt by destroying the buttons kept in gameInvites
 * before each new request. Publish count, coin rewards and rematch resets work through static
 * state on ScoreSystem, FilmQuizMatch and FilmQuizOpenMatch.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using UnityEngine.UI;
using System;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class ChallengeManager : MonoBehaviour {

	/// <summary>
	/// Set in Start, so it refers to the most recently started instance.
	/// </summary>
	public static ChallengeManager instance;
	public static string reMatchFriendId;
	public Text invitesTitle;
	public Button initiateChallenge;
	public LayoutGroup inviteGrid;
	public GameObject invitePrefab;
	public List<GameObject> gameInvites = new List<GameObject>();
	public ParticleSystem coinExplosion;
	public Text noofTimes;
	public Text publishedOk;
	public Button publishBtn;
	public Button plusBtn;
	public GameObject homeBtn;
	/// <summary>
	/// Number of open challenges to publish, raised by AddTimes and capped at 3.
	/// </summary>
	int noTimes = 0;

	public string challengeID;
	public string stringfirstNo;
	public string stringplayer1points;
	
	void Start () {
		instance = this;
		UserManager.instance.UpdateInformation ();
			// The active scene decides which list is fetched; other scenes fetch nothing.
			if(SceneManager.GetActiveScene().name == "PreMultiplay")
				GetChallengeInvites ();
			else if(SceneManager.GetActiveScene().name == "PrePlayOthers")
				FindOpenChallenges ();
		// When either match reports player 1, the static friend name and Facebook id on FriendCard
		// are cleared.
		if(FilmQuizMatch.player == 1 || FilmQuizOpenMatch.player == 1)
		{
			FriendCard.nameStatic = string.Empty;
			FriendCard.facebookStatic = string.Empty;
		}
	}

	void Update()
	{
		if(noofTimes != null)
		{noofTimes.text = noTimes.ToString();

			// Publishing stays enabled only while the home button is hidden and at least one
			// challenge is counted; once CreateOpenChallenge shows homeBtn, it stays disabled.
			if(!homeBtn.activeSelf && noTimes > 0)			
			publishBtn.interactable = true;
			else
			publishBtn.interactable = false;}

	}

	/// <summary>
	/// Raises the count by one per call, with coin effect and sound only up to the third; at 3, a
	/// call makes 4, skips the effects and is clamped back to 3.
	/// </summary>
	public void AddTimes()
	{
		noTimes++;
		if(noTimes <= 3)
		{
		coinExplosion.Play();
		SoundManager.instance.kaChing.Play ();		
		}
		if(noTimes > 3)
		noTimes = 3;
	}

	/// <summary>
	/// Sends a 48-hour private challenge to the given users and, on success, logs the current
	/// friend-match score and first-question value divided by 6 against the returned instance id.
	/// </summary>
	public void ChallengeUser(List<string> userIds)
	{
		Analytics.CustomEvent("CreateFriendlyChallenge");
		new CreateChallengeRequest()
			.SetChallengeShortCode("asyncChallenge")
			.SetUsersToChallenge(userIds)
			.SetEndTime(DateTime.Now.AddHours(48))
			.SetChallengeMessage("I've challenged you in The Film Quiz!")
			.Send((response) => {
				if (response.HasErrors)
				{
					Debug.Log(response.Errors); // We've got problems.
				}
				else
				{
					//save score - static int
					new LogEventRequest().SetEventKey("SetScoreOnChallenge")
					.SetEventAttribute("challengeInstanceId", response.ChallengeInstanceId)
						.SetEventAttribute("score", FilmQuizMatch.player1Points)
						.SetEventAttribute("firstQNo", (FilmQuizMatch.firstQNo/6))
						.Send((logeventresponse) => {
										if (logeventresponse.HasErrors){
											Debug.Log("Failed to sendpointstocloud");
										}
										else
											Debug.Log("Success sendpointstocloud");
								});		
					// Stored right after the log request is sent, without waiting for its
					// response.
					FilmQuizMatch.challengeInstanceId = response.ChallengeInstanceId;					
				}
			});
	
	}

	public void GetChallengeInvites()
	{
		// Old buttons are destroyed and the list cleared so repeated calls do not stack
		// duplicates.
		for(int i=0; i < gameInvites.Count; i++)
		{
			Destroy (gameInvites[i]);
		}
		gameInvites.Clear ();

		// Fetches up to 20 received instances of the challenge short code.
		new ListChallengeRequest()
			.SetShortCode("asyncChallenge")
				.SetState("RECEIVED")
				.SetEntryCount(20)
				.Send((response) => {

			foreach(var challenge in response.ChallengeInstances)
            		{
							GameObject NewButton = Instantiate(invitePrefab);
							
							// Each invite button carries the challenger's details and the score
							// data read from the challenge's script data, converted to strings.
							NewButton.GetComponent<GameInvite>().challengeId = challenge.ChallengeId;
							NewButton.GetComponent<GameInvite>().inviteName = challenge.Challenger.Name;
							NewButton.GetComponent<GameInvite>().inviteExpiry = challenge.EndDate.ToString();
							NewButton.GetComponent<GameInvite>().facebookId = challenge.Challenger.ExternalIds.GetString("FB");
							NewButton.GetComponent<GameInvite>().opponentGsId = challenge.Challenger.Id;
							NewButton.GetComponent<GameInvite>().stringfirstNo = challenge.ScriptData.GetNumber("firstQNo").ToString();
							NewButton.GetComponent<GameInvite>().stringplayer1points = challenge.ScriptData.GetNumber("player1Score").ToString();
							gameInvites.Add (NewButton);

								// Buttons are parented to the grid only in PreMultiplay; elsewhere
								// they are still created and tracked but left unparented.
								if(SceneManager.GetActiveScene().name == "PreMultiplay")
								{
							NewButton.transform.SetParent(inviteGrid.transform, false);
							invitesTitle.text = "You have been Invited to the following Challenges";
								}
					   }

							// With zero instances the title falls back to an empty-list prompt.
							if(gameInvites.Count == 0)
							{
							invitesTitle.text = "No pending Challenges. Why don't you start one?";
							}
				});
	}

	/// <summary>
	/// Publishes noTimes public two-player challenges, then awards noTimes coins and locks the
	/// publish controls; with noTimes at 2, two requests go out and coins rise by 2.
	/// </summary>
	public void CreateOpenChallenge() {

		for(int i=1; i<=noTimes; i++)
		{
			new CreateChallengeRequest()					
			.SetChallengeShortCode("asyncChallenge")
				.SetAccessType("PUBLIC")
				.SetEndTime(DateTime.Now.AddHours(48))
				.SetMaxPlayers(2)
				.SetAutoStartJoinedChallengeOnMaxPlayers (true)
				.Send((response) => {
					if (response.HasErrors)
					{                     
						Debug.Log(response.Errors); // We've got problems.
					}
					else
					{
						
						new LogEventRequest().SetEventKey("SetScoreOnChallenge")
							.SetEventAttribute("challengeInstanceId", response.ChallengeInstanceId)
							.SetEventAttribute("score", FilmQuizOpenMatch.player1Points)
							.SetEventAttribute("firstQNo", (FilmQuizOpenMatch.firstQNo/6))
							.Send((logeventresponse) => {
								if (logeventresponse.HasErrors){
									Debug.Log("Failed to sendpointstocloud");
								}
								else
									Debug.Log("Success sendpointstocloud");
							});
						
						// Each successful callback overwrites this, so it ends up holding
						// whichever instance id arrived last.
						FilmQuizOpenMatch.challengeInstanceId = response.ChallengeInstanceId;
						
					}
						});
		}
		// Runs right after the requests are sent, before any response, so the coins are added
		// whether or not they succeed.
		ScoreSystem.coins += noTimes;
		ScoreSystem.Save();
			publishedOk.text = "Challenge Published!";
			publishBtn.interactable = false;
			plusBtn.interactable = false;
			homeBtn.SetActive(true);
			
	}

	public void FindOpenChallenges()
	{
		for(int i=0; i < gameInvites.Count; i++)
		{
			Destroy (gameInvites[i]);
		}
		gameInvites.Clear ();
		
		// Searches up to 20 public challenges; unlike the invite list, errors are reported in the
		// title.
		new FindChallengeRequest()
			.SetAccessType("PUBLIC")
				.SetCount(20)
				.Send((response) => {

			if(response.HasErrors)
				{
				Debug.Log(response.Errors); // We've got problems.
				invitesTitle.text = "Could not load Open Challenges. Please try again.";
				}
			else
			{
			foreach(var challenge in response.ChallengeInstances)
            		{
							GameObject NewButton = Instantiate(invitePrefab);
							
							NewButton.GetComponent<OpenGameInvite>().challengeId = challenge.ChallengeId;
							NewButton.GetComponent<OpenGameInvite>().inviteName = challenge.Challenger.Name;
							NewButton.GetComponent<OpenGameInvite>().inviteExpiry = challenge.EndDate.ToString();
							NewButton.GetComponent<OpenGameInvite>().facebookId = challenge.Challenger.ExternalIds.GetString("FB");
							NewButton.GetComponent<OpenGameInvite>().opponentGsId = challenge.Challenger.Id;
							NewButton.GetComponent<OpenGameInvite>().stringfirstNo = challenge.ScriptData.GetNumber("firstQNo").ToString();
							NewButton.GetComponent<OpenGameInvite>().stringplayer1points = challenge.ScriptData.GetNumber("player1Score").ToString();
							gameInvites.Add (NewButton);
						
								// Buttons join the grid only in PrePlayOthers.
								if(SceneManager.GetActiveScene().name == "PrePlayOthers")
								{
							NewButton.transform.SetParent(inviteGrid.transform, false);							
							invitesTitle.text = "Available Open Challenges";
								}
					   }
						
							// Only reached on success, so an error message is not overwritten.
							if(gameInvites.Count == 0)
							{
							invitesTitle.text = "No Open Challenges. Why don't you start one?";
							}}
				});
	}

	/// <summary>
	/// Same flow as ChallengeUser for the given opponents, without the analytics event.
	/// </summary>
	public void ReMatch(List<string> opponId)
	{
		
		new CreateChallengeRequest()
					.SetChallengeShortCode("asyncChallenge")
						.SetUsersToChallenge (opponId)
						.SetEndTime(DateTime.Now.AddHours(48))
						.SetChallengeMessage("I've challenged you in The Film Quiz!")
						.Send((response) => {
			if (response.HasErrors)
					{
					Debug.Log(response.Errors); // We've got problems.
					}
			else
				{
					//save score - static int
		new LogEventRequest().SetEventKey("SetScoreOnChallenge")
			.SetEventAttribute("challengeInstanceId", response.ChallengeInstanceId)
				.SetEventAttribute("score", FilmQuizMatch.player1Points)
						.SetEventAttribute("firstQNo", (FilmQuizMatch.firstQNo/6))
								.Send((logeventresponse) => {
										if (logeventresponse.HasErrors){
											Debug.Log("Failed to sendpointstocloud");
										}
										else
											Debug.Log("Success sendpointstocloud");
						});		
				FilmQuizMatch.challengeInstanceId = response.ChallengeInstanceId;					
				}
					});
	}

	/// <summary>
	/// Awards one coin with effects, resets friend-match state to player 1 with zero points, and
	/// loads the Multiplay scene.
	/// </summary>
	public void ReMatchFriend()
	{
		coinExplosion.Play();
		SoundManager.instance.kaChing.Play ();	
		ScoreSystem.coins ++;
		ScoreSystem.Save();
		OpenGameInvite.openMulti = false;
			FilmQuizMatch.player = 1;
			FilmQuizMatch.player2Points = 0;
			FilmQuizMatch.player1Points = 0;

			SceneManager.LoadScene("Multiplay");
	}

	/// <summary>
	/// Same reward and reset for the open match, which also clears the stored first-question string
	/// before loading MultiOthersPlay.
	/// </summary>
	public void ReMatchOpen()
	{
		coinExplosion.Play();
		SoundManager.instance.kaChing.Play ();	
		ScoreSystem.coins ++;
		ScoreSystem.Save();
			FilmQuizOpenMatch.player = 1;
			FilmQuizOpenMatch.player2Points = 0;
			FilmQuizOpenMatch.player1Points = 0;
			FilmQuizOpenMatch.stringfirstQNo = string.Empty;
			SceneManager.LoadScene("MultiOthersPlay");
	}

		
}
