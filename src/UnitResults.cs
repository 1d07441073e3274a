/*
 * Fills the results screen for the unit just played from shared static state: the unit score and
 * correct-answer count from CheckAnswer, running totals from ScoreSystem, and the just-completed
 * flag from BtnTextController. Start swaps the music, then runs ShowResults once, which picks a
 * panel and coin figures from the score. CheckBeforeHome then sends the player to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

	public class UnitResults : MonoBehaviour {

	public ParticleSystem coinExplosion;
		public Text correctAnswers, unitTotal, pointsEarned, totalPoints, coinsWon, coinsEarned, bonusCoins;
		public GameObject didItPanel, didNotPanel, didPanelAlready, didPanelAlreadyLost;

		void Start() {
		SoundManager.instance.actionMusic.Stop();
		if (SoundOnOff.soundOnOff)
		{
			SoundManager.instance.musicSource.PlayDelayed(2f);
		}
		ShowResults();
		}

		//THIS METHOD SIMPLY CHECKS THE OUTCOME OF A UNIT AND THEN DISPLAYS THAT INFORMATION ON THE SCREEN
		public void ShowResults() {
		

		// The PlayerPrefs key is the category name followed by the unit id, so a stored key means
		// this unit was passed before; 500 is the pass mark in every branch here.
		if (CheckAnswer.unitScore < 500 && !PlayerPrefs.HasKey(CategorySelect.category + UnitSelect.unit)) {

		unitTotal.color = Color.red;
				unitTotal.text = CheckAnswer.unitScore.ToString ();
				pointsEarned.text = "0";
				didNotPanel.SetActive(true);
		coinsEarned.text = "0";
		bonusCoins.text = "0";
				
			}

		if (PlayerPrefs.HasKey (CategorySelect.category + UnitSelect.unit) && CheckAnswer.unitScore < 500) {
			unitTotal.text = CheckAnswer.unitScore.ToString ();
			pointsEarned.text = "0";
			didPanelAlreadyLost.SetActive(true);
		coinsEarned.text = "0";
		bonusCoins.text = "0";
		}

		// A repeat pass earns nothing; only the justUnitDone branch below credits points.
		if (PlayerPrefs.HasKey (CategorySelect.category + UnitSelect.unit) && CheckAnswer.unitScore >= 500 && !BtnTextController.justUnitDone) {
			unitTotal.text = CheckAnswer.unitScore.ToString ();
			pointsEarned.text = "0";
		didPanelAlready.SetActive (true);
		coinsEarned.text = "0";
		bonusCoins.text = "0";
		}

		if (BtnTextController.justUnitDone) {
			unitTotal.color = Color.green;
			unitTotal.text = CheckAnswer.unitScore.ToString ();
			pointsEarned.text = CheckAnswer.unitScore.ToString ();
			didItPanel.SetActive(true);
		}

				totalPoints.text = ScoreSystem.score.ToString ();
		coinsWon.text = ScoreSystem.coins.ToString ();
				correctAnswers.text = CheckAnswer.correctAnswers.ToString ();

		if (BtnTextController.justUnitDone) {
			coinExplosion.Play ();
			SoundManager.instance.kaChing.Play ();

			    // Coin tiers: a score of 750 shows 10 coins plus 5 bonus, and 950 shows 10 plus
			    // 10.
			    if (CheckAnswer.unitScore >= 500 && CheckAnswer.unitScore < 700) {
					coinsEarned.text = "10";
					bonusCoins.text = "0";
			}

				if (CheckAnswer.unitScore >= 700 && CheckAnswer.unitScore < 900) {
					coinsEarned.text = "10";
					bonusCoins.text = "5";
			}

				if (CheckAnswer.unitScore >= 900) {
					coinsEarned.text = "10";
					bonusCoins.text = "10";
			}

			}

		}

		//THIS METHOD WILL DIRECT TO THE NOPLAY SCENE IF THE PLAYER HAS NO STARS, OTHERWISE TO THE CATEGORY SELECTION.
		public void CheckBeforeHome() {
			// Only a star count of exactly zero leads to No Play; every other value, whichever
			// branch it takes, loads Select Category.
			if (ScoreSystem.stars < 99) {
			if (ScoreSystem.stars == 0) {
					SceneManager.LoadScene("No Play");
				} 
			else {
					SceneManager.LoadScene("Select Category");
				}
			}
			else {
				SceneManager.LoadScene("Select Category");
			}
		}
	
}
