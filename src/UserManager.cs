using UnityEngine;
using GameSparks.Api.Requests;

public class UserManager : MonoBehaviour {

	public static UserManager instance;

	void Awake()
	{
		// Keeps the first instance: a later MainLogin's copy is destroyed with its GameSparksManager.
		if (instance == null)
			instance = this;
	}

	// Refreshes the signed-in player's name and id from GameSparks.
	public void UpdateInformation()
	{
		new AccountDetailsRequest ().Send ((response) => {
			if (!response.HasErrors) {
				LoginUI.userNameField = response.DisplayName;
				LoginUI.userId = response.UserId;
			}
		});
	}
}
