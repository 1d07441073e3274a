using UnityEngine;

public class CircleRotation : MonoBehaviour
{
  [Range(-20f, 20f)]
  public float rotationSpeed;

  // Update is called once per frame
  void Update()
  {
    // The rotation is in degrees per frame, so the spin speed follows the frame rate.
    transform.Rotate(0f, 0f, rotationSpeed);
  }
}
