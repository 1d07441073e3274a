/*
 * Covers the main menu and its side screens: the server sale popup and its reward kinds, the
 * notification bells, push routing, in-app purchases, the daily bonus, the box office, fun facts
 * and film-of-the-day downloads, sharing links, and the offline error paths. Expected texts are
 * read from the files under stubs/www, so assertions follow those files' lines rather than fixed
 * strings. Each download screen is built with hidden loader and noServer objects, so a test can
 * see which one the component left active. Private GameInit fields are set through reflection to
 * select each sale kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The path climbs five directories from the test output folder to the repository's stubs/www,
    /// so it depends on the build output depth.
    /// </summary>
    static string[] Www(string file) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/www", file));

    static GameObject H(string name) => Scenes.Hidden(name);

    /// <summary>
    /// Makes ten labels suffixed 0 to 9; FunFacts keeps only the first five.
    /// </summary>
    static Text[] Texts(string name) => Enumerable.Range(0, 10).Select(i => Scenes.Add<Text>(name + i)).ToArray();

    /// <summary>
    /// Adds the SoundManager whose kaChing source the coin-paying code plays.
    /// </summary>
    static void Sound() => Scenes.Add<SoundManager>("SoundManager", s => s.kaChing = s.gameObject.AddComponent<AudioSource>());

    static FunFacts News() => Scenes.Add<FunFacts>("FunFacts", f =>
    {
        f.noServer = H("NoServer");
        f.loader = H("Loader");
        f.fanFactofDay = Scenes.Add<Text>("Fact");
        f.date = Scenes.Add<Text>("Date");
        f.news = Texts("News").Take(5).ToArray();
    });

    static BoxOffice Box() => Scenes.Add<BoxOffice>("BoxOffice", b =>
    {
        b.noServer = H("NoServer");
        b.loader = H("Loader");
        b.weekend = Scenes.Add<Text>("Weekend");
        b.boxOfficeTxt = Texts("Film");
        b.boxOfficeMoneyTxt = Texts("Takings");
    });

    static DownloadMoDay Mod() => Scenes.Add<DownloadMoDay>("DownloadMoDay", d =>
    {
        d.rndMov = H("RndMov");
        d.movieofDay = H("MovieOfDay");
        d.noServer = H("NoServer");
        d.movieodDataPic = H("DataPic");
        d.loader = H("Loader");
        d.movieofdayData = Scenes.Add<Text>("Data");
        d.MovieofDay = Scenes.Add<Text>("Title");
        d.movieodPic = Scenes.Add<RawImage>("Pic");
    });

    static DailyBonus Bonus() => Scenes.Add<DailyBonus>("DailyBonus", d =>
    {
        d.dailyBonus = H("Bonus");
        d.likeToRateUs = H("RateUs");
    });

    [Fact]
    public void ServerSaleShowsInTheMenuAndBuyingItAddsItsCoins()
    {
        Scenes.MainLogin();
        EngineHost.Run(0.2f);
        Go("Main Menu");
        string[] sale = Www("fqevent.txt");
        Assert.NotNull(GameObject.Find("EventPop"));
        // The sale file's second line is the offer heading and its third the event text.
        Assert.Equal(sale[1], Scenes.Label("OffSale").text);
        Assert.Equal(sale[2], Scenes.Label("EventText").text);
        Assert.Equal("Version " + Application.version, Scenes.Label("Version").text);
        int coins = ScoreSystem.coins;
        Scenes.Find<GameInit>().payForSale();
        // The sale left in place by a real menu load pays 150 coins and closes the popup; a later
        // menu load does not bring it back.
        Assert.Equal(coins + 150, ScoreSystem.coins);
        Assert.Null(GameObject.Find("EventPop"));
        Go("Main Menu");
        Assert.Null(GameObject.Find("EventPop"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BellsRingUntilTheNewsAndTheFilmOfTheDayAreSeen()
    {
        Go("Main Menu");
        // Both bells show until the film of the day has been fetched and the fun facts screen
        // visited.
        Assert.NotNull(GameObject.Find("Bell1"));
        Assert.NotNull(GameObject.Find("Bell2"));
        Mod().GetMovieofDay();
        Go("FunFacts");
        News();
        EngineHost.Step();
        Go("Main Menu");
        Assert.Null(GameObject.Find("Bell1"));
        Assert.Null(GameObject.Find("Bell2"));
    }

    /// <summary>
    /// Posts a local notification with id 2 whose user data "kind" selects the target, then taps it
    /// so the next login or menu load reacts to it.
    /// </summary>
    static void Tap(string kind)
    {
        UTNotifications.Manager.Instance.PostLocalNotification(kind, kind, 2, new Dictionary<string, string> { { "kind", kind } });
        UTNotifications.Manager.Tap(2);
    }

    [Fact]
    public void PushesShowTheGiftOrOpenChallengesOrNews()
    {
        Tap("gift");
        Scenes.MainLogin();
        EngineHost.Step();
        GameInit init = Scenes.Find<GameInit>();
        // A "gift" push shows the bonus panel; collecting gives 5 coins and closes it.
        Assert.True(init.pushBonus.activeSelf);
        init.CollectGiftCoins();
        Assert.Equal(5, ScoreSystem.coins);
        Assert.False(init.pushBonus.activeSelf);
        Tap("newchallenge");
        Go("Main Menu");
        // "newchallenge" redirects the menu to PreMultiplay and "news" redirects it to FunFacts.
        Assert.Equal("PreMultiplay", Scene);
        Tap("news");
        Go("Main Menu");
        Assert.Equal("FunFacts", Scene);
    }

    [Fact]
    public void PayForSale_EachKindGivesItsReward()
    {
        Sound();
        Go("Main Menu");
        GameInit init = Scenes.Find<GameInit>();
        FieldInfo kind = typeof(GameInit).GetField("saleofWhat", BindingFlags.NonPublic | BindingFlags.Instance);
        // otherCoins sets the amount the "othercoins" kind pays, here 100.
        typeof(GameInit).GetField("otherCoins", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(init, 100);
        foreach ((string sale, int coins) in new[] { ("50coins", 50), ("300coins", 300), ("750coins", 750), ("2000coins", 2000), ("othercoins", 100) })
        {
            int before = ScoreSystem.coins;
            // The popup is reopened each pass so every kind is checked for closing it.
            init.eventPop.SetActive(true);
            kind.SetValue(init, sale);
            init.payForSale();
            Assert.Equal(before + coins, ScoreSystem.coins);
            Assert.False(init.eventPop.activeSelf);
        }
        // The bundle sale is checked after a reload: the values are cleared and ScoreSystem.Load
        // must restore 99 stars, no ads and the booster.
        kind.SetValue(init, "unlimitedlives+booster+removeads");
        init.payForSale();
        ScoreSystem.stars = 0;
        ScoreSystem.noAds = false;
        ScoreSystem.Load();
        Assert.Equal(99, ScoreSystem.stars);
        Assert.True(ScoreSystem.noAds);
        Assert.True(ScoreSystem.booster);
    }

    [Fact]
    public void PlayedYesterdayGivesTwoCoinsAndRateUsOnlyOnThe10th()
    {
        // A last play dated yesterday should give the 2-coin bonus without the rate-us prompt.
        PlayerPrefs.SetString("LastDate", DateTime.Today.AddDays(-1).ToString());
        Scenes.Add<ResetScore>("ResetScore").RateUs();
        DailyBonus bonus = Bonus();
        Assert.True(bonus.dailyBonus.activeSelf);
        Assert.Equal(2, ScoreSystem.coins);
        Assert.False(bonus.likeToRateUs.activeSelf);
        // The bonus has just moved LastDate to today, so a second check pays nothing.
        Assert.False(Bonus().dailyBonus.activeSelf);
        Assert.Equal(2, ScoreSystem.coins);
        // A gap of two days gives no bonus, but LastDate is still rewritten to today.
        PlayerPrefs.SetString("LastDate", DateTime.Today.AddDays(-2).ToString());
        Assert.False(Bonus().dailyBonus.activeSelf);
        Assert.Equal(DateTime.Today.ToString(), PlayerPrefs.GetString("LastDate"));
        PlayerPrefs.DeleteAll();
        // With no saved date the rate-us prompt shows only when today is the 10th, and a second
        // check on the same day does not show it again.
        Assert.Equal(DateTime.Today.Day == 10, Bonus().likeToRateUs.activeSelf);
        Assert.False(Bonus().likeToRateUs.activeSelf);
    }

    [Fact]
    public void BoxOfficeShowsTheWeekendAndTenFilmsWithTakings()
    {
        BoxOffice box = Box();
        EngineHost.Run(0.2f);
        string[] lines = Www("boxoffice.txt");
        Assert.Equal(lines[0], box.weekend.text);
        Assert.Equal(lines.Skip(1).Where((l, i) => i % 2 == 0), box.boxOfficeTxt.Select(t => t.text));
        Assert.Equal(lines.Skip(2).Where((l, i) => i % 2 == 0), box.boxOfficeMoneyTxt.Select(t => t.text));
        Assert.False(box.loader.activeSelf);
    }

    [Fact]
    public void FunFactsShowsTheFactTheDateAndFiveNews()
    {
        Go("FunFacts");
        FunFacts facts = News();
        EngineHost.Run(0.2f);
        string[] news = Www("news.txt");
        Assert.Equal(Www("ff.txt")[0], facts.fanFactofDay.text);
        Assert.Equal(news[0], facts.date.text);
        // news.txt holds the date on its first line and the five headlines after it.
        Assert.Equal(news.Skip(1).Take(5), facts.news.Select(t => t.text));
        Assert.False(facts.loader.activeSelf);
    }

    [Fact]
    public void FilmOfTheDayShowsTitleDataPictureAndBuysAndShares()
    {
        DownloadMoDay mod = Mod();
        mod.GetMovieofDay();
        // Seven seconds lets the title, data and picture downloads all finish; the picture is
        // expected to be 300 pixels wide.
        EngineHost.Run(7f);
        string[] film = Www("movieoftheday.txt");
        Assert.Equal(film[0], mod.MovieofDay.text);
        Assert.Equal(Www("moddata.txt")[0], mod.movieofdayData.text);
        Assert.Equal(300, mod.movieodPic.texture.width);
        Assert.True(mod.movieodDataPic.activeSelf && Open("Motion86aa7"));
        mod.BuyMovie();
        Assert.Equal(film[1], EngineHost.OpenedUrls.Single());
        mod.Share_mod_OnFB();
        // Sharing before a Facebook login records no share; after login exactly one share is made,
        // with the title as description and a photo URL built from the file's third line.
        Assert.Empty(FB.Shares);
        FB.LogInWithReadPermissions();
        mod.Share_mod_OnFB();
        var share = FB.Shares.Single();
        Assert.Equal((film[0], "https://filmquiz.evrilix.com/" + film[2]), (share.Description, share.PhotoURL.ToString()));
    }

    [Fact]
    public void PurchasesGiveTheirRewards()
    {
        Sound();
        ChrIAP iap = Scenes.Add<ChrIAP>("ChrIAP", c => c.coinExposion = Scenes.Add<ParticleSystem>("CoinExplosion"));
        iap.RemoveAdsBought();
        iap.UnlimitedLivesBought();
        int total = 0;
        // Coin packs add up: 50, 200, 500, 1250, then 3250 after the last.
        foreach ((Action buy, int coins) in new (Action, int)[] { (iap.Coins50Bought, 50), (iap.Coins150Bought, 150), (iap.Coins300Bought, 300), (iap.Coins750Bought, 750), (iap.Coins2000Bought, 2000) })
        {
            buy();
            Assert.Equal(total += coins, ScoreSystem.coins);
        }
        ScoreSystem.coins = ScoreSystem.stars = 0;
        ScoreSystem.noAds = false;
        ScoreSystem.Load();
        // After a reload the totals persist, and the particles played five times, once per coin
        // pack and never for the ads or lives purchases.
        Assert.Equal((3250, 99, true), (ScoreSystem.coins, ScoreSystem.stars, ScoreSystem.noAds));
        Assert.Equal(5, iap.coinExposion.plays);
    }

    [Fact]
    public void SharingAndLinksOpenTheirPagesAndPostToFacebook()
    {
        ScoreSystem.score = 1200;
        TwitterPost twitter = Scenes.Add<TwitterPost>("TwitterPost");
        twitter.ShareToTwitter("");
        twitter.FollowTwitter();
        LevelManager levels = Scenes.Add<LevelManager>("LevelManager");
        levels.LikeUsFB();
        levels.SuggestQuestion();
        levels.GotoCredits();
        // The tweet text carries the current score of 1200.
        Assert.StartsWith("http://twitter.com/intent/tweet?text=I+have+1200+points+on+%23thefilmquiz", EngineHost.OpenedUrls[0]);
        Assert.Equal(new[] { "https://twitter.com/examplequizapp", "fb://page/YOUR_PAGE_ID", "http://www.gamestudio.example/suggest_page.php",
            "http://www.gamestudio.example/fqcredits/fqcreditsmain.html" }, EngineHost.OpenedUrls.Skip(1));
        Scenes.Add<FBInvite>("FBInvite").FacebookInvite2();
        Assert.Equal("https://fb.me/YOUR_APP_LINK_ID", FB.Mobile.Invites.Single().AppLinkUrl.ToString());
        TakeScreenShotFB shot = Scenes.Add<TakeScreenShotFB>("TakeScreenShotFB", s => s.takeScreeshotBtn = Scenes.Add<Button>("ShotBtn"));
        shot.takeScreeshotBtn.gameObject.AddComponent<Image>();
        shot.TakeScreenshotNShare();
        // The button image is hidden once the capture starts and enabled again after one photo
        // upload with non-empty image data is posted.
        Assert.False(shot.takeScreeshotBtn.GetComponent<Image>().enabled);
        EngineHost.Step();
        var post = FB.ApiCalls.Single();
        Assert.Equal(("me/photos", HttpMethod.POST), (post.Query, post.Method));
        Assert.NotEmpty(post.Form.binaryData["image"]);
        Assert.True(shot.takeScreeshotBtn.GetComponent<Image>().enabled);
    }

    [Fact]
    public void NoServer_DownloadsTakeTheirErrorPaths()
    {
        Online(false);
        // GameInit runs its first frame while offline, before the menu loads.
        Scenes.Add<GameInit>("GameInit");
        EngineHost.Step();
        Go("Main Menu");
        BoxOffice box = Box();
        FunFacts facts = News();
        DownloadMoDay mod = Mod();
        mod.GetMovieofDay();
        EngineHost.Run(3f);
        // Offline there is no sale popup and no bells; each download screen shows its noServer
        // object, hides its loader and throws nothing.
        Assert.Null(GameObject.Find("EventPop"));
        Assert.Null(GameObject.Find("Bell1"));
        Assert.True(box.noServer.activeSelf && facts.noServer.activeSelf && mod.noServer.activeSelf);
        Assert.False(box.loader.activeSelf || facts.loader.activeSelf || mod.loader.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
