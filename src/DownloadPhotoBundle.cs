/*
 * Downloads the picture bundle for the selected category and unit, checking the server's version
 * number first so the cached copy is reused or replaced. Start builds the bundle address from
 * CategorySelect.category and UnitSelect.unit, then starts GetVersionNumber, which reads the
 * version text and only then starts DownloadAndCache. A successful load stores the bundle in the
 * static field, sets hasDownloaded and plays four motions one second apart. Any network error
 * turns on noInternetCon, and Update keeps the loader visible only while neither the download has
 * finished nor that panel is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownloadPhotoBundle : MonoBehaviour {


	private string BundleURL;

	public int version;

	/// <summary>
	/// Static, so the loaded bundle stays reachable after this component is gone; each successful
	/// load replaces it.
	/// </summary>
	public static AssetBundle bundle;
	public GameObject loader;
	public Text showMessageAssetbundle;
	/// <summary>
	/// Stays false until a load completes, including after an error, so Update relies on
	/// noInternetCon to hide the loader.
	/// </summary>
	private bool hasDownloaded;

	private WWW www;
	private string versionNumberURL = "https://www.gamestudio.example/fqassbund/newversion.txt";
	public GameObject noInternetCon;


	// Use this for initialization
	void Start () {
		
		loader.SetActive (false);

		showMessageAssetbundle.text = "Downloading Images...";
		print("https://www.gamestudio.example/fqassbund/"+ CategorySelect.category + UnitSelect.unit + ".unity3d");

		BundleURL = "https://www.gamestudio.example/fqassbund/"+ CategorySelect.category + UnitSelect.unit + ".unity3d";
		StartCoroutine (GetVersionNumber());
	
	}

	IEnumerator DownloadAndCache () {

		while (!Caching.ready)
			yield return null;

		// The address and the version number together pick the cached copy: the same version
		// reuses it, and a higher server version downloads again.
		using (www = WWW.LoadFromCacheOrDownload (BundleURL,version)) {
			yield return www;

			// On error the coroutine ends here, so bundle and hasDownloaded keep their previous
			// values.
			if (www.error != null) {
				noInternetCon.SetActive(true);
				yield break;
			}

			bundle = www.assetBundle;
			print ("WWW.PROGRESS after " + www.progress);

			if (www.isDone) {
				hasDownloaded = true;
				showMessageAssetbundle.text = "Done!";
				StartCoroutine (CountdownNumbers ());
			} else {
				loader.SetActive (true);
			}


		}


	}

	IEnumerator CountdownNumbers() {
		EMMotionManager.Open("Motion027ca");
		yield return new WaitForSeconds (1);

	
		EMMotionManager.Open("Motion89f7b");
		yield return new WaitForSeconds (1);


		EMMotionManager.Open("Motionddd45");
		yield return new WaitForSeconds (1);



		EMMotionManager.Open("Motiond3785");

	}
		

	
	// Update is called once per frame
	void Update () {
		// The no-internet panel takes precedence, so an offline player never sees the loader
		// spinning behind it.
		if (!hasDownloaded && !noInternetCon.activeSelf) {
			loader.SetActive (true);
		} else {
			loader.SetActive (false);
		}
	}


	// download the version number from the server
	// if version number does not match the file item already downloaded
	// then set version number to current version available
	// and download the updated file from server

	public IEnumerator GetVersionNumber() {
		using (WWW www = new WWW (versionNumberURL)) {

			yield return www;



			if (www.error != null) {
				

				loader.SetActive (false);
		
				noInternetCon.SetActive(true);



			} else {
				
				// int.Parse throws if the body is not a whole number, which ends this coroutine
				// before any download starts.
				version = int.Parse (www.text);
			
		
				// Started only after version is set, so the cache lookup uses the server's number
				// instead of the Inspector value.
				StartCoroutine (DownloadAndCache ());

			}


		}

	
	}


}
