using UnityEngine;
using AudienceNetwork;
using UnityEngine.SceneManagement;

public class ShowAds : MonoBehaviour {

	// Counts ads watched for a star; Check4Stars resets it when a star returns.
	public static int adStarCounter;
	private InterstitialAd interstitialAd;

	// on clicking No Play's make-a-star button: a shown ad gives one star
	public void MakeStar() {
		this.interstitialAd = new InterstitialAd ("YOUR_PLACEMENT_ID");
		this.interstitialAd.Register (this.gameObject);
		this.interstitialAd.InterstitialAdDidLoad = delegate () {
			if (this.interstitialAd.Show ()) {
				adStarCounter++;
				ScoreSystem.stars++;
				ScoreSystem.Save ();
				SceneManager.LoadScene ("Main Menu");
			}
		};
		this.interstitialAd.LoadAd ();
	}

	void OnDestroy() {
		if (this.interstitialAd != null)
			this.interstitialAd.Dispose ();
	}
}
