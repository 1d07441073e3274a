using UnityEngine;
using GooglePlayGames;

public class GoogleLoader : MonoBehaviour {

	
	void Awake()
	{
		#if UNITY_ANDROID
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		#endif

		Social.localUser.Authenticate((bool success) => {
		});

	}

}
