using UnityEngine;

public class BoosterShow : MonoBehaviour
{


  // Use this for initialization
  void Start()
  {
	// The motion opens only while the booster is active.
	if(ScoreSystem.booster)
  {
      EMMotionManager.Open("Motion11274");
    }
  }
}
