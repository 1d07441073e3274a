/*
 * Switches between two instruction pages by activating one GameObject and deactivating the other,
 * so only one shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Instructions : MonoBehaviour {

	public GameObject page1;
	public GameObject page2;

	public void Page1() {

		page1.SetActive (true);
		page2.SetActive (false);

	}

	public void Page2() {

		page1.SetActive (false);
		page2.SetActive (true);
	}

}
