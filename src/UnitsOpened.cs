/*
 * Unlocks higher unit tiers as the player's coin total grows, one tier per 150 coins. On Start it
 * loads the saved tier once per session. If ScoreSystem.coins has risen past the last balance it
 * saw, it calls WhatUnitOpens. That method picks the one band the current total falls in and
 * records the total. When the band's tier beats the stored one, it saves the new tier to
 * PlayerPrefs, writes a message into a text field and opens a notice panel. Static fields carry
 * the last balance and the tier between scenes, so each new instance picks up where the last one
 * left off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs unitsOpenedNow assigned in the scene, because an unlock writes to it. The class reads
/// ScoreSystem.coins but never changes it.
/// </summary>
public class UnitsOpened : MonoBehaviour {

    /// <summary>
    /// Last coin balance the unlock check acted on. It is static, so it lasts across scenes for the
    /// session, and public, so other code can read or set it. It starts at 0, and WhatUnitOpens
    /// sets it to ScoreSystem.coins whenever the total is 150 or more.
    /// </summary>
    public static int coinsHad;
	static bool alreadySaid;
    /// <summary>
    /// Highest tier unlocked so far, cached in memory. A value of 0 means it hasn't been read yet
    /// this session, which is why Start only loads it from PlayerPrefs in that case.
    /// </summary>
    static int unitsOpen;
	/// <summary>
	/// Tier of the band found by the current WhatUnitOpens call, compared against unitsOpen. It is
	/// per instance and only used within that call.
	/// </summary>
	int unitOpenTemp;
	/// <summary>
	/// Message target, written only when a new tier unlocks; otherwise it keeps whatever text it
	/// had.
	/// </summary>
	public Text unitsOpenedNow;

	// Use this for initialization
	void Start () {
        // Debug output of the remembered and the current coin totals, for tracing why an unlock
        // did or didn't fire.
        print("AYTA TA COINS LEEI TO UNITSOPENED: " + coinsHad);
        print("SCORESYSTEM COINS " + ScoreSystem.coins);
        // PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install stays at 0 and
        // the load repeats on each Start until a tier is saved. Once the cached value is non-zero,
        // it wins over what is stored.
        if (unitsOpen == 0)
            unitsOpen = PlayerPrefs.GetInt("UnitsOpen");

        // Only a rise in coins since the last check triggers anything; an equal or lower total,
        // such as after spending, skips the whole block. Example: coinsHad 0 and coins 320 pass,
        // but on the next Start with coins still 320 nothing happens.
        if (ScoreSystem.coins > coinsHad) {
            // These bands test the old total, not the new one. They are disjoint and together
            // cover 0 up to 5249, so at most one branch runs and WhatUnitOpens is called once or
            // not at all. A coinsHad of 5250 or more, or below 0, matches none of them.
            if (coinsHad >=     0 && coinsHad < 150)
	            WhatUnitOpens();
	        if (coinsHad >=   150 && coinsHad < 300)
	            WhatUnitOpens();
	        if (coinsHad >=   300 && coinsHad < 450)
	            WhatUnitOpens();
	        if (coinsHad >=   450 && coinsHad < 600) 
	            WhatUnitOpens();
	        if (coinsHad >=   600 && coinsHad < 750) 
	            WhatUnitOpens();
	        if (coinsHad >=   750 && coinsHad < 900) 
	            WhatUnitOpens();
	        if (coinsHad >=   900 && coinsHad < 1050)
	            WhatUnitOpens();
	        if (coinsHad >=  1050 && coinsHad < 1200) 
	            WhatUnitOpens();
	        if (coinsHad >=  1200 && coinsHad < 1350)
	            WhatUnitOpens();
	        if (coinsHad >=  1350 && coinsHad < 1500)
	            WhatUnitOpens();
	        if (coinsHad >=  1500 && coinsHad < 1650) 
	            WhatUnitOpens();
	        if (coinsHad >=  1650 && coinsHad < 1800)
	            WhatUnitOpens();
	        if (coinsHad >=  1800 && coinsHad < 1950)
	            WhatUnitOpens();
	        if (coinsHad >=  1950 && coinsHad < 2100) 
	            WhatUnitOpens();
	        if (coinsHad >=  2100 && coinsHad < 2250) 
	            WhatUnitOpens();
	        if (coinsHad >=  2250 && coinsHad < 2400) 
	            WhatUnitOpens();
	        if (coinsHad >=  2400 && coinsHad < 2550) 
	            WhatUnitOpens();
	        if (coinsHad >=  2550 && coinsHad < 2700)
	            WhatUnitOpens();
	        if (coinsHad >=  2700 && coinsHad < 2850) 
	            WhatUnitOpens();
	        if (coinsHad >=  2850 && coinsHad < 3000) 
	            WhatUnitOpens();
	        if (coinsHad >=  3000 && coinsHad < 3150) 
	            WhatUnitOpens();
	        if (coinsHad >=  3150 && coinsHad < 3300) 
	            WhatUnitOpens();
	        if (coinsHad >=  3300 && coinsHad < 3450) 
	            WhatUnitOpens();
	        if (coinsHad >=  3450 && coinsHad < 3600)
	            WhatUnitOpens();
	        if (coinsHad >=  3600 && coinsHad < 3750) 
	            WhatUnitOpens();
	        if (coinsHad >=  3750 && coinsHad < 3900) 
	            WhatUnitOpens();
	        if (coinsHad >=  3900 && coinsHad < 4050) 
	            WhatUnitOpens();
	        if (coinsHad >=  4050 && coinsHad < 4200)
	            WhatUnitOpens();
	        if (coinsHad >=  4200 && coinsHad < 4350) 
	            WhatUnitOpens();
	        if (coinsHad >=  4350 && coinsHad < 4500) 
	            WhatUnitOpens();
	        if (coinsHad >=  4500 && coinsHad < 4650) 
	            WhatUnitOpens();
	        if (coinsHad >=  4650 && coinsHad < 4800) 
	            WhatUnitOpens();
	        if (coinsHad >=  4800 && coinsHad < 4950) 
	            WhatUnitOpens();
	        if (coinsHad >=  4950 && coinsHad < 5100) 
	            WhatUnitOpens();
	        // Last gate: once coinsHad has reached 5250, further coin gains no longer call
	        // WhatUnitOpens from Start.
	        if (coinsHad >=  5100 && coinsHad < 5250) 
	            WhatUnitOpens();
		}
	}

    /// <summary>
    /// Maps ScoreSystem.coins to a tier as coins / 150 + 1 for totals from 150 up, capped at 36
    /// from 5250. Totals below 150 match no block, so neither coinsHad nor the tier changes. The
    /// blocks run in ascending order with half-open, non-overlapping ranges, so exactly one fires
    /// for any total of 150 or more.
    /// </summary>
    void WhatUnitOpens () {

        // Example: 220 coins gives 220 / 150 + 1 = 2, landing here; 150 is in this band and 300 is
        // not.
        if (ScoreSystem.coins >=  150 && ScoreSystem.coins <  300) {
            // The balance is recorded before the tier test, so even when no new tier unlocks,
            // Start will skip until coins rise above this total.
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 2;
            // The notice and save happen only when the tier is above the stored one, so repeated
            // starts within a band, or after coins were spent, show nothing.
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 2;
                // Uses the same key Start reads, so the tier survives restarts. Save writes it to
                // disk right away instead of waiting for the application to quit.
                PlayerPrefs.SetInt("UnitsOpen", 2);
                PlayerPrefs.Save();
                // The message shows the exact total, not the band's lower bound, for example 220
                // coins for tier 2.
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 2 in all Categories are now unlocked and open to play.";
                // Opens the notice panel by its motion id. Every block uses the same id, so only
                // the text differs between tiers.
                EMMotionManager.Open("Motion13d69");
            }   
        }
        // Example: 449 coins stays in tier 3, while 450 moves to tier 4; a total on a boundary
        // always counts toward the higher tier.
        if (ScoreSystem.coins >=  300 && ScoreSystem.coins <  450) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 3;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 3;
                PlayerPrefs.SetInt("UnitsOpen", 3);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 3 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        // A jump across several bands in one step, say from 0 to 500 coins, lands only here and
        // writes tier 4. Tiers 2 and 3 are never saved separately, since the stored value is the
        // highest tier reached.
        if (ScoreSystem.coins >=  450 && ScoreSystem.coins <  600) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 4;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 4;
                PlayerPrefs.SetInt("UnitsOpen", 4);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 4 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        if (ScoreSystem.coins >=  600 && ScoreSystem.coins <  750) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 5;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 5;
                PlayerPrefs.SetInt("UnitsOpen", 5);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 5 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Example after spending: tier 5 is stored with coinsHad 700, coins fall to 400 and later
        // climb to 650. Nothing runs, because 650 is not above 700. Only at 750 or more does this
        // block fire and unlock tier 6.
        if (ScoreSystem.coins >=  750 && ScoreSystem.coins <  900) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 6;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 6;
                PlayerPrefs.SetInt("UnitsOpen", 6);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 6 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Example: 900 coins gives 900 / 150 + 1 = 7, and 1049 still gives 7.
        if (ScoreSystem.coins >=  900 && ScoreSystem.coins < 1050) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 7;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 7;
                PlayerPrefs.SetInt("UnitsOpen", 7);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 7 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // The bands keep the same 150-coin width; each lower bound is (tier - 1) times 150, so
        // tier 8 starts at 1050.
        if (ScoreSystem.coins >= 1050 && ScoreSystem.coins < 1200) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 8;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 8;
                PlayerPrefs.SetInt("UnitsOpen", 8);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 8 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 1200 && ScoreSystem.coins < 1350) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 9;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 9;
                PlayerPrefs.SetInt("UnitsOpen", 9);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 9 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Tier 10 covers 1350 to 1499. If the saved tier is 10 or more, this block only updates
        // coinsHad.
        if (ScoreSystem.coins >= 1350 && ScoreSystem.coins < 1500) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 10;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 10;
                PlayerPrefs.SetInt("UnitsOpen", 10);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 10 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        // Example: 1500 coins gives 1500 / 150 + 1 = 11.
        if (ScoreSystem.coins >= 1500 && ScoreSystem.coins < 1650) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 11;
            if (unitsOpen < unitOpenTemp){
                unitsOpen = 11;
                PlayerPrefs.SetInt("UnitsOpen", 11);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 11 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        if (ScoreSystem.coins >= 1650 && ScoreSystem.coins < 1800) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 12;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 12;
                PlayerPrefs.SetInt("UnitsOpen", 12);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 12 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // The unlock test uses strict less-than, so reaching a band whose tier equals the stored
        // one shows no notice. Example: after a restart, tier 13 is reloaded from PlayerPrefs and
        // coinsHad is back to 0. With 1900 coins, Start calls in, the band gives 13, and only
        // coinsHad changes.
        if (ScoreSystem.coins >= 1800 && ScoreSystem.coins < 1950) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 13;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 13;
                PlayerPrefs.SetInt("UnitsOpen", 13);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 13 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 1950 && ScoreSystem.coins < 2100) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 14;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 14;
                PlayerPrefs.SetInt("UnitsOpen", 14);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 14 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 2100 && ScoreSystem.coins < 2250) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 15;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 15;
                PlayerPrefs.SetInt("UnitsOpen", 15);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 15 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        // Tier 16 starts at 15 times 150 = 2250 coins.
        if (ScoreSystem.coins >= 2250 && ScoreSystem.coins < 2400) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 16;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 16;
                PlayerPrefs.SetInt("UnitsOpen", 16);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 16 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        if (ScoreSystem.coins >= 2400 && ScoreSystem.coins < 2550) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 17;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 17;
                PlayerPrefs.SetInt("UnitsOpen", 17);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 17 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Example: 2600 coins gives 2600 / 150 = 17 after integer division, plus 1 = 18.
        if (ScoreSystem.coins >= 2550 && ScoreSystem.coins < 2700) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 18;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 18;
                PlayerPrefs.SetInt("UnitsOpen", 18);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 18 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Tier 19 covers 2700 to 2849; 2700 / 150 + 1 = 19.
        if (ScoreSystem.coins >= 2700 && ScoreSystem.coins < 2850) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 19;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 19;
                PlayerPrefs.SetInt("UnitsOpen", 19);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 19 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        if (ScoreSystem.coins >= 2850 && ScoreSystem.coins < 3000) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 20;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 20;
                PlayerPrefs.SetInt("UnitsOpen", 20);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 20 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // Example: 3149 coins gives 3149 / 150 + 1 = 21, the last total in this band.
        if (ScoreSystem.coins >= 3000 && ScoreSystem.coins < 3150) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 21;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 21;
                PlayerPrefs.SetInt("UnitsOpen", 21);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 21 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 3150 && ScoreSystem.coins < 3300) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 22;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 22;
                PlayerPrefs.SetInt("UnitsOpen", 22);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 22 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 3300 && ScoreSystem.coins < 3450) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 23;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 23;
                PlayerPrefs.SetInt("UnitsOpen", 23);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 23 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        if (ScoreSystem.coins >= 3450 && ScoreSystem.coins < 3600) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 24;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 24;
                PlayerPrefs.SetInt("UnitsOpen", 24);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 24 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // Example: a restart with coins at 3700 and saved tier 20 runs Start with coinsHad 0 and
        // calls WhatUnitOpens. That call unlocks tier 25 here, and no notices appear for tiers 21
        // to 24.
        if (ScoreSystem.coins >= 3600 && ScoreSystem.coins < 3750) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 25;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 25;
                PlayerPrefs.SetInt("UnitsOpen", 25);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 25 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 3750 && ScoreSystem.coins < 3900) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 26;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 26;
                PlayerPrefs.SetInt("UnitsOpen", 26);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 26 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 3900 && ScoreSystem.coins < 4050) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 27;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 27;
                PlayerPrefs.SetInt("UnitsOpen", 27);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 27 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        if (ScoreSystem.coins >= 4050 && ScoreSystem.coins < 4200) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 28;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 28;
                PlayerPrefs.SetInt("UnitsOpen", 28);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 28 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // Tier 29 covers 4200 to 4349, since 28 times 150 = 4200.
        if (ScoreSystem.coins >= 4200 && ScoreSystem.coins < 4350) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 29;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 29;
                PlayerPrefs.SetInt("UnitsOpen", 29);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 29 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        if (ScoreSystem.coins >= 4350 && ScoreSystem.coins < 4500) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 30;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 30;
                PlayerPrefs.SetInt("UnitsOpen", 30);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 30 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Example: 4600 coins gives 4600 / 150 + 1 = 31.
        if (ScoreSystem.coins >= 4500 && ScoreSystem.coins < 4650) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 31;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 31;
                PlayerPrefs.SetInt("UnitsOpen", 31);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 31 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        if (ScoreSystem.coins >= 4650 && ScoreSystem.coins < 4800) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 32;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 32;
                PlayerPrefs.SetInt("UnitsOpen", 32);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 32 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        // Example: 4800 coins gives 4800 / 150 + 1 = 33.
        if (ScoreSystem.coins >= 4800 && ScoreSystem.coins < 4950) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 33;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 33;
                PlayerPrefs.SetInt("UnitsOpen", 33);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 33 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        // Tier 34 starts at 33 times 150 = 4950.
        if (ScoreSystem.coins >= 4950 && ScoreSystem.coins < 5100) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 34;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 34;
                PlayerPrefs.SetInt("UnitsOpen", 34);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 34 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }

        // Last bounded band: totals from 5100 to 5249 give tier 35.
        if (ScoreSystem.coins >= 5100 && ScoreSystem.coins < 5250) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 35;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 35;
                PlayerPrefs.SetInt("UnitsOpen", 35);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 35 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
        
        // Open-ended top band: every total of 5250 or more maps to tier 36, the highest. Once
        // coinsHad is at least 5250, Start's bands no longer match. So this block runs only on the
        // first call that crosses 5250 in a session, or after a restart resets coinsHad.
        if (ScoreSystem.coins >= 5250) {
            coinsHad = ScoreSystem.coins;
            unitOpenTemp = 36;
            if (unitsOpen < unitOpenTemp) {
                unitsOpen = 36;
                PlayerPrefs.SetInt("UnitsOpen", 36);
                PlayerPrefs.Save();
                unitsOpenedNow.text = "You have collected " + ScoreSystem.coins + " coins. \nAll Units 36 in all Categories are now unlocked and open to play.";
                EMMotionManager.Open("Motion13d69");
            }
        }
    }
}
