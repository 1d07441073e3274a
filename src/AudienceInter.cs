using UnityEngine;
using AudienceNetwork;
using UnityEngine.SceneManagement;

public class AudienceInter : MonoBehaviour
{
  private InterstitialAd interstitialAd;
  private bool isLoaded;
  // Use this for initialization
  void Start()
  {
    // An ad loads only when noAds is off or on the listed device.
    if (ScoreSystem.noAds == false || SystemInfo.deviceUniqueIdentifier == "YOUR_TEST_DEVICE_ID")
    {
      // Create the interstitial unit with a placement ID (generate your own on the Facebook app settings).
      // Use different ID for each ad placement in your game.
      this.interstitialAd = new InterstitialAd("YOUR_PLACEMENT_ID");
      // Register OnLoad handler
      this.interstitialAd.Register(this.gameObject);

      // Set delegates to get notified on changes or when the user interacts with the ad.
      this.interstitialAd.InterstitialAdDidLoad = delegate ()
      {
        Debug.Log("Interstitial ad loaded.");
        // ShowInterstitial shows an ad only after this flag is set, so an ad that failed or is
        // still loading is skipped without notice.
        this.isLoaded = true;
      };

      this.interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
      {
        Debug.Log("Interstitial ad failed to load with error: " + error);
      };

      this.interstitialAd.InterstitialAdWillLogImpression = delegate ()
      {
        Debug.Log("Interstitial ad logged impression.");
      };

      this.interstitialAd.InterstitialAdDidClick = delegate ()
      {
        Debug.Log("Interstitial ad clicked.");
      };

      // Initiate the request to load the ad.
      this.interstitialAd.LoadAd();
    }
  }

  public void ShowInterstitial()
  {
    // Leaving a play scene this way costs a star unless stars are 99 or more. Setting timeNow
    // restarts the regeneration timer that Check4Stars reads.
    if (SceneManager.GetActiveScene().name == "Play Scene" || SceneManager.GetActiveScene().name == "PlayActors")
    {
      if (ScoreSystem.stars < 99)
      {
        ScoreSystem.timeNow = System.DateTime.Now.ToString();
        ScoreSystem.stars--;
        ScoreSystem.Save();
        // With no stars left the player goes to No Play instead of the menu.
        if (ScoreSystem.stars == 0)
        {
          SoundManager.instance.actionMusic.Stop();
          SceneManager.LoadScene("No Play");
        }
        else
        {
          SoundManager.instance.actionMusic.Stop();
          SceneManager.LoadScene("Main Menu");
        }
      }
      else
      {
        SoundManager.instance.actionMusic.Stop();
        SceneManager.LoadScene("Main Menu");
      }
    }

    // LoadScene completes on the next frame, so this still runs in the current scene.
    if (ScoreSystem.noAds == false || SystemInfo.deviceUniqueIdentifier == "YOUR_TEST_DEVICE_ID")
    {
      if (this.isLoaded)
      {
        this.interstitialAd.Show();
        // The ad is loaded only in Start, so it shows at most once per instance.
        this.isLoaded = false;
      }
    }
  }
  /// <summary>
  /// Disposing releases the ad when the scene unloads.
  /// </summary>
  void OnDestroy()
  {
    if (this.interstitialAd != null)
    {
      this.interstitialAd.Dispose();
    }
    Debug.Log("InterstitialAdTest was destroyed!");
  }
}
