/*
 * Shows the sureQuit object whenever GameInterupted is called, such as from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class HomeBtnActions : MonoBehaviour {

	public GameObject sureQuit;

	public void GameInterupted() 
	{

		sureQuit.SetActive (true);


	}
		
}
