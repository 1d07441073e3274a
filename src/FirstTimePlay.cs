/*
 * On awake, loads saved scores, then detects a first launch by a missing prefs key and writes that
 * key.
 */
using UnityEngine;

public class FirstTimePlay : MonoBehaviour {

	private bool firstTime;

	// Use this for initialization
	void Awake () {
	
		print ("* FIRST TIME PLAY *");

		ScoreSystem.Load ();


		if ( PlayerPrefs.HasKey ("firstTimePlayed")) {
			
			firstTime = false;
			print (firstTime);

		} else {
			
			firstTime = true;
			print (firstTime);

		
			PlayerPrefs.SetString ("firstTimePlayed", "YES");
			PlayerPrefs.Save ();

			
		}


		// Three stars are granted and saved only on that launch, since later launches find the
		// key.
		if (firstTime) {
			ScoreSystem.stars = 3;
			ScoreSystem.Save ();

		}




	}
	

	
}
