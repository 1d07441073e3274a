using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	// The sound setting: on unless turned off.
	public static bool soundOnOff = true;
}
