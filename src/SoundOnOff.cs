using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	// The sound setting: on unless turned off.
	public static bool soundOnOff = true;

	// on clicking the settings' sound button
	public void SoundButton() {
		soundOnOff = !soundOnOff;
		if (soundOnOff)
			SoundManager.instance.musicSource.Play ();
		else
			SoundManager.instance.musicSource.Stop ();
	}
}
