/*
 * At start, adds one star when at least ten minutes have passed since ScoreSystem.timeNow, caps
 * the total at three and resets ShowAds.adStarCounter. It sends the player to No Play if no stars
 * remain and unloads any loaded photo bundle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Check4Stars : MonoBehaviour
{
  TimeSpan timePassed;
	// Use this for initialization
	void Start ()
  {
    DateTime timerStart = Convert.ToDateTime(ScoreSystem.timeNow);
    timePassed = DateTime.Now - timerStart;
    // Stars of 99 or more skip the timer entirely. timeNow is not updated here, so once ten
    // minutes have passed, every later start adds one more star until the count reaches three.
    if (ScoreSystem.stars < 99)
    {
      if (timePassed.TotalMinutes >= 10.0f)
      {
        ScoreSystem.stars++;
        ShowAds.adStarCounter = 0;
        if (ScoreSystem.stars > 3)
        {
          ScoreSystem.stars = 3;
        }
        ScoreSystem.Save();
      }
      if (ScoreSystem.stars == 0)
      {
        SceneManager.LoadScene("No Play");
      }
    }
    if(DownloadPhotoBundle.bundle != null)
    DownloadPhotoBundle.bundle.Unload(false);
  }
   
	
}
