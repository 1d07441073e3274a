/*
 * Unlocks achievement buttons and shows their magnifying-glass markers when the object starts,
 * based on the shared ScoreSystem.unitsDone count, and opens the achievement panel on request. The
 * five count ranges do not overlap, so at most one block runs, and each block repeats every lower
 * tier rather than relying on an earlier block.
 */
using UnityEngine;
using UnityEngine.UI;



public class Achievements : MonoBehaviour {

  public GameObject achievementPanel;
  public GameObject magGlass1,magGlass2,magGlass3,magGlass4,magGlass5;
  public Button ach1,ach2,ach3,ach4,ach5;

	// Use this for initialization
	void Start ()
  {
    // The thresholds 1, 5, 20, 50 and 100 are the same counts at which BtnTextController reports
    // achievements. For example, unitsDone 7 falls in the 5 to 19 block and unlocks tiers one and
    // two only; at 0 no block runs and every button keeps its scene state.
    if (ScoreSystem.unitsDone >= 1 && ScoreSystem.unitsDone < 5)
    {
      ach1.interactable = true;
      magGlass1.SetActive(true);
    }

    if (ScoreSystem.unitsDone >= 5 && ScoreSystem.unitsDone < 20)
    {
      ach1.interactable = true;
      ach2.interactable = true;
      magGlass1.SetActive(true);
      magGlass2.SetActive(true);
    }

    if (ScoreSystem.unitsDone >= 20 && ScoreSystem.unitsDone < 50)
    {
      ach1.interactable = true;
      ach2.interactable = true;
      ach3.interactable = true;
      magGlass1.SetActive(true);
      magGlass2.SetActive(true);
      magGlass3.SetActive(true);
    }

    if (ScoreSystem.unitsDone >= 50 && ScoreSystem.unitsDone < 100)
    {
      ach1.interactable = true;
      ach2.interactable = true;
      ach3.interactable = true;
      ach4.interactable = true;
      magGlass1.SetActive(true);
      magGlass2.SetActive(true);
      magGlass3.SetActive(true);
      magGlass4.SetActive(true);
    }

    // This range has no upper bound, so any count of 100 or more unlocks all five.
    if (ScoreSystem.unitsDone >= 100 )
    {
      ach1.interactable = true;
      ach2.interactable = true;
      ach3.interactable = true;
      ach4.interactable = true;
      ach5.interactable = true;
      magGlass1.SetActive(true);
      magGlass2.SetActive(true);
      magGlass3.SetActive(true);
      magGlass4.SetActive(true);
      magGlass5.SetActive(true);
    }

	}

    public void ShowAchievements()
    {
      achievementPanel.SetActive(true);
    }
}
