// Stands in for the Tapjoy SDK's Unity bindings: keeps the delegates handed to them and the
// names of the scenes they are told were loaded or unloaded.
using System.Collections.Generic;

namespace TapjoyUnity
{
    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return null; }
    }
}

namespace TapjoyUnity.Internal
{
    public delegate TResult TapjoyFunc<TResult>();
    public delegate TResult TapjoyFunc<T, TResult>(T arg);

    public static class ApiBindingAndroid
    {
        public static void Install() { }
    }

    public static class UnityDependency
    {
        public static TapjoyFunc<object, string> ToJson;
        public static TapjoyFunc<int> sceneCount;
        public static TapjoyFunc<int, object> GetSceneAt;
        public static readonly List<string> LoadedScenes = new List<string>(), UnloadedScenes = new List<string>();

        public static void OnSceneLoaded(object scene, int buildIndex, string name, string path, int mode) { LoadedScenes.Add(name); }
        public static void OnSceneUnloaded(object scene, int buildIndex, string name, string path) { UnloadedScenes.Add(name); }

        // Host side: forgets the scenes only; installing and the delegates happen once a process,
        // as in TapjoyUnityInit.
        public static void Reset()
        {
            LoadedScenes.Clear();
            UnloadedScenes.Clear();
        }
    }
}
