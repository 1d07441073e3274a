/*
 * Hides the make-star button and its text at start once ShowAds.adStarCounter exceeds three.
 */
using UnityEngine;

public class AdStarCounterCheck : MonoBehaviour
{
  public GameObject makeStarBtn,makeStarTxt;

  // Use this for initialization
  void Start ()
  {
  
    if(ShowAds.adStarCounter > 3)
    {
      makeStarBtn.SetActive(false);
      makeStarTxt.SetActive(false);
    }
  }

}
