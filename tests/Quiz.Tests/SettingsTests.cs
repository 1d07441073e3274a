/*
 * Tests for the quiz's menu, settings and platform behaviour, run through the GameTest harness:
 * Scenes builds or loads screens and attaches components, EngineHost advances frames and time, and
 * the asserts read static game state, UI objects and the platform test doubles. Each test sets
 * statics or UI first, then calls the component methods a button would call, and only checks
 * results after a Step or Run, because several effects show up only in a later frame. Reset builds
 * the ResetScore screen shared by the restore and reset tests.
 */
using System.Linq;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    /// <summary>
    /// Builds a ResetScore component whose four panels all start hidden, so each test can assert
    /// exactly which panel a call turned on.
    /// </summary>
    static ResetScore Reset() => Scenes.Add<ResetScore>("ResetScore", r =>
    {
        r.blackBack = Scenes.Hidden("BlackBack");
        r.warnRestScore = Scenes.Hidden("WarnRestore");
        r.restoreDone = Scenes.Hidden("RestoreDone");
        r.wrongWarn = Scenes.Hidden("WrongWarn");
    });

    [Fact]
    public void MenuShowsAnInterstitialBannersAndMusic()
    {
        Scenes.MainLogin();
        Go("Main Menu");
        AudienceInter ads = Scenes.Add<AudienceInter>("Ads");
        BannerLoop banners = Scenes.Add<BannerLoop>("Banners");
        SoundManager.instance.actionMusic.Play();
        EngineHost.Step();
        // One Step after the menu loads is enough for the main music source to play and for the
        // in-game action music, started just before, to stop.
        Assert.Equal((true, false), (SoundManager.instance.musicSource.isPlaying, SoundManager.instance.actionMusic.isPlaying));
        banners.StartBanner1();
        Assert.True(Open("Motioneac91"));
        ads.ShowInterstitial();
        // Two calls but one shown ad: a second interstitial request must not show another ad.
        ads.ShowInterstitial();
        Assert.Equal(1, AudienceNetwork.InterstitialAd.Shown);
    }

    [Fact]
    public void NoAdsSoundOffAndOneSoundManager()
    {
        // Set before the menu loads, so the menu, the banners and the interstitial all see ads as
        // turned off.
        ScoreSystem.noAds = true;
        Scenes.MainLogin();
        SoundManager sounds = SoundManager.instance;
        Go("Main Menu");
        Scenes.Add<BannerLoop>("Banners");
        EngineHost.Step();
        Scenes.Add<SoundOnOff>("SoundBtn").SoundButton();
        Assert.False(sounds.musicSource.isPlaying);
        Go("Main Menu");
        // Adds a second SoundManager to check that only one survives: the copy is destroyed and
        // instance still points to the first one.
        SoundManager copy = Scenes.Add<SoundManager>("SoundManager");
        Scenes.Add<BannerLoop>("Banners");
        Scenes.Add<AudienceInter>("Ads").ShowInterstitial();
        EngineHost.Step();
        Assert.Equal(0, AudienceNetwork.InterstitialAd.Shown);
        // The sound setting from the first menu visit must survive a reload of the menu, so the
        // music stays off.
        Assert.False(sounds.musicSource.isPlaying);
        Assert.True(copy == null && SoundManager.instance == sounds && sounds != null);
    }

    [Fact]
    public void RestoreBringsBackScoreAndCoinsFromTheLeaderboards()
    {
        LoginUI login = Scenes.MainLogin();
        login.displayNameInput.text = "Ann";
        login.DeviceAuthentication_bttn();
        // 0.2 seconds of engine time lets the device sign-in finish before the score is saved.
        EngineHost.Run(0.2f);
        LevelManager level = Scenes.Add<LevelManager>("Settings", l => l.settingsCanv = Scenes.Hidden("SettingsCanvas"));
        ResetScore reset = Reset();
        ScoreSystem.score = 1200;
        ScoreSystem.coins = 40;
        level.SavefromLevelMngr();
        // Zeroing the local values means the numbers checked after GetRank can only come from the
        // leaderboards.
        ScoreSystem.score = ScoreSystem.coins = 0;
        level.Settings();
        reset.WarnRestoreScore();
        Assert.True(level.settingsCanv.activeSelf && reset.warnRestScore.activeSelf);
        reset.GetRank();
        EngineHost.Step();
        Assert.Equal((false, true), (reset.warnRestScore.activeSelf, reset.restoreDone.activeSelf));
        // The bracketed part of the score label is CheckAnswer.unitScore, zero here because no
        // unit was played.
        Assert.Equal(("1200 [<color=cyan>0</color>]", "40"), (Scenes.Label("Score").text, Scenes.Label("Coins").text));
        ScoreSystem.score = ScoreSystem.coins = 0;
        // Zeroing again and reloading shows the restored 1200 and 40 were also written to the
        // save, not just set in memory.
        ScoreSystem.Load();
        Assert.Equal((1200, 40), (ScoreSystem.score, ScoreSystem.coins));
    }

    [Fact]
    public void ResetZeroesProgressAndTheEndQuits()
    {
        ResetScore reset = Reset();
        // Without a signed-in player, GetRank shows the wrongWarn panel.
        reset.GetRank();
        Assert.True(reset.wrongWarn.activeSelf);
        ScoreSystem.score = ScoreSystem.coins = ScoreSystem.unitsDone = 9;
        PlayerPrefs.SetString("likeToRateUsDone", "YES");
        reset.SetScoreToZero();
        // Setting everything back to 9 before Load proves the zeroes were saved, and the asserts
        // below also check that the rate-us flag was deleted.
        ScoreSystem.score = ScoreSystem.coins = ScoreSystem.unitsDone = 9;
        ScoreSystem.Load();
        Assert.Equal((0, 0, 0), (ScoreSystem.score, ScoreSystem.coins, ScoreSystem.unitsDone));
        Assert.False(PlayerPrefs.HasKey("likeToRateUsDone"));
        reset.ShowTheEnd();
        Assert.True(reset.blackBack.activeSelf && Open("Motionbcc46"));
        reset.QuitGame();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void MenuButtonsPanelsAndLoaders()
    {
        // Every panel starts hidden or loose so the single combined assert below can tell which
        // call turned each one on or off.
        LevelManager level = Scenes.Add<LevelManager>("LevelManager", l => l.instuctionsCanv = Scenes.Hidden("Instructions"));
        Instructions pages = Scenes.Add<Instructions>("Pages", i =>
        {
            i.page1 = Scenes.Add<Text>("Page1").gameObject;
            i.page2 = Scenes.Hidden("Page2");
        });
        GameObject sureQuit = Scenes.Add<HomeBtnActions>("Home", h => h.sureQuit = Scenes.Hidden("SureQuit")).sureQuit;
        WonCoinsPanel won = Scenes.Add<WonCoinsPanel>("Won", w =>
        {
            w.wonCoinsTxt = Scenes.Add<Text>("WonText");
            w.wonCoinsPanel = w.wonCoinsTxt.gameObject;
        });
        CircleRotation circle = Scenes.Add<CircleRotation>("Circle", c => c.rotationSpeed = -5f);
        LoadSceneAsync loader = Scenes.Add<LoadSceneAsync>("Loader", l => l.levelName = "FunFacts");
        // Worked example: 4 coins from challenges and a total of 14 must appear in exactly this
        // sentence on the first frame.
        LoginUI.wonCoinsfromChallenges = 4;
        ScoreSystem.coins = 14;
        EngineHost.Step();
        // The loader object turns itself off on its first frame.
        Assert.False(loader.gameObject.activeSelf);
        // One Step turns the circle once by rotationSpeed, so z becomes -5.
        Assert.Equal(-5f, circle.transform.eulerAngles.z);
        Assert.Equal("Since the last time you logged in, you earned 4 coins from challenges. Congrats!\nYou now have a total of 14 coins", won.wonCoinsTxt.text);
        Assert.True(Open("Motion586af"));
        won.OkPress();
        level.Instructions();
        pages.Page2();
        Scenes.Find<HomeBtnActions>().GameInterupted();
        level.QuitApp();
        Assert.Equal((false, true, true, false, true), (pages.page1.activeSelf, pages.page2.activeSelf, sureQuit.activeSelf, won.wonCoinsPanel.activeSelf, EngineHost.QuitRequested));
        // OkPress hides the won panel and sets wonCoinsfromChallenges back to 0, so the message is
        // not shown again.
        Assert.True(level.instuctionsCanv.activeSelf && LoginUI.wonCoinsfromChallenges == 0);
        loader.loadLevelAsync();
        EngineHost.Step();
        // loadLevelAsync changes the scene only after a further Step.
        Assert.Equal("FunFacts", Scene);
        Scenes.Add<LevelManager>("LevelManager").LoadLevel("Select Category");
        EngineHost.Step();
        Assert.Equal("Select Category", Scene);
    }

    [Fact]
    public void PlatformsStartAndANotificationIsPosted()
    {
        Scenes.MainLogin();
        // Signing in on the login screen makes Google Play Games the active Social platform, so
        // achievement progress goes to its Android client.
        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
        Social.ReportProgress("first", 100, ok => { });
        Assert.Equal("first", GooglePlayGames.Android.AndroidClient.UnlockedAchievements.Single());
        GameObject gameSparks = GameObject.Find("GameSparksManager");
        Go("Main Menu");
        Scenes.Find<LevelManager>().CreateLocalNotification();
        // CreateLocalNotification posts one notification with this title and the film_quiz
        // profile.
        Assert.Equal(("Test Title", "film_quiz"), UTNotifications.Manager.Posted.Select(n => (n.Title, n.Profile)).Single());
        Go("MainLogin");
        Scenes.MainLogin();
        EngineHost.Step();
        // After going back to the login screen, GameSparksManager is still the same object and
        // there is no second copy.
        Assert.Same(gameSparks, EngineHost.objects.Single(g => g.name == "GameSparksManager"));
        // Loads and unloads are recorded in order: both scene changes appear in each list.
        Assert.Equal(new[] { "Main Menu", "MainLogin" }, UnityDependency.LoadedScenes);
        Assert.Equal(new[] { "MainLogin", "Main Menu" }, UnityDependency.UnloadedScenes);
        // UnityDependency.ToJson must give the same JSON as JsonUtility for the saved player data.
        Assert.Equal(JsonUtility.ToJson(new PlayerData { score = 5 }), UnityDependency.ToJson(new PlayerData { score = 5 }));
    }
}
