/*
 * Button handlers for resetting progress, clearing the cache, quitting, opening the store page and
 * restoring score and coins from two GameSparks leaderboards. Each handler stands alone. GetRank
 * sends one request for the signed-in player and, in its callback, copies the leaderboard values
 * into ScoreSystem, saves them, and swaps the warning panel for a success or failure panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResetScore : MonoBehaviour {
    public GameObject blackBack;
    public List<string> myleaderboard = new List<string>();
    int lbPoints;
    int lbCoins;
    public GameObject warnRestScore;
    public GameObject restoreDone;
    public GameObject wrongWarn;

    public void SetScoreToZero()
    {
        // The statics are zeroed and saved before PlayerPrefs is wiped, so the file holds zeros;
        // Save also posts those zeros whenever a user id is set.
        ScoreSystem.score = 0;
        ScoreSystem.coins = 0;
        ScoreSystem.unitsDone = 0;
        ScoreSystem.Save();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Debug.Log("Score Reset Ok!");
    }
    public void ClearCashe()
    {
        Caching.CleanCache();
    }
    public void ShowTheEnd()
    {
        Caching.CleanCache();
        blackBack.SetActive(true);
        EMMotionManager.Open("Motionbcc46");//TheEnd
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void WarnRestoreScore() {
        warnRestScore.SetActive(true);
    }

    public void RateUs()
    {
        PlayerPrefs.SetString("likeToRateUsDone", "YES");
        Application.OpenURL("market://details?id=com.solsavel.filmquiz");
    }

    public void GetRank()
    {
        myleaderboard.Add("highScoreLeaderboard");
        myleaderboard.Add("coinLeaderboard");
        new GameSparks.Api.Requests.GetLeaderboardEntriesRequest()
        .SetPlayer(LoginUI.userId)
        .SetLeaderboards(myleaderboard)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {
            if(response.BaseData.GetGSData("highScoreLeaderboard")?.GetNumber("rank")!=null)
            {
                // The score comes from the "score" field of the score board and coins from the
                // "coins" field of the coin board; without a coin entry lbCoins keeps its value.
                lbPoints = (int)response.BaseData.GetGSData("highScoreLeaderboard").GetNumber("score").Value;
                lbCoins = (int)(response.BaseData.GetGSData("coinLeaderboard")?.GetNumber("coins") ?? lbCoins);
            }
                // Without a score rank, lbPoints and lbCoins keep what an earlier call set, or
                // zero, and those values still overwrite the statics and get saved.
                ScoreSystem.score = lbPoints;
                ScoreSystem.coins = lbCoins;
                ScoreSystem.Save();

                warnRestScore.SetActive(false);
                restoreDone.SetActive(true);
            }
            else
            {
                warnRestScore.SetActive(false);
                wrongWarn.SetActive(true);
            }
        });
    }
}
