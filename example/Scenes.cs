// The host's part of the game's first scenes: the objects each scene holds, wired to the
// project's scripts as the scenes wire them in the engine. Used by the example and the tests.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These scene names are given to EngineHost.Reset each time Start runs.
    /// </summary>
    public static readonly string[] Build =
    {
        "MainLogin", "Main Menu", "Select Category", "Select Unit", "Countdown", "Play Scene", "PlayActors",
        "Unit Results", "No Play", "FunFacts", "PreMultiplay", "Multiplay", "PrePlayOthers", "MultiOthersPlay",
        "CntdownPreMulti"
    };

    /// <summary>
    /// Keeps Start from adding the sceneLoaded handler a second time, which would build every later
    /// scene twice.
    /// </summary>
    static bool hooked;

    /// <summary>Starts a fresh engine whose scenes are built here as they load.</summary>
    public static void Start()
    {
        EngineHost.Reset(Build);
        if (!hooked)
            SceneManager.sceneLoaded += (scene, mode) => Load(scene.name);
        hooked = true;
    }

    /// <summary>Adds a component on a new object, wired before its Awake runs.</summary>
    public static T Add<T>(string name, Action<T> wire = null) where T : Component, new()
    {
        // The object starts inactive so AddComponent holds back the component's Awake while wire
        // fills its fields. SetActive(true) then runs Awake with those fields set. Objects made
        // inside wire are separate, active, top-level objects that GameObject.Find can reach by
        // name.
        GameObject g = new GameObject(name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        wire?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    /// <summary>
    /// Objects made this way stay inactive, so GameObject.Find returns null for them until game
    /// code shows them. The example tests panels and the no-connection notice this way.
    /// </summary>
    public static GameObject Hidden(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>Builds the scene that was loaded; scenes the host does not know stay empty.</summary>
    public static void Load(string scene)
    {
        // MainLogin has no case here because MainLogin() builds that scene directly.
        switch (scene)
        {
            case "Main Menu":
                // This GameInit gets the event popup, the event and sale texts and the bells,
                // which the login scene's copy lacks.
                Add<GameInit>("GameInit", g =>
                {
                    g.eventPop = Hidden("EventPop");
                    g.eventText = Add<Text>("EventText");
                    g.offSale = Add<Text>("OffSale");
                    g.versionNo = Add<Text>("Version");
                    g.pushBonus = Hidden("PushBonus");
                    g.coinExposion = Add<ParticleSystem>("CoinExplosion");
                    g.bell1 = Hidden("Bell1");
                    g.bell2 = Hidden("Bell2");
                });
                ScoreBar();
                Add<LevelManager>("LevelManager");
                break;
            case "Select Category":
                Add<CategorySelect>("CategorySelect");
                Add<LevelManager>("LevelManager");
                break;
            case "Select Unit":
                // Created inside wire, so titleSquare is already set when UnitSelect's Awake runs.
                Add<UnitSelect>("UnitSelect", u => u.titleSquare = Add<Image>("TitleSquare"));
                Add<LevelManager>("LevelManager");
                break;
            case "Countdown":
                Add<CategoryUnit>("CategoryUnit", c =>
                {
                    c.categoryText = Add<Text>("CategoryText");
                    c.unitText = Add<Text>("UnitText");
                });
                Add<DownloadPhotoBundle>("DownloadPhotoBundle", d =>
                {
                    d.loader = Hidden("Loader");
                    d.showMessageAssetbundle = Add<Text>("Message");
                    d.noInternetCon = Hidden("NoInternetCon");
                });
                Add<LevelManager>("LevelManager");
                break;
            case "Play Scene":
            // Both play scenes get the same objects.
            case "PlayActors":
                Play();
                break;
            case "Unit Results":
                Add<UnitResults>("UnitResults", r =>
                {
                    r.coinExplosion = Add<ParticleSystem>("CoinExplosion");
                    r.correctAnswers = Add<Text>("CorrectAnswers");
                    r.unitTotal = Add<Text>("UnitTotal");
                    r.pointsEarned = Add<Text>("PointsEarned");
                    r.totalPoints = Add<Text>("TotalPoints");
                    r.coinsWon = Add<Text>("CoinsWon");
                    r.coinsEarned = Add<Text>("CoinsEarned");
                    r.bonusCoins = Add<Text>("BonusCoins");
                    r.didItPanel = Hidden("DidItPanel");
                    r.didNotPanel = Hidden("DidNotPanel");
                    r.didPanelAlready = Hidden("DidPanelAlready");
                    r.didPanelAlreadyLost = Hidden("DidPanelAlreadyLost");
                });
                break;
        }
    }

    /// <summary>
    /// Must run after Start, since it builds the first scene's objects itself. LoginUI comes last,
    /// so every other object already exists when its Awake runs.
    /// </summary>
    public static LoginUI MainLogin()
    {
        Add<FirstTimePlay>("FirstTimePlay");
        GameObject manager = Add<GameSparksManager>("GameSparksManager").gameObject;
        // UserManager is added after GameSparksManager's Awake has run, and it sits on that same
        // object so it is destroyed along with it.
        manager.AddComponent<UserManager>();
        Add<SoundManager>("SoundManager", s =>
        {
            // The four audio sources are added while the object is still inactive, so they exist
            // when SoundManager's Awake runs.
            s.efxSource = s.gameObject.AddComponent<AudioSource>();
            s.musicSource = s.gameObject.AddComponent<AudioSource>();
            s.actionMusic = s.gameObject.AddComponent<AudioSource>();
            s.kaChing = s.gameObject.AddComponent<AudioSource>();
        });
        Add<GoogleLoader>("GoogleLoader");
        Add<TapjoyUnity.Internal.TapjoyUnityInit>("TapjoyUnityInit");
        Add<GameInit>("GameInit", g =>
        {
            g.versionNo = Add<Text>("Version");
            g.pushBonus = Hidden("PushBonus");
            g.coinExposion = Add<ParticleSystem>("CoinExplosion");
        });
        Add<IsFBConnect>("IsFBConnect", f =>
        {
            f.noInternet = Hidden("NoInternet");
            f.facebookBtn = Hidden("FacebookBtn");
            f.continueBtn = Hidden("ContinueBtn");
            f.welcome = Hidden("Welcome");
            f.recommend = Hidden("Recommend");
            f.loadingBar = Hidden("LoadingBarPanel");
        });
        // The LoginUI is handed back so the caller can type into displayNameInput.
        return Add<LoginUI>("LoginUI", l =>
        {
            l.userNameInput = Add<InputField>("UserName");
            l.passwordInput = Add<InputField>("Password");
            l.displayNameInput = Add<InputField>("DisplayName");
            l.loadingBar = Add<Image>("LoadingBar");
        });
    }

    public static void ScoreBar()
    {
        Add<ScoreSystem>("ScoreSystem", s =>
        {
            s.showScore = Add<Text>("Score");
            s.showCoins = Add<Text>("Coins");
        });
    }

    /// <summary>A play scene: the question, its photo, four answer buttons, the timer and the squares.</summary>
    public static CheckAnswer Play()
    {
        // Question is built before CheckAnswer because CheckAnswer's wire looks it up with
        // GameObject.Find. If it were built later, that lookup would return null.
        Add<ReadFile>("ReadFile");
        Add<RawImage>("Photo");
        Add<BtnTextController>("Question", b =>
        {
            // The question Text sits on the Question object itself, so CheckAnswer.question and
            // Scenes.Label("Question") both reach this same Text.
            b.question = b.gameObject.AddComponent<Text>();
            b.answerTxt1 = Add<Text>("AnswerTxt1");
            b.answerTxt2 = Add<Text>("AnswerTxt2");
            b.answerTxt3 = Add<Text>("AnswerTxt3");
            b.answerTxt4 = Add<Text>("AnswerTxt4");
            b.answer5 = Add<Text>("Answer5");
        });
        ScoreBar();
        Add<AnswerPoints>("AnswerPoints", a => a.APoints = Add<Text>("APoints"));
        return Add<CheckAnswer>("CheckAnswer", c =>
        {
            // The sprite names matter: the example reads a square whose sprite is named greenBox
            // as a right answer.
            c.greenBox = new Sprite("greenBox");
            c.redBox = new Sprite("redBox");
            c.circularCountDown = Add<Image>("CircularCountDown");
            c.checkMark = Hidden("CheckMark");
            c.pause = Hidden("Pause");
            c.rightAnsSnd = new AudioClip("right");
            c.wrongAnsSnd = new AudioClip("wrong");
            // There are ten squares, Square1 to Square10, and question n uses sq[n - 1].
            c.sq = new Image[10];
            for (int i = 0; i < 10; i++)
                c.sq[i] = Add<Image>("Square" + (i + 1));
            c.question = GameObject.Find("Question").GetComponent<Text>();
            c.button1 = AnswerButton(1);
            c.button2 = AnswerButton(2);
            c.button3 = AnswerButton(3);
            c.button4 = AnswerButton(4);
            c.photoPortrait = Add<RawImage>("PhotoPortrait");
            c.photoLandscape = Add<RawImage>("PhotoLandscape");
        });
    }

    /// <summary>
    /// Each answer button is an active object named AnswerBtn1 to AnswerBtn4, holding a Button and
    /// an Image. The example finds it by that name to click it.
    /// </summary>
    static GameObject AnswerButton(int n)
    {
        GameObject g = Add<Button>("AnswerBtn" + n).gameObject;
        g.AddComponent<Image>();
        return g;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        // Gives the first active object of type T, or null when none is active.
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    public static Text Label(string name)
    {
        // Throws NullReferenceException when no active object has that name, because
        // GameObject.Find then gives null.
        return GameObject.Find(name).GetComponent<Text>();
    }
}
