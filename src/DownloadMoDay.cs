/*
 * Fetches and shows the film of the day. GetMovieofDay records that the day's entry was seen and
 * starts Check, which downloads a three-line text (title, purchase link, picture file name). Check
 * then starts GetMovieData for the details text and the picture. BuyMovie and Share_mod_OnFB reuse
 * the link and picture name stored by Check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;

public class DownloadMoDay : MonoBehaviour {
    public GameObject rndMov, movieofDay, noServer, movieodDataPic, loader;
    public Text movieofdayData, MovieofDay;
    string  movieURL, moviePicFileName;
    public RawImage movieodPic;

    public void GetMovieofDay() {
        PlayerPrefs.SetString("seenMOD", GameInit.movieOfDayDate);
        PlayerPrefs.Save();
        UnityEngine.Analytics.Analytics.CustomEvent("MovieOfTheDay");
        movieofDay.SetActive(true);
        MovieofDay.text = string.Empty;
        loader.SetActive(true);
        if (rndMov != null) {
            rndMov.SetActive(false);
        }
        StartCoroutine(Check());
    }

    IEnumerator Check() {
        yield return new WaitForSeconds(2f);
        WWW w = new WWW("https://filmquiz.evrilix.com/movieoftheday.txt");
        yield return w;
        if (w.error != null) {
            print("Error .. " + w.error);
            loader.SetActive(false);
            noServer.SetActive(true);
        } else {
            loader.SetActive(false);
            string[] fileData = w.text.Split('\n');
            MovieofDay.text = fileData[0];
            movieURL = fileData[1];
            moviePicFileName = fileData[2];
            EMMotionManager.Open("Motion86aa7");
            EMMotionManager.Open("Motion6b583");

            StartCoroutine(GetMovieData());
        }
    }

    IEnumerator GetMovieData() {
        yield return new WaitForSeconds(4f);
        WWW mData = new WWW("https://filmquiz.evrilix.com/moddata.txt");
        yield return mData;

        // The picture is fetched and shown before the details request's error is checked, so it
        // appears even when the details fail.
        WWW wwwPic = new WWW("https://filmquiz.evrilix.com/" + moviePicFileName);
        yield return wwwPic;
        movieodPic.texture = wwwPic.texture;

        movieodDataPic.SetActive(true);
        if (mData.error != null) {
            print("Error .. " + mData.error);
            loader.SetActive(false);
            noServer.SetActive(true);
        } else {
            loader.SetActive(false);
            movieofdayData.text = mData.text;
        }

    }

    public void BuyMovie() {
        // movieURL is set only by a successful Check; before that it is null.
        Application.OpenURL(movieURL);
    }

    public void Share_mod_OnFB() {

        if (FB.IsLoggedIn) {
            FB.ShareLink(new System.Uri("https://www.evrilix.com/"), "The Film Quiz - Film of the Day", MovieofDay.text.ToString(), new System.Uri("https://filmquiz.evrilix.com/" + moviePicFileName), callback: delegate (IShareResult result) {
                // Errors and cancellation end the callback, and nothing further is done for a
                // successful share either.
                if (!string.IsNullOrEmpty(result.Error) || result.Cancelled) {
                    return;
                }
            });
        }
    }
}
