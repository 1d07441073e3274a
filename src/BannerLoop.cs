/*
 * Restarts the menu music at start when sound is on, stopping the action track first, and gives
 * one method per banner that opens an EMMotionManager motion by its fixed identifier.
 */
using UnityEngine;

public class BannerLoop : MonoBehaviour
{

  // Use this for initialization
  void Start()
  {
    // The isPlaying check stops music that is already running from being restarted from the
    // beginning each time this scene loads.
    if (SoundOnOff.soundOnOff && !SoundManager.instance.musicSource.isPlaying)
    {
      SoundManager.instance.actionMusic.Stop();
      SoundManager.instance.musicSource.Play();
    }
  }

  public void StartBanner1()
  {
    EMMotionManager.Open("Motioneac91");
  }

  public void StartBanner2()
  {
    EMMotionManager.Open("Motion4aff7");
  }

  public void StartBanner3()
  {
    EMMotionManager.Open("Motion6b32f");
  }

  public void StartBanner4()
  {
    EMMotionManager.Open("Motion20d48");
  }

  public void StartBanner5()
  {
    EMMotionManager.Open("Motionbab30");
  }

  public void StartBanner6()
  {
    EMMotionManager.Open("Motiona027b");
  }

  public void StartBanner7()
  {
    EMMotionManager.Open("Motion7bd69");
  }

  public void StartBanner0()
  {
    EMMotionManager.Open("Motiond9a4c");
  }


}
