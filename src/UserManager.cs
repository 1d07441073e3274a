using UnityEngine;
using GameSparks.Api.Requests;

public class UserManager : MonoBehaviour {

	public static UserManager instance;

	void Awake()
	{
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
