/*
 * Applies store purchase rewards to the static ScoreSystem values and saves them. Each coin pack
 * adds its fixed amount, plays the particle burst and the kaChing sound, then calls
 * ScoreSystem.Save. Ad removal and lives also save after changing their value. The booster instead
 * records a start time in PlayerPrefs and calls LoginUI.boosterIsOn.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class ChrIAP : MonoBehaviour {
    public ParticleSystem coinExposion;

    public void RemoveAdsBought() {
        ScoreSystem.noAds = true;
        ScoreSystem.Save();
    }

    public void UnlimitedLivesBought() {
        // Assigns 99 rather than adding, so buying again leaves stars at 99.
        ScoreSystem.stars = 99;
        ScoreSystem.Save();
    }

    public void Coins50Bought() {
        coinExposion.Play();
        SoundManager.instance.kaChing.Play();
        ScoreSystem.coins += 50;
        ScoreSystem.Save();
    }

    public void Coins150Bought() {
        coinExposion.Play();
        SoundManager.instance.kaChing.Play();
        ScoreSystem.coins += 150;
        ScoreSystem.Save();
    }

    public void Coins300Bought() {
        coinExposion.Play();
        SoundManager.instance.kaChing.Play();
        ScoreSystem.coins += 300;
        ScoreSystem.Save();
    }

    public void Coins750Bought() {
        coinExposion.Play();
        SoundManager.instance.kaChing.Play();
        ScoreSystem.coins += 750;
        ScoreSystem.Save();
    }

    public void Coins2000Bought() {
        coinExposion.Play();
        SoundManager.instance.kaChing.Play();
        ScoreSystem.coins += 2000;
        ScoreSystem.Save();
    }

    public void BoosterBought() {
        // DateTime.Now is converted with the current culture's format, so this string depends on
        // the device's locale.
        PlayerPrefs.SetString("timeStartBooster", System.Convert.ToString(System.DateTime.Now));
        LoginUI.boosterIsOn();
    }
}
