/*
 * Grants a once-a-day coin bonus and, on the tenth of the month, a one-time rating prompt, using a
 * date string kept in PlayerPrefs under "LastDate".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonus : MonoBehaviour {
    public GameObject dailyBonus, likeToRateUs;
    DateTime lastDatePlayed;
    TimeSpan timePassed;
    static bool likeToRateUsShown = false;

    void Awake() {
        if (PlayerPrefs.HasKey("LastDate")) {
            lastDatePlayed = Convert.ToDateTime(PlayerPrefs.GetString("LastDate"));
            if (lastDatePlayed != DateTime.Today) {
                timePassed = DateTime.Today - lastDatePlayed;
                // Only a gap of exactly one day pays: yesterday gives +2 coins, while two or more
                // days give nothing, though the stored date still updates.
                if (timePassed.Days > 0 && timePassed.Days < 2) {
                    dailyBonus.SetActive(true);
                    ScoreSystem.coins += 2;
                    ScoreSystem.Save();
                }
                PlayerPrefs.SetString("LastDate", DateTime.Today.ToString());
            }
        } else {
            PlayerPrefs.SetString("LastDate", DateTime.Today.ToString());
        }
        if (DateTime.Today.Day == 10 && !PlayerPrefs.HasKey("likeToRateUsDone") && !likeToRateUsShown) {
            likeToRateUsShown = true;
            likeToRateUs.SetActive(true);
        }

    }
}
