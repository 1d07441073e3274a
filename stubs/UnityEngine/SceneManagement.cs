// Stand-in for Unity's scene management (UnityEngine.SceneManagement), events (UnityEngine.Events)
// and analytics (UnityEngine.Analytics). Loads are deferred to the host's next Step.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
        /// <summary>
        /// A fixed folder is assumed here. Unity gives the scene's real asset path.
        /// </summary>
        public string path => "Assets/Scenes/" + name + ".unity";
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount => 1;

        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.LoadScene(sceneName);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene()
        {
            return EngineHost.activeScene;
        }

        /// <summary>
        /// Any index gives the active scene here. Unity throws for an index outside the loaded
        /// scenes.
        /// </summary>
        public static Scene GetSceneAt(int index)
        {
            return EngineHost.activeScene;
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        internal static void RaiseLoaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Debug.Log("Analytics event: " + customEventName);
        }
    }
}
