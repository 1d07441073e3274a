/*
 * Covers single-player play: stars and leaving a unit, the booster timer, category and unit
 * selection with coin unlocks, the countdown's photo-bundle download, timed answering and scoring,
 * unit results and payouts, achievements, star regeneration and the saved unlock tier. Unit sets
 * the static category and unit, passes through the countdown scene and returns the play scene's
 * BtnTextController. End forces the unit score and advances through all ten questions to the
 * results. ScoreSystem, CheckAnswer and PlayerPrefs hold state across scene loads; tests set them
 * as input and assert them as output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// The correct answer is marked with this darker green. Unity's Color.green, full green, is
    /// used for the passing total.
    /// </summary>
    static readonly Color Green = new Color(0f, 0.5f, 0f, 1f);

    /// <summary>
    /// Gives the manager all four audio sources so play code finds each one; the answer test reads
    /// which clip efxSource holds.
    /// </summary>
    static SoundManager Sound()
    {
        return Scenes.Add<SoundManager>("SoundManager", s =>
        {
            s.efxSource = s.gameObject.AddComponent<AudioSource>();
            s.musicSource = s.gameObject.AddComponent<AudioSource>();
            s.actionMusic = s.gameObject.AddComponent<AudioSource>();
            s.kaChing = s.gameObject.AddComponent<AudioSource>();
        });
    }

    static BtnTextController Unit(string category, string scene = "Play Scene")
    {
        CategorySelect.category = category;
        UnitSelect.unit = "01";
        // Half a second in the countdown, then the play scene is loaded directly without waiting
        // for the countdown to end.
        Go("Countdown", 0.5f);
        Go(scene);
        return Scenes.Find<BtnTextController>();
    }

    /// <summary>
    /// Ten calls step through the unit's ten questions, and the last one moves to results with the
    /// forced score.
    /// </summary>
    static void End(BtnTextController unit, int score)
    {
        CheckAnswer.unitScore = score;
        for (int n = 0; n < 10; n++)
            unit.ShowAnswersLoop();
    }

    /// <summary>
    /// Builds a unit button that unlocks at the given coin count. It gets an Image so the done
    /// sprite can be shown, and the message label is shared by every button.
    /// </summary>
    static CheckIfPoints UnitButton(string name, int coins, Text message, Sprite done = null)
    {
        Button b = Scenes.Add<Button>(name);
        b.gameObject.AddComponent<Image>();
        CheckIfPoints c = b.gameObject.AddComponent<CheckIfPoints>();
        c.btnU = b;
        c.shouldHaveCoins = coins;
        c.atLeastCoins = message;
        c.unitDoneImage = done;
        return c;
    }

    [Fact]
    public void LeavingAUnitCostsAStarAndNoStarsMeansNoPlay()
    {
        Sound();
        // Leaving costs a star: from two, the first exit returns to the menu with one star and the
        // second, with none left, goes to No Play; each exit shows an interstitial.
        ScoreSystem.stars = 2;
        foreach ((string scene, string next) in new[] { ("Play Scene", "Main Menu"), ("PlayActors", "No Play") })
        {
            Unit("quotes", scene);
            Scenes.Add<AudienceInter>("AudienceInter");
            EngineHost.Step();
            Scenes.Find<AudienceInter>().ShowInterstitial();
            EngineHost.Step();
            Assert.Equal(next, Scene);
        }
        Assert.Equal(0, ScoreSystem.stars);
        Assert.Equal(2, AudienceNetwork.InterstitialAd.Shown);

        foreach ((int stars, string next) in new[] { (0, "No Play"), (1, "Select Category") })
        {
            ScoreSystem.stars = stars;
            Go("Unit Results");
            // Home from results needs a star: with 0 it goes to No Play, with 1 to Select
            // Category.
            Scenes.Find<UnitResults>().CheckBeforeHome();
            EngineHost.Step();
            Assert.Equal(next, Scene);
        }
        ScoreSystem.stars = 0;
        Scenes.Add<Check4Stars>("Check4Stars");
        EngineHost.Run(0.2f);
        Assert.Equal("No Play", Scene);

        for (int ads = 1; ads <= 4; ads++)
        {
            ScoreSystem.stars = 0;
            Scenes.Add<ShowAds>("MakeStarBtn").MakeStar();
            EngineHost.Step();
            // Each watched ad gives one star and returns to the menu; the interstitial count
            // starts at 3 because two were shown above.
            Assert.Equal(("Main Menu", 1, ads + 2), (Scene, ScoreSystem.stars, AudienceNetwork.InterstitialAd.Shown));
            Go("No Play");
        }
        AdStarCounterCheck ad = Scenes.Add<AdStarCounterCheck>("AdStar", a =>
        {
            a.makeStarBtn = new GameObject("MakeStarBtn");
            a.makeStarTxt = new GameObject("MakeStarTxt");
        });
        EngineHost.Step();
        // After four ad-earned stars, the button and text for earning more are hidden.
        Assert.False(ad.makeStarBtn.activeSelf || ad.makeStarTxt.activeSelf);
    }

    [Fact]
    public void ABoughtBoosterRunsSixtyMinutesWithItsCountdown()
    {
        Scenes.Add<LoginUI>("LoginUI", l => l.loadingBar = Scenes.Add<Image>("LoadingBar"));
        Scenes.Add<ChrIAP>("ChrIAP").BoosterBought();
        Scenes.Add<BoosterShow>("BoosterShow");
        EngineHost.Step();
        Assert.True(ScoreSystem.booster);
        // A new booster shows 60 minutes left; a start saved 45 minutes ago shows 15.
        Assert.Equal("60", EngineHost.LastGuiBox);
        Assert.True(Open("Motion11274"));

        PlayerPrefs.SetString("timeStartBooster", DateTime.Now.AddMinutes(-45).ToString());
        LoginUI.boosterIsOn();
        EngineHost.Step();
        Assert.Equal("15", EngineHost.LastGuiBox);
        // Moving the start past 60 minutes ends a running booster on the next frame.
        LoginUI.boosterStartTime = DateTime.Now.AddMinutes(-61);
        EngineHost.Step();
        Assert.False(ScoreSystem.booster);

        ScoreSystem.booster = true;
        PlayerPrefs.SetString("timeStartBooster", DateTime.Now.AddMinutes(-61).ToString());
        // A saved start older than 60 minutes switches the booster off inside boosterIsOn itself,
        // with no frame needed.
        LoginUI.boosterIsOn();
        Assert.False(ScoreSystem.booster);
    }

    [Fact]
    public void ChoosingACategoryAndUnitShowsTitleLocksLabelsAndWarnings()
    {
        ScoreSystem.coins = 200;
        // "YES" under category plus unit marks quotes unit 2 as done, so its button shows the done
        // sprite.
        PlayerPrefs.SetString("quotes02", "YES");
        Go("Select Category");
        Scenes.Find<CategorySelect>().categorySelect("quotes");
        Go("Select Unit");
        Sprite title = new Sprite("quotesSq"), done = new Sprite("done");
        UnitSelect select = Scenes.Add<UnitSelect>("Title", u =>
        {
            u.titleSquare = Scenes.Add<Image>("TitleImage");
            u.quotesSq = title;
            u.actorsSq = new Sprite("actorsSq");
        });
        Text message = Scenes.Add<Text>("AtLeastCoins");
        CheckIfPoints unit2 = UnitButton("02", 150, message, done);
        CheckIfPoints unit3 = UnitButton("03", 300, message, done);
        WarningsUnit warnings = Scenes.Add<WarningsUnit>("Warnings");
        EngineHost.Step();
        Assert.Same(title, select.titleSquare.sprite);
        Assert.Same(done, unit2.btnU.image.sprite);
        Assert.True(unit2.btnU.interactable);
        // With 200 coins, unit 2 (150) is open and unit 3 (300) stays locked, with no sprite.
        Assert.False(unit3.btnU.interactable);
        Assert.Null(unit3.btnU.image.sprite);
        unit3.WhyIsDisabled();
        Assert.StartsWith("This Unit will unlock when you reach <color=yellow>300</color> coins.", message.text);
        Assert.True(Open("Motiona518e"));
        warnings.CloseWarningCoins();
        Assert.False(Open("Motiona518e"));

        LevelManager levels = Scenes.Find<LevelManager>();
        select.unitSelect("02");
        // Picking a finished unit opens the already-done warning instead of starting; unit 1 goes
        // on to the countdown.
        levels.CheckifUnitDone();
        Assert.True(Open("Motion720c8"));
        warnings.CloseWarningUnitDone();
        Assert.False(Open("Motion720c8"));
        select.unitSelect("01");
        levels.CheckifUnitDone();
        EngineHost.Step();
        Assert.Equal("Countdown", Scene);
        Assert.Equal("Film Quotes", Scenes.Label("CategoryText").text);
        Assert.Equal("One", Scenes.Label("UnitText").text);
        GetCategoryUnit label = Scenes.Add<GetCategoryUnit>("GetCategoryUnit", g => g.categoryUnit = Scenes.Add<Text>("CategoryUnit"));
        EngineHost.Step();
        // The label joins the category title and unit code with " : ".
        Assert.Equal("Film Quotes : 01", label.categoryUnit.text);
    }

    [Fact]
    public void TheCountdownDownloadsTheUnitsPhotosThenStartsIt()
    {
        foreach ((string category, string photo, string play) in new[] { ("directors", "0120", "Play Scene"), ("actors", "0101", "PlayActors") })
        {
            // Clears the motion states so the Open checks reflect only this pass.
            EMMotionManager.Reset();
            CategorySelect.category = category;
            UnitSelect.unit = "01";
            // 3.5 s lets bundle version 1 download; each category's bundle contains its own photo.
            Go("Countdown", 3.5f);
            DownloadPhotoBundle download = Scenes.Find<DownloadPhotoBundle>();
            Assert.Equal(1, download.version);
            Assert.Equal("Done!", download.showMessageAssetbundle.text);
            Assert.False(download.loader.activeSelf);
            Assert.All(new[] { "Motion027ca", "Motion89f7b", "Motionddd45", "Motiond3785" }, m => Assert.True(Open(m)));
            Assert.NotNull(DownloadPhotoBundle.bundle.LoadAsset(photo));
            Scenes.Find<LevelManager>().LoadLevelFromCntdown();
            EngineHost.Run(1f);
            Assert.Equal(play, Scene);
        }
        // Unit "99" has no bundle and is expected to show the connection notice with the loader
        // hidden, as it is when offline.
        UnitSelect.unit = "99";
        Go("Countdown", 0.5f);
        Assert.True(Scenes.Find<DownloadPhotoBundle>().noInternetCon.activeSelf);
        Assert.False(Scenes.Find<DownloadPhotoBundle>().loader.activeSelf);
        Online(false);
        Go("Countdown");
        Assert.True(Scenes.Find<DownloadPhotoBundle>().noInternetCon.activeSelf);
        Assert.False(Scenes.Find<DownloadPhotoBundle>().loader.activeSelf);
        Assert.NotEqual("Done!", Scenes.Label("Message").text);
    }

    [Fact]
    public void AnswersShowGreenOrRedAndScoreByTimeLeft()
    {
        AudioSource sfx = Sound().efxSource;
        BtnTextController actors = Unit("actors", "PlayActors");
        Assert.Equal(400, Scenes.Find<RawImage>().texture.width);
        Assert.True(Open("Motion73e17"));
        // Questions marked with an "&" photo prefix are shown without it.
        Assert.DoesNotContain("&", Scenes.Label("Question").text);
        // Replaces the second question with one that has no photo marker: the next step hides the
        // actor picture and the step after shows it again.
        ReadFile.qanda[ReadFile.shuffledArray[1], 0] = "Who played Neo?";
        actors.ShowAnswersLoop();
        Assert.False(Scenes.Find<RawImage>().enabled);
        actors.ShowAnswersLoop();
        Assert.True(Scenes.Find<RawImage>().enabled);
        Unit("directors");
        CheckAnswer check = Scenes.Find<CheckAnswer>();
        Text question = check.question;
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "directors01.txt"));
        HashSet<string> asked = new HashSet<string>();
        int score = 0;
        for (int n = 0; n < 10; n++)
        {
            // Answer5 holds the correct answer text, so the correct button is the one among the
            // four whose text matches it.
            int right = Enumerable.Range(1, 4).Single(k => Scenes.Label("AnswerTxt" + k).text == Scenes.Label("Answer5").text);
            int at = Array.FindIndex(lines, l => l == question.text || l == "&0120" + question.text);
            // In the file, a question (optionally prefixed "&0120") is followed by four answers
            // and then the correct one, in the label order checked here.
            Assert.Equal(lines.Skip(at + 1).Take(5), Enumerable.Range(1, 5).Select(k => Scenes.Label(k < 5 ? "AnswerTxt" + k : "Answer5").text));
            asked.Add(question.text);
            Image pressed = null;
            // The third question is left to time out after 45.5 s, so it counts as wrong.
            if (n == 2)
                EngineHost.Run(45.5f);
            else
            {
                if (n == 3)
                {
                    // Pausing for 20 s must freeze the countdown ring and show the pause panel.
                    float before = check.circularCountDown.fillAmount;
                    check.PausePressed();
                    EngineHost.Run(20f);
                    Assert.True(check.pause.activeSelf && check.circularCountDown.fillAmount == before);
                    check.ResumePlay();
                    Assert.False(check.pause.activeSelf);
                }
                // The second question deliberately picks a wrong button: right % 4 + 1 maps 1→2,
                // 2→3, 3→4, 4→1.
                int k = n == 1 ? right % 4 + 1 : right;
                pressed = GameObject.Find("AnswerBtn" + k).GetComponent<Image>();
                float left = check.circularCountDown.fillAmount;
                check.OnClicked(GameObject.Find("AnswerBtn" + k).GetComponent<Button>());
                EngineHost.Step();
                if (n != 1)
                {
                    // Points are the remaining ring fill scaled to 100 and rounded up; a fill of
                    // 0.873 gives 88.
                    score += Mathf.CeilToInt(100 * left);
                    Assert.Equal(Mathf.CeilToInt(100 * left).ToString(), Scenes.Label("APoints").text);
                    Assert.True(Open("Motionfb903"));
                }
            }
            bool ok = n != 1 && n != 2;
            Assert.Equal(ok ? "greenBox" : "redBox", check.sq[n].sprite.name);
            Assert.Same(ok ? check.rightAnsSnd : check.wrongAnsSnd, sfx.clip);
            // The correct button always turns green; on a wrong pick the pressed button turns red.
            Assert.Equal(Green, GameObject.Find("AnswerBtn" + right).GetComponent<Image>().color);
            if (n == 1)
                Assert.Equal(Color.red, pressed.color);
            // Photo question 0120 shows a 560-pixel landscape photo and hides the question text.
            if (BtnTextController.photoNo == "0120")
            {
                Assert.Equal(560, check.photoLandscape.texture.width);
                Assert.True(Open("Motionbffca") && !question.enabled);
            }
            EngineHost.Run(3.5f);
        }
        Assert.Equal(10, asked.Count);
        Assert.Equal("Unit Results", Scene);
        // Two of the ten are wrong, leaving 8 correct, and the unit score equals the summed
        // points.
        Assert.Equal(8, CheckAnswer.correctAnswers);
        Assert.Equal(score, CheckAnswer.unitScore);
    }

    [Fact]
    public void PassingANewUnitPaysAndShowsTheResults()
    {
        Scenes.Add<GoogleLoader>("GoogleLoader");
        Sound();
        ScoreSystem.coins = 5;
        BtnTextController unit = Unit("quotes");
        GameObject hud = new GameObject("Hud") { tag = "ToDisable" };
        End(unit, 750);
        // Objects tagged ToDisable are hidden as soon as the unit ends.
        Assert.False(hud.activeSelf);
        EngineHost.Step();
        Assert.Equal("Unit Results", Scene);
        UnitResults r = Scenes.Find<UnitResults>();
        Assert.True(r.didItPanel.activeSelf);
        Assert.False(r.didNotPanel.activeSelf || r.didPanelAlready.activeSelf || r.didPanelAlreadyLost.activeSelf);
        Assert.Equal(Color.green, r.unitTotal.color);
        // A new unit passed with 750 points pays coins won 20, earned 10 and bonus 5, with the
        // totals in green.
        Assert.Equal(new[] { "750", "750", "750", "20", "10", "5" },
            new[] { r.unitTotal, r.pointsEarned, r.totalPoints, r.coinsWon, r.coinsEarned, r.bonusCoins }.Select(t => t.text));
        Assert.Equal(1, ScoreSystem.unitsDone);
        Assert.Equal("YES", PlayerPrefs.GetString("quotes01"));
        // The first unit done unlocks the first achievement and plays one coin burst.
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_1" }, GooglePlayGames.Android.AndroidClient.UnlockedAchievements);
        Assert.Equal(1, r.coinExplosion.plays);
    }

    [Fact]
    public void AchievementsOpenUpToTheUnitsDone()
    {
        ScoreSystem.unitsDone = 20;
        Button[] buttons = Enumerable.Range(1, 5).Select(n => Scenes.Add<Button>("Ach" + n, b => b.interactable = false)).ToArray();
        GameObject[] glasses = Enumerable.Range(1, 5).Select(n => Scenes.Hidden("MagGlass" + n)).ToArray();
        Achievements screen = Scenes.Add<Achievements>("Achievements", a =>
        {
            a.achievementPanel = Scenes.Hidden("AchievementPanel");
            (a.ach1, a.ach2, a.ach3, a.ach4, a.ach5) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
            (a.magGlass1, a.magGlass2, a.magGlass3, a.magGlass4, a.magGlass5) = (glasses[0], glasses[1], glasses[2], glasses[3], glasses[4]);
        });
        AchivShowLarge large = Scenes.Add<AchivShowLarge>("AchivShowLarge", l => l.ach3Large = Scenes.Hidden("Ach3Large"));
        EngineHost.Step();
        // With 20 units done, the first three achievements and their magnifiers are open and the
        // last two are not.
        bool[] open = { true, true, true, false, false };
        Assert.Equal(open, buttons.Select(b => b.interactable));
        Assert.Equal(open, glasses.Select(g => g.activeSelf));
        screen.ShowAchievements();
        Assert.True(screen.achievementPanel.activeSelf);
        large.achieve3();
        Assert.True(large.ach3Large.activeSelf);
    }

    [Fact]
    public void UnitScoresPayByTierOnceAndTheBoosterDoubles()
    {
        Scenes.Add<GoogleLoader>("GoogleLoader");
        Sound();
        ScoreSystem.stars = 99;
        ScoreSystem.unitsDone = 16;
        int score = 0, coins = 0;
        // Rows are category, points, booster and expected coins. 499 pays nothing; 500 pays 10;
        // replaying quotes at 900 pays nothing because it is already done; 700 pays 15 and 900
        // pays 20. A booster doubles 250 to 500, which pays 10.
        foreach ((string category, int points, bool booster, int paid) in new[]
        {
            ("quotes", 499, false, 0), ("quotes", 500, false, 10), ("quotes", 900, false, 0),
            ("oscars", 700, false, 15), ("celluloid", 900, false, 20), ("fschool", 250, true, 10)
        })
        {
            ScoreSystem.booster = booster;
            End(Unit(category), points);
            EngineHost.Step();
            UnitResults r = Scenes.Find<UnitResults>();
            int total = booster ? points * 2 : points;
            // Score grows by the unit total only when coins were paid, and the payment splits into
            // 10 earned plus the rest as bonus.
            score += paid > 0 ? total : 0;
            coins += paid;
            Assert.Equal((score, coins), (ScoreSystem.score, ScoreSystem.coins));
            Assert.Equal(total.ToString(), r.unitTotal.text);
            Assert.Equal(paid > 0 ? "10" : "0", r.coinsEarned.text);
            Assert.Equal(Math.Max(0, paid - 10).ToString(), r.bonusCoins.text);
            Assert.Equal(paid > 0, r.didItPanel.activeSelf);
            Assert.Equal(total >= 500 && paid == 0, r.didPanelAlready.activeSelf);
            // Units done starts at 16 and rises with each paid unit, so the fourth paid unit
            // reaches 20 and unlocks that achievement.
            Assert.Equal(ScoreSystem.unitsDone == 20 ? 1 : 0, GooglePlayGames.Android.AndroidClient.UnlockedAchievements.Count);
        }
        Assert.Equal(20, ScoreSystem.unitsDone);
        Assert.Equal("YOUR_ACHIEVEMENT_ID_20", GooglePlayGames.Android.AndroidClient.UnlockedAchievements[0]);
        Assert.Equal(99, ScoreSystem.stars);
    }

    [Fact]
    public void StarsAreLostBelow500UnlessUnlimitedAndComeBackUpToThree()
    {
        Sound();
        // A score of 499 takes a star from 2 down to 1, but 99 stars (unlimited) are never reduced
        // and no star-lost flag is set.
        foreach ((int before, string category, int after) in new[] { (2, "quotes", 1), (99, "taglines", 99) })
        {
            ScoreSystem.stars = before;
            End(Unit(category), 499);
            EngineHost.Step();
            UnitResults r = Scenes.Find<UnitResults>();
            Assert.Equal(after, ScoreSystem.stars);
            Assert.Equal(before < 99, BtnTextController.starLost);
            Assert.True(r.didNotPanel.activeSelf);
            Assert.Equal(Color.red, r.unitTotal.color);
            Assert.Equal("0", r.pointsEarned.text);
        }
        // A lost star stamps timeNow with the current time.
        Assert.True((DateTime.Now - Convert.ToDateTime(ScoreSystem.timeNow)).TotalMinutes < 1);

        ShowAds.adStarCounter = 4;
        // A star returns after ten minutes, so 9 minutes gives none and 11 gives one. Nothing is
        // added at 3 or 99 stars, and this pass also resets the ad-star counter.
        foreach ((int before, int minutes, int after) in new[] { (1, 9, 1), (1, 11, 2), (3, 11, 3), (99, 11, 99) })
        {
            ScoreSystem.stars = before;
            ScoreSystem.timeNow = DateTime.Now.AddMinutes(-minutes).ToString();
            Scenes.Add<Check4Stars>("Check4Stars");
            EngineHost.Step();
            Assert.Equal(after, ScoreSystem.stars);
        }
        Assert.Equal(0, ShowAds.adStarCounter);
    }

    [Fact]
    public void UnitsUnlockAtTheirCoinsWithOneNoticePerTier()
    {
        // 149 coins unlock nothing; 150 unlocks tier 2 with a notice; 299 is the same tier, so no
        // second notice appears.
        foreach ((int coins, int tier) in new[] { (149, 0), (150, 2), (299, 0) })
        {
            Go("Select Unit");
            ScoreSystem.coins = coins;
            EMMotionManager.Reset();
            Text message = Scenes.Add<Text>("Message");
            CheckIfPoints unit2 = UnitButton("02", 150, message);
            CheckIfPoints unit3 = UnitButton("03", 300, message);
            Scenes.Add<UnitsOpened>("UnitsOpened", u => u.unitsOpenedNow = message);
            EngineHost.Step();
            Assert.Equal((coins >= 150, coins >= 300), (unit2.btnU.interactable, unit3.btnU.interactable));
            Assert.Equal(tier > 0, Open("Motion13d69"));
            if (tier > 0)
                Assert.Equal("You have collected " + coins + " coins. \nAll Units " + tier + " in all Categories are now unlocked and open to play.", message.text);
            unit2.WhyIsDisabled();
            // The why-disabled warning opens only while unit 2 is still locked.
            Assert.Equal(coins < 150, Open("Motiona518e"));
        }
        Assert.Equal(2, PlayerPrefs.GetInt("UnitsOpen"));
    }

    [Fact]
    public void ARestartAfterCoinsWereSpentKeepsTheSavedTier()
    {
        // The saved tier is higher than the coins would give now; it is kept and no notice is
        // shown.
        PlayerPrefs.SetInt("UnitsOpen", 9);
        ScoreSystem.coins = 1000;
        Scenes.Add<UnitsOpened>("UnitsOpened", u => u.unitsOpenedNow = Scenes.Add<Text>("Message"));
        EngineHost.Step();
        Assert.False(Open("Motion13d69"));
        Assert.Equal(9, PlayerPrefs.GetInt("UnitsOpen"));
    }
}
