/*
 * Shows a panel reporting coins won from challenges while LoginUI holds a positive count, and
 * hides it on confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

public class WonCoinsPanel : MonoBehaviour {

    public GameObject wonCoinsPanel;
    public Text wonCoinsTxt;
    
    private bool youHaveCoins = false;
    // Update is called once per frame
    void Update () {
        // Checked every frame, so the text is rebuilt and the panel opened again each frame until
        // OkPress resets the count to zero.
        if (LoginUI.wonCoinsfromChallenges > 0) {
            ShowCoinsEarned();
        }
	}

    void ShowCoinsEarned() {
        wonCoinsTxt.text = "Since the last time you logged in, you earned " + LoginUI.wonCoinsfromChallenges.ToString() + " coins from challenges. Congrats!\n" + "You now have a total of " + ScoreSystem.coins + " coins";
        EMMotionManager.Open("Motion586af");
    }

    public void OkPress () {
        LoginUI.wonCoinsfromChallenges = 0;
        wonCoinsPanel.SetActive(false);
    }
}
