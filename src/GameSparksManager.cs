using UnityEngine;

public class GameSparksManager : MonoBehaviour {

	// Needs to be here and not on a special prefab of its own
	// because then login page FB connect would not work.

	/// <summary> instance reference for Singleton </summary>
	static GameSparksManager instance = null;


	void Awake()
	{
		// make this the single instance of the GsManager class, which
		// is there for the entire program... Singleton Class
		if (instance == null) {
			instance = this;
			//This is the first instance of the object
			//so don't destroy it when you load a new scene
			DontDestroyOnLoad (this.gameObject);

		}
		else
			//This is a duplicate and a previous Instance of the object
			//already exists in the scene so destroy it so scene can carry on being seamless.
			Destroy (this.gameObject);
	}
}
