/*
 * Marks the current news as seen, then downloads a fact of the day and a news file at the same
 * time. The fact is shown and kept in the static fanFact, and only its result hides the loader or
 * shows the no-server panel. The news file's first line fills date and the next five lines fill
 * the news texts in order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class FunFacts : MonoBehaviour {
	

	public GameObject noServer;
	public GameObject loader;
	public Text fanFactofDay;
	public Text[] news;
	public Text date;
	public static string fanFact;




	// Use this for initialization
	void Start () {
		// GameInit compares its server news date with this stored value to decide whether the Main
		// Menu news bell lights.
		PlayerPrefs.SetString ("seenNEWS", GameInit.newsDate);
		PlayerPrefs.Save ();

		Analytics.CustomEvent ("NewsAndTrivia");
	
		loader.SetActive (true);
		StartCoroutine (DownloadFF());
		StartCoroutine (DownloadNews());
	}

	IEnumerator DownloadFF(){
		WWW w = new WWW ("http://content.gamestudio.example/ff.txt");
		yield return w;

		if(w.error != null){
			Debug.Log ("Error .. " + w.error);
			loader.SetActive (false);
			noServer.SetActive (true);

		} else {
			
			loader.SetActive (false);
			fanFactofDay.text = w.text;

			fanFact = w.text;


		}
	}

	IEnumerator DownloadNews(){
		WWW w = new WWW ("http://content.gamestudio.example/news.txt");
		yield return w;

		if(w.error != null){
			Debug.Log ("Error .. " + w.error);

		} else {

			// The file needs at least six lines, or the indexing below throws.
			string[] newsArray = w.text.Split("\n"[0]);

			date.text = newsArray [0];
			news [0].text = newsArray [1];
			news [1].text = newsArray [2];
			news [2].text = newsArray [3];
			news [3].text = newsArray [4];
			news [4].text = newsArray [5];



		}

	}
}
