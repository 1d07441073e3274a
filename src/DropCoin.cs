/*
 * Plays the coin sound and burst once per set bonus flag, then clears the flag.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour {

	public ParticleSystem coinExplosion;

	// Use this for initialization
	void Start () {
	
		if (ScoreSystem.fbBonus) {
			SoundManager.instance.kaChing.Play ();
			coinExplosion.Play ();
			ScoreSystem.fbBonus = false;
		}
	
	}
	

}
