/*
 * Each public method activates one of the five large achievement objects, and nothing here hides
 * them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivShowLarge : MonoBehaviour
{

  public GameObject ach1Large,ach2Large,ach3Large,ach4Large,ach5Large;

  public void achieve1()
  {
    ach1Large.SetActive(true);
  }

  public void achieve2()
  {
    ach2Large.SetActive(true);
  }

  public void achieve3()
  {
    ach3Large.SetActive(true);
  }

  public void achieve4()
  {
    ach4Large.SetActive(true);
  }

  public void achieve5()
  {
    ach5Large.SetActive(true);
  }
}
