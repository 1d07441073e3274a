// Stand-in for the Unity engine (UnityEngine): application, player preferences, resources,
// logging, maths, time, colours, audio, particles, yield instructions and immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = EngineHost.DataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Quiz");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version =>
            typeof(Application).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;

        /// <summary>
        /// Always false here, where Unity gives true inside the Editor.
        /// </summary>
        public static bool isEditor => false;

        public static void OpenURL(string url)
        {
            // Only prints and records the URL; Unity passes it to the system to open.
            Console.WriteLine("Open URL: " + url);
            EngineHost.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            // Only prints and sets a flag for the host; Unity shuts the player down.
            Console.WriteLine("Application quit");
            EngineHost.QuitRequested = true;
        }
    }

    /// <summary>Strings and ints kept in memory, written to a file by Save and read back on first use.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
        }

        static Store store;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Unload()
        {
            store = null;
        }

        public static bool HasKey(string key)
        {
            return Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Data.strings.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Data.ints.Remove(key);
            Data.strings[key] = value;
        }

        public static int GetInt(string key)
        {
            return Data.ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Data.strings.Remove(key);
            Data.ints[key] = value;
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Unity's one-argument Load returns any asset at the path; here only a text file.
            return Load(path, typeof(TextAsset));
        }

        /// <summary>Text files come from Resources/ beside the program; a prefab is a blank placeholder.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(GameObject))
                return EngineHost.Prefab(path);
            // Any type other than GameObject still gets a TextAsset, where Unity gives null if the
            // asset is not of that type.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return min < max ? random.Next(min, max) : min;
        }
    }

    public static class Time
    {
        internal static float time { get; set; }
        public static float deltaTime { get; internal set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values, not the real screen as in Unity.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class JsonUtility
    {
        /// <summary>The object's public fields as JSON.</summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
                return "";
            IEnumerable<string> fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Select(f => JsonSerializer.Serialize(f.Name) + ":" + JsonSerializer.Serialize(f.GetValue(obj), f.FieldType));
            return "{" + string.Join(",", fields) + "}";
        }
    }

    public static class Caching
    {
        public static bool ready => true;

        public static bool CleanCache()
        {
            Debug.Log("Cache cleaned");
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped; Unity's attribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public struct Vector3
    {
        internal float x, y;
        public float z;

        internal Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, so this Rect holds no position or size, unlike Unity's.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Color
    {
        float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);
        internal static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Color32
    {
        byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playAt = -1f;

        /// <summary>
        /// Stays true from Play until Stop, even after the clip would end; in Unity it turns false
        /// once a non-looping clip finishes.
        /// </summary>
        public bool isPlaying => playAt >= 0f;

        public void Play()
        {
            playAt = Time.time;
        }

        public void PlayDelayed(float delay)
        {
            playAt = Time.time + delay;
        }

        public void Stop()
        {
            playAt = -1f;
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;

        public void Play()
        {
            plays++;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        internal GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            normal.textColor = other.normal.textColor;
        }
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style)
        {
            // Only the text is recorded; unlike Unity, nothing is drawn.
            EngineHost.LastGuiBox = text;
        }
    }
}
