/*
 * Holds the player's progress in static fields, shows score and coins each frame, and persists
 * them to a binary file in the persistent data folder. Save writes a marker string and then the
 * fields in a fixed order. Load reads them back in that same order, and leaves the statics
 * unchanged if the file is missing or starts with another marker. After each save, score and coins
 * are also sent to GameSparks when LoginUI.userId is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

[System.Serializable]
class PlayerData
{
    public int score;
    public int stars;
    public int coins;
    public string timeNow;
    public int unitsDone;
    public bool noAds;
}

public class ScoreSystem : MonoBehaviour {
    public static int score;
    public static int stars;
    public static int coins;
    public static string timeNow;
    public static int unitsDone;
    public static bool fbBonus;
    public static bool noAds;
    public static bool booster;
    public Text showScore;
    public Text showCoins;
    /// <summary>
    /// Changing this string makes Load ignore files written with the old value.
    /// </summary>
    const string SaveFormatMarker = "PlayerData1";

    void Update()
    {
        // With score 120 and unitScore 30 this shows "120 [30]", with the bracketed number in
        // cyan.
        showScore.text = score.ToString() + " [<color=cyan>" + CheckAnswer.unitScore.ToString()+"</color>]";
        showCoins.text = coins.ToString();
    }
    public static void Save()
    {
        // File.Create truncates any earlier file, so each save replaces the whole record.
        FileStream fs = File.Create(Application.persistentDataPath + "/playerInfo.dat");
        BinaryWriter bw = new BinaryWriter(fs);
        PlayerData data = new PlayerData();
        data.score = score;
        data.stars = stars;
        data.coins = coins;
        data.timeNow = timeNow;
        data.unitsDone = unitsDone;
        data.noAds = noAds;
        bw.Write(SaveFormatMarker);
        bw.Write(data.score);
        bw.Write(data.stars);
        bw.Write(data.coins);
        // A flag precedes timeNow because BinaryWriter cannot write a null string; Load reads the
        // flag to decide whether a string follows.
        bw.Write(data.timeNow != null);
        if (data.timeNow != null)
            bw.Write(data.timeNow);
        bw.Write(data.unitsDone);
        bw.Write(data.noAds);
        bw.Close();
        print("--------------" + LoginUI.userId);
        if (LoginUI.userId != null) {
            PostScores(score);
            PostCoins(coins);
        }
    }
    public static void Load()
    {
        if(File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            using FileStream fs = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            if (br.ReadString() != SaveFormatMarker)
            {
                br.Close();
                return;
            }
            PlayerData data = new PlayerData();
            data.score = br.ReadInt32();
            data.stars = br.ReadInt32();
            data.coins = br.ReadInt32();
            data.timeNow = br.ReadBoolean() ? br.ReadString() : null;
            data.unitsDone = br.ReadInt32();
            data.noAds = br.ReadBoolean();
            br.Close();
            score = data.score;
            stars = data.stars;
            coins = data.coins;
            timeNow = data.timeNow;
            unitsDone = data.unitsDone;
            noAds = data.noAds;
        }
    }

    /// <summary>
    /// Sends the value through a GameSparks event; the outcome is only logged.
    /// </summary>
    public static void PostScores(int score)
    {
        new GameSparks.Api.Requests.LogEventRequest_postScore()
       .Set_score(score)
       .Send((response) =>
       {
           if (response.HasErrors)
           {
               Debug.Log("Failed to post score" + response.Errors);
           }
           else
           {
               Debug.Log("Success in posting score");
           }
       });

        //upload the data to the GameSparks
    }
    public static void PostCoins(int coins)
    {
        new GameSparks.Api.Requests.LogEventRequest_postCoins()
       .Set_coins(coins)
       .Send((response) =>
       {
           if (response.HasErrors)
           {
               Debug.Log("Failed to post coins" + response.Errors);
           }
           else
           {
               Debug.Log("Success in posting coins");
           }
       });

        //upload the data to the GameSparks
    }
}
