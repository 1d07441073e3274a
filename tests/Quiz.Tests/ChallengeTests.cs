/*
 * Drives the multiplayer challenge flow through the engine host: friend challenges, open
 * challenges, rematches and the popups shown without a connection. Helpers build the scene objects
 * a test needs, such as a ChallengeManager wired with its title, grid, invite prefab and coin
 * particles, or a FriendsManager with its entry prefab. EngineHost.Step or Run then advances
 * frames so the components' own logic executes. Tests switch the active player by signing in or
 * sending an account request and then reloading a scene with Go. Static match state in
 * FilmQuizMatch, FilmQuizOpenMatch and ScoreSystem survives those scene loads, so one player's
 * points and challenge ids are read back on the other side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : GameTest
{
    /// <summary>
    /// Signs in through the login screen's dev-auth path, then runs 0.2 s of engine time so the
    /// sign-in callbacks finish before the caller continues; the match test expects the name signed
    /// in here to appear as the challenge sender.
    /// </summary>
    static void SignIn(string name)
    {
        LoginUI login = Scenes.MainLogin();
        login.displayNameInput.text = name;
        login.DevAuthCheckifName();
        EngineHost.Run(0.2f);
    }

    /// <summary>
    /// Registers an account with a fixed password and returns its user id. The id is written inside
    /// the response callback, so it is non-null on return only if Send runs that callback before
    /// returning.
    /// </summary>
    static string Register(string name)
    {
        string id = null;
        new RegistrationRequest().SetUserName(name).SetPassword("pw").SetDisplayName(name).Send(r => id = r.UserId);
        return id;
    }

    /// <summary>
    /// Builds a ChallengeManager with every reference it reads. The optional wire callback runs
    /// inside the same setup, so extra fields a test needs, such as the publish controls, are set
    /// alongside the defaults.
    /// </summary>
    static ChallengeManager Manager(Action<ChallengeManager> wire = null)
    {
        GameObject invite = EngineHost.Prefab("Invite");
        // PrePlayOthers lists open challenges and needs OpenGameInvite entries; every other scene
        // lists friend invites and needs GameInvite.
        if (Scene == "PrePlayOthers")
            invite.AddComponent<OpenGameInvite>();
        else
            invite.AddComponent<GameInvite>();
        return Scenes.Add<ChallengeManager>("ChallengeManager", c =>
        {
            c.invitesTitle = Scenes.Add<Text>("Title");
            c.inviteGrid = Scenes.Add<LayoutGroup>("Grid");
            c.invitePrefab = invite;
            c.coinExplosion = Scenes.Add<ParticleSystem>("Coins");
            wire?.Invoke(c);
        });
    }

    /// <summary>
    /// The noFriends object starts hidden, so a test can tell an empty friend list by checking
    /// whether it became active.
    /// </summary>
    static FriendsManager Friends()
    {
        GameObject entry = EngineHost.Prefab("Entry");
        entry.AddComponent<FriendEntry>();
        return Scenes.Add<FriendsManager>("Friends", f =>
        {
            f.friendEntryPrefab = entry;
            f.friendGrid = Scenes.Add<LayoutGroup>("FriendGrid");
            f.noFriends = Scenes.Hidden("NoFriends");
        });
    }

    /// <summary>
    /// Returns component T from each child of the grid, in child order. A child without T yields
    /// null rather than being skipped.
    /// </summary>
    static IEnumerable<T> Entries<T>(Behaviour grid) => grid.transform.children.Select(c => c.GetComponent<T>());

    /// <summary>
    /// Accepts an invite and checks it reaches the pre-match countdown. A level load is then
    /// triggered from the countdown, and one second is run so the move into the scene named by next
    /// completes. Open-challenge invites are passed here as well as friend invites.
    /// </summary>
    static void Countdown(GameInvite invite, string next)
    {
        invite.PlayChallenge();
        EngineHost.Step();
        Assert.Equal("CntdownPreMulti", Scene);
        Scenes.Add<LevelManager>("LevelManager").LoadLevelFromCntdown();
        EngineHost.Run(1f);
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void FriendChallengeReachesTheFriendsInvites()
    {
        // The first account connects Facebook here, so its Facebook user id is the one the invite
        // later carries.
        LoginUI login = Scenes.MainLogin();
        login.displayNameInput.text = "Ann";
        login.DevAuthCheckifName();
        login.FacebookConnect_bttn();
        // The second account must exist before the friend list is built, or the Single check below
        // would find no entry.
        Register("Bob");
        Go("MainLogin");
        Scenes.MainLogin();
        EngineHost.Run(0.2f);
        // The level manager shows its popups on a parent canvas, so one is supplied; with a
        // connection it moves to Multiplay after one step.
        Scenes.Add<LevelManager>("Challenge", l => l.parent = Scenes.Add<Canvas>("Canvas")).CheckInternetConnection();
        EngineHost.Step();
        Assert.Equal("Multiplay", Scene);
        FriendsManager friends = Friends();
        ChallengeManager manager = Manager();
        EngineHost.Step();
        FriendEntry bob = Entries<FriendEntry>(friends.friendGrid).Single();
        Assert.Equal("Bob", bob.userName);
        // Points set before ChallengeFriend travel with the challenge; the receiving invite shows
        // them as "700".
        FilmQuizMatch.player1Points = 700;
        bob.ChallengeFriend();
        // Switches to the second account and reloads PreMultiplay so a fresh manager fetches that
        // account's invites; the previous manager belongs to the unloaded scene.
        new AuthenticationRequest().SetUserName("Bob").SetPassword("pw").Send(null);
        Go("PreMultiplay");
        manager = Manager();
        EngineHost.Step();
        GameInvite invite = Entries<GameInvite>(manager.inviteGrid).Single();
        Assert.Equal("You have been Invited to the following Challenges", manager.invitesTitle.text);
        Assert.Equal(Facebook.Unity.FB.UserId, invite.facebookId);
        Assert.Equal("700", invite.stringplayer1points);

        Countdown(invite, "Multiplay");
        // Accepting makes the local player number 2 and copies the challenger's points and the
        // challenge instance id into FilmQuizMatch.
        Assert.Equal((2, 700, invite.challengeId), (FilmQuizMatch.player, FilmQuizMatch.player1Points, FilmQuizMatch.challengeInstanceId));
        Scenes.Add<CardController>("Card");
        FriendCard card = Scenes.Add<FriendCard>("FriendCard", f =>
        {
            f.nameLabel = Scenes.Add<Text>("Name");
            f.profilePicture = Scenes.Add<RawImage>("Picture");
            f.mask = Scenes.Add<Image>("Mask");
        });
        // The 0.2 s lets the opponent's picture load; the card is expected to show the first
        // account's name and an 80-pixel-wide texture.
        EngineHost.Run(0.2f);
        Assert.True(Open("Motioncab39") && Open("Motion9ceb7"));
        Assert.Equal("Ann", card.nameLabel.text);
        Assert.Equal(80, card.profilePicture.texture.width);
    }

    [Fact]
    public void WithoutInternetOrFacebookAPopupOpensOnTheCanvas()
    {
        Canvas canvas = Scenes.Add<Canvas>("Canvas");
        LevelManager level = Scenes.Add<LevelManager>("LevelManager", l => l.parent = canvas);
        CheckInternet check = Scenes.Add<CheckInternet>("CheckInternet", c => c.parent = canvas);
        // The first pair of checks produces the two NoFacebookConnect popups. The pair run under
        // Stalled produces the two NoInternet popups, matching the expected child order.
        level.CheckInternetConnection();
        check.CheckInternetConnection();
        EngineHost.Step();
        Stalled(() =>
        {
            level.CheckInternetConnection();
            check.CheckInternetConnection();
        });
        Assert.Equal(new[] { "NoFacebookConnect", "NoFacebookConnect", "NoInternet", "NoInternet" },
            canvas.transform.children.Select(c => c.name.Replace("(Clone)", "")));
        // With the connection back and both services flagged connected, CheckInternet loads
        // PreMultiplay instead of adding a popup.
        Online(true);
        LoginUI.isGSandFBconnect = true;
        check.CheckInternetConnection();
        EngineHost.Step();
        Assert.Equal("PreMultiplay", Scene);
    }

    [Fact]
    public void MatchShowsTheCategoryAndPlayersAndRematches()
    {
        string ann = Register("Ann");
        SignIn("Bob");
        // Category code "02" is expected to show as "Film Quotes".
        FilmQuizMatch.catCode = "02";
        Go("Multiplay");
        Text category = Scenes.Add<CategoryShow>("Category", c => c.categoryString = Scenes.Add<Text>("CategoryText")).categoryString;
        Text versus = Scenes.Add<GameComplete>("Complete", g =>
        {
            // GameComplete is expected to join the two player names with " VS ".
            g.playerNames = new List<string> { "Ann", "Bob" };
            g.challengeLabel = Scenes.Add<Text>("Versus");
        }).challengeLabel;
        ChallengeManager manager = Manager();
        EngineHost.Run(0.2f);
        Assert.True(Open("Motionb5f2b"));
        Assert.Equal("Film Quotes", category.text);
        Assert.Equal("Ann VS Bob", versus.text);
        FilmQuizMatch.player1Points = 900;
        // ReMatch sends exactly one challenge, from the signed-in account to the given id, with
        // player1Points stored as player1Score.
        manager.ReMatch(new List<string> { ann });
        var challenge = GameSparks.Backend.Challenges.Single();
        Assert.Equal(("Bob", ann, 900L), (challenge.From.Name, challenge.To.Single(), challenge.ScriptData.GetNumber("player1Score")));
        manager.ReMatchFriend();
        EngineHost.Step();
        // After ReMatchFriend the manager compares equal to null because Unity's overloaded ==
        // treats objects destroyed by the scene load as null. The local player is reset to 1 and
        // one coin is awarded.
        Assert.Equal(("Multiplay", 1, 1, true), (Scene, FilmQuizMatch.player, ScoreSystem.coins, manager == null));
        Assert.True(SoundManager.instance.kaChing.isPlaying);
    }

    [Fact]
    public void OpenChallengesArePublishedAndFoundByOthers()
    {
        SignIn("Ann");
        // Starting an open game is expected to load MultiOthersPlay.
        Scenes.Find<LevelManager>().Player1forPlayOthers();
        EngineHost.Step();
        Assert.Equal("MultiOthersPlay", Scene);
        FilmQuizOpenMatch.player1Points = 650;
        ChallengeManager publish = Manager(c =>
        {
            c.noofTimes = Scenes.Add<Text>("Times");
            c.publishedOk = Scenes.Add<Text>("Published");
            c.publishBtn = Scenes.Add<Button>("Publish");
            c.plusBtn = Scenes.Add<Button>("Plus");
            c.homeBtn = Scenes.Hidden("Home");
        });
        EngineHost.Step();
        // Publish stays disabled until at least one repeat is added.
        Assert.False(publish.publishBtn.interactable);
        // Four presses but a count of 3 and three coin bursts: the count stops at three and the
        // extra press is ignored.
        for (int i = 0; i < 4; i++)
            publish.AddTimes();
        EngineHost.Step();
        Assert.Equal(("3", true, 3), (publish.noofTimes.text, publish.publishBtn.interactable, publish.coinExplosion.plays));
        publish.CreateOpenChallenge();
        EngineHost.Step();
        Assert.Equal("Challenge Published!", publish.publishedOk.text);
        // After publishing, both buttons lock, the home button reappears and the coin total equals
        // the published count of 3.
        Assert.Equal((false, false, true, 3), (publish.publishBtn.interactable, publish.plusBtn.interactable, publish.homeBtn.activeSelf, ScoreSystem.coins));
        Register("Bob");
        Go("PrePlayOthers");
        ChallengeManager find = Manager();
        EngineHost.Step();
        Assert.Equal("Available Open Challenges", find.invitesTitle.text);
        Assert.All(Entries<OpenGameInvite>(find.inviteGrid), i => Assert.Equal(("Ann", "650"), (i.inviteName, i.stringplayer1points)));
        // One entry per published repeat: three open invites, each showing the publisher and the
        // published points.
        Assert.Equal(3, find.gameInvites.Count);
        OpenGameInvite open = Entries<OpenGameInvite>(find.inviteGrid).First();
        Countdown(open, "MultiOthersPlay");
        // Joining an open challenge makes the local player number 2 and copies the publisher's
        // points and the challenge id into FilmQuizOpenMatch.
        Assert.Equal((2, 650, open.challengeId), (FilmQuizOpenMatch.player, FilmQuizOpenMatch.player1Points, FilmQuizOpenMatch.challengeInstanceId));
    }

    [Fact]
    public void AlonePlayerSeesNoticesAndRematchesOpenPlay()
    {
        SignIn("Ann");
        Go("PreMultiplay");
        FriendsManager friends = Friends();
        ChallengeManager manager = Manager();
        EngineHost.Step();
        // A player with no friends and no invites sees both empty-state notices.
        Assert.True(friends.noFriends.activeSelf);
        Assert.Equal("No pending Challenges. Why don't you start one?", manager.invitesTitle.text);
        Go("PrePlayOthers");
        manager = Manager();
        EngineHost.Step();
        Assert.Equal("No Open Challenges. Why don't you start one?", manager.invitesTitle.text);
        FilmQuizOpenMatch.stringfirstQNo = "12";
        // ReMatchOpen clears the stored first question number to an empty string, starts as player
        // 1 and awards one coin.
        manager.ReMatchOpen();
        EngineHost.Step();
        Assert.Equal(("MultiOthersPlay", 1, 1, ""), (Scene, FilmQuizOpenMatch.player, ScoreSystem.coins, FilmQuizOpenMatch.stringfirstQNo));
    }
}
