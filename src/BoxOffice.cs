/*
 * Downloads a text file of box-office results when the scene starts and fills a weekend label and
 * ten title and money text pairs from its lines. Start shows the loader and launches the
 * DownloadBoxOfficeFile coroutine, which yields on the WWW request. It then hides the loader and
 * either shows the no-server panel on error or fills the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Analytics;

public class BoxOffice : MonoBehaviour
{
	public GameObject noServer;
	public GameObject loader;
	public Text[] boxOfficeTxt;
	public Text[] boxOfficeMoneyTxt;
	public Text weekend;
	// Use this for initialization
	void Start ()
	{
    Analytics.CustomEvent("BoxOffice");
    loader.SetActive (true);
		StartCoroutine (DownloadBoxOfficeFile ());

	}


	IEnumerator  DownloadBoxOfficeFile () 
	{
		WWW w = new WWW ("http://filmquiz.example/boxoffice.txt");
		yield return w;

		// Any request error shows only the no-server panel and leaves every label as it was in the
		// scene.
		if (w.error != null) 
		{
			Debug.Log ("Error .. " + w.error);
			loader.SetActive (false);
			noServer.SetActive (true);

		} 
		else 
		{
			loader.SetActive (false);

      string[] boxOfficeLines = w.text.Split('\n');


      weekend.text = boxOfficeLines[0];
			boxOfficeTxt[0].text = boxOfficeLines[1];
			boxOfficeTxt[1].text = boxOfficeLines[3];
			boxOfficeTxt[2].text = boxOfficeLines[5];
			boxOfficeTxt[3].text = boxOfficeLines[7];
			boxOfficeTxt[4].text = boxOfficeLines[9];
			boxOfficeTxt[5].text = boxOfficeLines[11];
			boxOfficeTxt[6].text = boxOfficeLines[13];
			boxOfficeTxt[7].text = boxOfficeLines[15];
			boxOfficeTxt[8].text = boxOfficeLines[17];
			boxOfficeTxt[9].text = boxOfficeLines[19];

			boxOfficeMoneyTxt[0].text = boxOfficeLines[2];
			boxOfficeMoneyTxt[1].text = boxOfficeLines[4];
			boxOfficeMoneyTxt[2].text = boxOfficeLines[6];
			boxOfficeMoneyTxt[3].text = boxOfficeLines[8];
			boxOfficeMoneyTxt[4].text = boxOfficeLines[10];
			boxOfficeMoneyTxt[5].text = boxOfficeLines[12];
			boxOfficeMoneyTxt[6].text = boxOfficeLines[14];
			boxOfficeMoneyTxt[7].text = boxOfficeLines[16];
			boxOfficeMoneyTxt[8].text = boxOfficeLines[18];
			boxOfficeMoneyTxt[9].text = boxOfficeLines[20];
		}

	}
}
