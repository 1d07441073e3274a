using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource efxSource, musicSource, actionMusic, kaChing;
	public static SoundManager instance = null;

	void Awake()
	{
		// One instance for the entire program, as GameSparksManager keeps its own.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
		else
			Destroy (this.gameObject);
	}

	// Plays one of the given clips, picked at random, as a sound effect.
	public void RandomizeSfx(params AudioClip[] clips)
	{
		efxSource.clip = clips [Random.Range (0, clips.Length)];
		efxSource.Play ();
	}
}
