/*
 * Tests for starting the game, signing in by e-mail, device or Facebook, and the leaderboards.
 * Launch gives each test a fresh start on the login screen. Most tests sign in, then Step or Run
 * so the scene change and other effects happen, and then restart with Launch to check what was
 * kept in PlayerPrefs, the save file or the test servers. EntryPrefab and Part build the
 * leaderboard row prefabs out of plain objects, because the Leaderboard needs ready-made prefabs
 * to clone.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SignInTests : GameTest
{
    /// <summary>
    /// Starts again from the login screen and runs 0.2 seconds of engine time, so the startup work
    /// in that time is done before the test acts.
    /// </summary>
    static LoginUI Launch()
    {
        Scenes.Start();
        LoginUI login = Scenes.MainLogin();
        EngineHost.Run(0.2f);
        return login;
    }

    [Fact]
    public void FirstRunGivesThreeStarsAndProgressIsKept()
    {
        Scenes.Add<FirstTimePlay>("FirstTimePlay");
        ScoreSystem.stars = 0;
        // After a fresh start with stars at zero, adding FirstTimePlay gives three stars.
        Scenes.Start();
        Scenes.Add<FirstTimePlay>("FirstTimePlay");
        Assert.Equal(3, ScoreSystem.stars);
        ScoreSystem.score = 120;
        ScoreSystem.coins = 7;
        ScoreSystem.stars = 1;
        ScoreSystem.unitsDone = 2;
        ScoreSystem.timeNow = "now";
        ScoreSystem.noAds = true;
        ScoreSystem.Save();
        // After a restart the saved single star is loaded instead of three new ones.
        Scenes.Start();
        Scenes.Add<FirstTimePlay>("FirstTimePlay");
        Assert.Equal(1, ScoreSystem.stars);

        // Clearing the values in memory means the menu labels and the values checked below can
        // only come from the save loaded when the menu opens.
        ScoreSystem.score = ScoreSystem.coins = ScoreSystem.unitsDone = 0;
        ScoreSystem.timeNow = null;
        ScoreSystem.noAds = false;
        CheckAnswer.unitScore = 30;
        Go("Main Menu");
        // Worked example: saved score 120 and unitScore 30 give "120 [<color=cyan>30</color>]".
        Assert.Equal("120 [<color=cyan>30</color>]", Scenes.Label("Score").text);
        Assert.Equal("7", Scenes.Label("Coins").text);
        Assert.Equal((2, "now", true), (ScoreSystem.unitsDone, ScoreSystem.timeNow, ScoreSystem.noAds));

        // Writes a save file with unexpected content. Loading it must leave the score at 120.
        using (BinaryWriter w = new BinaryWriter(File.Create(Application.persistentDataPath + "/playerInfo.dat")))
        {
            w.Write("PlayerData0");
            w.Write(999);
        }
        ScoreSystem.Load();
        Assert.Equal(120, ScoreSystem.score);
    }

    [Fact]
    public void LoginScreenShowsNoInternetButtonsOrWelcome()
    {
        // Starting inside Stalled leaves the login screen showing noInternet.
        Stalled(() =>
        {
            Scenes.Start();
            Scenes.MainLogin();
        });
        Assert.True(Scenes.Find<IsFBConnect>().noInternet.activeSelf);

        Online(true);
        Launch();
        IsFBConnect screen = Scenes.Find<IsFBConnect>();
        Assert.True(screen.facebookBtn.activeSelf && screen.continueBtn.activeSelf && screen.recommend.activeSelf);
        Assert.False(screen.welcome.activeSelf || screen.noInternet.activeSelf);

        // With facebookFirstTime set and myfbLogout true, startup shows the welcome screen and
        // loading bar instead of the Facebook button.
        PlayerPrefs.SetString("facebookFirstTime", "YES");
        PlayerPrefs.Save();
        GameSlyce.FBManager.myfbLogout = true;
        LoginUI login = Launch();
        screen = Scenes.Find<IsFBConnect>();
        Assert.True(screen.welcome.activeSelf && screen.loadingBar.activeSelf);
        Assert.False(screen.facebookBtn.activeSelf);
        float fill = login.loadingBar.fillAmount;
        EngineHost.Run(6f);
        // Six seconds of engine time must fill the bar by more than 0.09.
        Assert.True(login.loadingBar.fillAmount > fill + 0.09f);

        Go("Main Menu");
        // showFBloginBtn goes back to MainLogin, where the Facebook button is shown again.
        Scenes.Find<LevelManager>().showFBloginBtn();
        EngineHost.Step();
        Assert.Equal("MainLogin", Scene);
        Scenes.MainLogin();
        EngineHost.Step();
        Assert.True(Scenes.Find<IsFBConnect>().facebookBtn.activeSelf);
    }

    [Fact]
    public void EmailSignInRegistersThenSignsInWithRememberedCredentials()
    {
        LoginUI login = Launch();
        login.LoginWithEmailBtn();
        Assert.True(Open("Motionbf484"));
        login.userNameInput.text = "ann@mail";
        login.passwordInput.text = "pw";
        login.displayNameInput.text = "Ann";
        login.UserAuthentication_Bttn();
        EngineHost.Step();
        Assert.Equal("Main Menu", Scene);
        // CertificateName shows the display name from sign-in after one frame.
        Text name = Scenes.Add<CertificateName>("Certificate", c => c.certifName = Scenes.Add<Text>("CertifName")).certifName;
        EngineHost.Step();
        Assert.Equal("Ann", name.text);

        string id = LoginUI.userId;
        // Clearing the signed-in statics makes the next launch sign in again instead of reusing
        // them.
        LoginUI.userId = LoginUI.userNameField = null;
        login = Launch();
        login.LoginWithEmailBtn();
        // The e-mail button fills the fields with the saved credentials and then signs in as the
        // same user id.
        Assert.Equal(("ann@mail", "pw"), (login.userNameInput.text, login.passwordInput.text));
        EngineHost.Step();
        Assert.Equal(("Main Menu", "Ann", id), (Scene, LoginUI.userNameField, LoginUI.userId));
    }

    [Fact]
    public void DeviceSignInAsksForANameThenSignsIn()
    {
        LoginUI login = Launch();
        // An empty display name keeps the player on MainLogin and opens the name panel; the second
        // call, with a name, signs in.
        login.DevAuthCheckifName();
        EngineHost.Step();
        Assert.True(Open("Motionbf484"));
        Assert.Equal("MainLogin", Scene);
        login.displayNameInput.text = "Tess";
        login.DevAuthCheckifName();
        EngineHost.Step();
        Assert.Equal(("Main Menu", "Tess"), (Scene, LoginUI.userNameField));
        Scenes.Start();
        // The display name is kept in PlayerPrefs after a restart.
        Assert.Equal("Tess", PlayerPrefs.GetString("DisplayName"));
    }

    [Fact]
    public void FacebookConnectGivesTenCoinsOnceAndOpensTheMainMenu()
    {
        Launch().FacebookConnect_bttn();
        // Facebook connect gives 10 coins right away, before the scene changes.
        Assert.Equal(10, ScoreSystem.coins);
        Assert.True(LoginUI.isGSandFBconnect);
        EngineHost.Step();
        Assert.Equal("Main Menu", Scene);
        ParticleSystem coins = Scenes.Add<DropCoin>("DropCoin", d => d.coinExplosion = Scenes.Add<ParticleSystem>("Coins")).coinExplosion;
        EngineHost.Step();
        // DropCoin plays its coin particles once and the ka-ching sound on its first frame.
        Assert.Equal(1, coins.plays);
        Assert.True(SoundManager.instance.kaChing.isPlaying);

        Launch();
        EngineHost.Step();
        // A new launch goes straight to the menu with coins still 10, so the reward is given only
        // once.
        Assert.Equal(("Main Menu", 10), (Scene, ScoreSystem.coins));
        // After a Facebook logout, the launch stays on the login screen.
        GameSlyce.FBManager.myfbLogout = true;
        Launch();
        EngineHost.Step();
        Assert.Equal("MainLogin", Scene);
    }

    /// <summary>
    /// Builds an entry prefab with component T, three Text children and a RawImage. wire assigns
    /// them to T's fields, so each caller chooses which Text holds rank, name and value.
    /// </summary>
    static GameObject EntryPrefab<T>(System.Action<T, Text[], RawImage> wire) where T : Component, new()
    {
        GameObject prefab = EngineHost.Prefab("Entry");
        wire(prefab.AddComponent<T>(), new[] { Part<Text>(prefab), Part<Text>(prefab), Part<Text>(prefab) }, Part<RawImage>(prefab));
        return prefab;
    }

    /// <summary>
    /// Makes a child object named after the type and returns the component added to it.
    /// </summary>
    static T Part<T>(GameObject parent) where T : Component, new()
    {
        GameObject part = new GameObject(typeof(T).Name);
        part.transform.SetParent(parent.transform);
        return part.AddComponent<T>();
    }

    [Fact]
    public void SavePostsOnceSignedInAndLeaderboardsListThePlayers()
    {
        // Sets up a second player, Bob, on the servers: registered, connected to Facebook, with
        // score 500 and 3 coins.
        new RegistrationRequest().SetUserName("bob").SetPassword("pw").SetDisplayName("Bob").Send(null);
        FB.LogInWithReadPermissions();
        new FacebookConnectRequest().SetAccessToken(AccessToken.CurrentAccessToken.TokenString).Send(null);
        new LogEventRequest_postScore().Set_score(500).Send(null);
        new LogEventRequest_postCoins().Set_coins(3).Send(null);

        LoginUI login = Launch();
        ScoreSystem.score = 300;
        ScoreSystem.coins = 40;
        // This save comes before sign-in. The second Save, after sign-in, is the one that posts
        // Ann's 300 and 40.
        ScoreSystem.Save();
        login.displayNameInput.text = "Ann";
        login.DevAuthCheckifName();
        EngineHost.Step();
        ScoreSystem.Save();

        Leaderboard board = Scenes.Add<Leaderboard>("Leaderboard", l =>
        {
            l.LBEntryPrefab = EntryPrefab<LeaderboardEntry>((e, t, pic) => (e.rank, e.username, e.score, e.FBprofilePic) = (t[0], t[1], t[2], pic));
            l.LBCoinEntryPrefab = EntryPrefab<CoinsLBentry>((e, t, pic) => (e.rank, e.username, e.coins, e.FBprofilePic) = (t[0], t[1], t[2], pic));
            l.content = Scenes.Add<LayoutGroup>("Content");
            l.contentCoins = Scenes.Add<LayoutGroup>("ContentCoins");
            l.panelPointsLB = Scenes.Hidden("PanelPoints");
            l.panelCoinsLB = Scenes.Hidden("PanelCoins");
        });
        // The points board opens by default and fills its rows within 0.3 seconds.
        EngineHost.Run(0.3f);
        Assert.True(board.panelPointsLB.activeSelf);
        LeaderboardEntry[] rows = board.LbEntries.Select(g => g.GetComponent<LeaderboardEntry>()).ToArray();
        // Rows are ranked by score: Bob's 500 comes before Ann's 300.
        Assert.Equal(new[] { "1 Bob 500", "2 Ann 300" }, rows.Select(r => string.Join(" ", r.rank.text, r.username.text, r.score.text)));
        // Bob's row is the Facebook-connected one, and it gets an 80-pixel-wide profile picture.
        // On the coins board he is second, so the picture is checked at index 1.
        Assert.Equal(80, rows[0].FBprofilePic.texture.width);
        Assert.Same(board.content.transform, rows[0].transform.parent);

        board.GetCoinsLB();
        EngineHost.Run(0.3f);
        Assert.True(board.panelCoinsLB.activeSelf && !board.panelPointsLB.activeSelf);
        CoinsLBentry[] coins = board.LbEntries.Select(g => g.GetComponent<CoinsLBentry>()).ToArray();
        // The coins board ranks the other way round: Ann's 40 before Bob's 3.
        Assert.Equal(new[] { "1 Ann 40", "2 Bob 3" }, coins.Select(r => string.Join(" ", r.rank.text, r.username.text, r.coins.text)));
        Assert.Equal(80, coins[1].FBprofilePic.texture.width);

        // With GameSparks unavailable, asking for a board destroys the Leaderboard and returns to
        // the main menu.
        GameSparks.Core.GS.Available = false;
        board.GetCoinsLB();
        EngineHost.Step();
        Assert.True(board == null && Scene == "Main Menu");
    }

    [Fact]
    public void EmailSignInRefusesAWrongPasswordAndRemembersOnlyCredentialsThatSignIn()
    {
        new RegistrationRequest().SetUserName("ann@mail").SetPassword("pw").SetDisplayName("Ann").Send(null);
        LoginUI login = Launch();
        login.userNameInput.text = "ann@mail";
        login.passwordInput.text = "guess";
        login.displayNameInput.text = "Eve";
        login.UserAuthentication_Bttn();
        EngineHost.Step();
        // A wrong password leaves userId and userNameField unset and keeps the player on the login
        // screen.
        Assert.True(LoginUI.userId == null && LoginUI.userNameField == null);
        Assert.Equal("MainLogin", Scene);
        login.passwordInput.text = "pw";
        login.UserAuthentication_Bttn();
        // Only the password that signs in is saved.
        Assert.Equal("pw", PlayerPrefs.GetString("UserPassword"));
    }
}
