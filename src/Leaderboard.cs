/*
 * Shows either a points leaderboard or a coins leaderboard, with both sharing one list of spawned
 * rows. Start loads the points board, and each method hides the other panel, destroys the previous
 * rows and shows its own panel. When GameSparks is available, it sends an around-me request and
 * builds one row per returned entry under its layout group. Without GameSparks, the scene returns
 * to Main Menu.
 */
using UnityEngine;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Leaderboard : MonoBehaviour {


	public GameObject LBEntryPrefab;
	public GameObject LBCoinEntryPrefab;

	public LayoutGroup content;
	public LayoutGroup contentCoins;
	public GameObject panelPointsLB;
	public GameObject panelCoinsLB;
	public Button pointsBtn;
	public Button coinsBtn;

	/// <summary>
	/// Holds the rows of whichever board loaded last; both methods empty it first, so rows of one
	/// board are not left under the other.
	/// </summary>
	public List<GameObject> LbEntries = new List<GameObject>();

	void Start()
	{
		GetLeaderboard ();
	}

	public void GetLeaderboard()
	{
		if (panelCoinsLB.activeSelf) {
			panelCoinsLB.SetActive (false);
		}
			

		// Destroy takes effect at the end of the frame, while Clear drops the references at once
		// so no row is destroyed twice.
		for (int i = 0; i < LbEntries.Count; i++)
		{
			Destroy(LbEntries[i]);
		}
		LbEntries.Clear();

		panelPointsLB.SetActive (true);

		if (GS.Available)
		{

			new AroundMeLeaderboardRequest()
				.SetLeaderboardShortCode("highScoreLeaderboard")
				.SetDontErrorOnNotSocial(true)
				.SetEntryCount(10)
				.SetIncludeFirst(5)
				.Send((response) => {
					// On an error no rows are added, leaving the panel shown but empty.
					if (!response.HasErrors)
					{
						foreach(var entry in response.Data)
						{
							// The values are written to the prefab itself and then copied by
							// Instantiate, so each clone keeps the entry it was made for while the
							// prefab holds the last one.
							LBEntryPrefab.GetComponent<LeaderboardEntry>().rank.text = entry.Rank.ToString();
							LBEntryPrefab.GetComponent<LeaderboardEntry>().username.text = entry.UserName.ToString();
							LBEntryPrefab.GetComponent<LeaderboardEntry>().score.text = entry.JSONData["score"].ToString();
							LBEntryPrefab.GetComponent<LeaderboardEntry>().facebookID = entry.ExternalIds.GetString("FB");
							GameObject go = Instantiate(LBEntryPrefab);
							// Passing false keeps the clone's local layout values so the layout
							// group positions it.
							go.transform.SetParent(content.transform, false);
							LbEntries.Add(go);
						}
					}
				});
		}

		else {
			SceneManager.LoadScene ("Main Menu");
		}
	}

	// Coin Leaderboard


	public void GetCoinsLB()
	{
		if (panelPointsLB.activeSelf) {
			panelPointsLB.SetActive (false);
		}

		for (int i = 0; i < LbEntries.Count; i++)
		{
			Destroy(LbEntries[i]);
		}
		LbEntries.Clear();

		panelCoinsLB.SetActive (true);

		if (GS.Available)
		{

			new AroundMeLeaderboardRequest()
				.SetLeaderboardShortCode("coinLeaderboard")
				.SetDontErrorOnNotSocial(true)
				.SetEntryCount(10)
				.SetIncludeFirst(5)
				.Send((response) => {
					if (!response.HasErrors)
					{
						foreach(var entry in response.Data)
						{
							// Same approach as the points board, reading the "coins" field and the
							// CoinsLBentry component instead.
							LBCoinEntryPrefab.GetComponent<CoinsLBentry>().rank.text = entry.Rank.ToString();
							LBCoinEntryPrefab.GetComponent<CoinsLBentry>().username.text = entry.UserName.ToString();
							LBCoinEntryPrefab.GetComponent<CoinsLBentry>().coins.text = entry.JSONData["coins"].ToString();
							LBCoinEntryPrefab.GetComponent<CoinsLBentry>().facebookID = entry.ExternalIds.GetString("FB");
							GameObject go = Instantiate(LBCoinEntryPrefab);
							go.transform.SetParent(contentCoins.transform, false);
							LbEntries.Add(go);
						}
					}
				});
		}

		else {
			SceneManager.LoadScene ("Main Menu");
		}
	}

}
