// The tests' host: each test starts a fresh engine and fresh stand-ins in its own
// persistentDataPath, with the scripts' static state cleared and the content server replacement
// behind http_proxy. Tests run one at a time, since that state is shared.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly string server = StartServer();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "quiz-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Scenes.Start();
        EngineHost.DataPath = dataPath;
        foreach (Type t in typeof(ScoreSystem).Assembly.GetTypes().Where(t => t.Namespace == null && !t.ContainsGenericParameters))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsInitOnly && !f.IsLiteral && (f.FieldType.IsValueType || f.FieldType == typeof(string)))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        SoundOnOff.soundOnOff = true;
        GameSparks.Backend.Reset();
        Facebook.Unity.FB.Reset();
        GameSlyce.FBManager.myfbLogout = false;
        EMMotionManager.Reset();
        AudienceNetwork.InterstitialAd.Reset();
        GooglePlayGames.Android.AndroidClient.Reset();
        UTNotifications.Manager.Reset();
        TapjoyUnity.Internal.UnityDependency.Reset();
        Online(true);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath))
            Directory.Delete(dataPath, true);
    }

    /// <summary>Points http_proxy at the content server, or at a closed port.</summary>
    protected static void Online(bool online) => Proxy(online ? server : "http://127.0.0.1:1");

    static void Proxy(string proxy)
    {
        Environment.SetEnvironmentVariable("http_proxy", proxy);
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(proxy);
    }

    /// <summary>
    /// Runs the host's call while http_proxy points at a port that takes connections and never
    /// answers: the call must return at once. Then the port closes and a frame runs.
    /// </summary>
    protected static void Stalled(Action call)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Proxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Stopwatch clock = Stopwatch.StartNew();
        call();
        Assert.True(clock.Elapsed.TotalSeconds < 5);
        listener.Stop();
        EngineHost.Step();
    }

    static string StartServer()
    {
        string script = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/content_server.py");
        Process p = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" 0") { RedirectStandardOutput = true });
        AppDomain.CurrentDomain.ProcessExit += (s, e) => p.Kill();
        return "http://127.0.0.1:" + p.StandardOutput.ReadLine().Split(' ')[1];
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Loads a scene as the game does and builds it, then runs its first frames.</summary>
    protected static void Go(string scene, float seconds = 0.2f)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Run(seconds);
    }

    protected static bool Open(string motion) => EMMotionManager.IsOpen(motion);
}
