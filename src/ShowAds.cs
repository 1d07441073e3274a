using UnityEngine;

public class ShowAds : MonoBehaviour {

	// Counts ads watched for a star; Check4Stars resets it when a star returns.
	public static int adStarCounter;
}
