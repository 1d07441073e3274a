using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /** Calls the following methods from Unity:
            - TapjoyCallbacks.UnityDependency.ToJson
            - TapjoyManager.UnityDependency.ToJson
        **/
        static private TapjoyFunc<object, string> objectToString;

        /** Calls the following methods from Unity:
            - TapjoyManager.UnityDependency.OnSceneLoaded
        **/
        static private UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /** Calls the following methods from Unity:
            - TapjoyManager.UnityDependency.OnSceneUnloaded
        **/
        static private UnityAction<Scene> sceneUnloaded;

        /** Calls the following methods from Unity:
            - TapjoyManager.UnityDependency.sceneCount
        **/
        static private TapjoyFunc<int> sceneCount;

        //Calls TapjoyManager.UnityDependency.GetSceneAt
        static private TapjoyFunc<int, object> getSceneAt;
        
        /// <summary>
        /// Static so that extra instances, or this object created again on a scene reload, never
        /// install bindings or subscribe to scene events twice.
        /// </summary>
        private static bool initialized = false;
        void Awake()
        {
            // Without this guard each Awake would add another handler, and every scene load or
            // unload would reach Tapjoy several times.
            if (!initialized)
            {
                initialized = true;

                // Installed before the delegates are handed over, so the native side exists when
                // scene callbacks start arriving.
                ApiBindingAndroid.Install();

                // Unity's Scene struct is boxed to object and its fields passed separately, with
                // the load mode cast to its int value.
                sceneLoaded = (scene, mode) =>
                {
                    UnityDependency.OnSceneLoaded(
                        scene, scene.buildIndex, scene.name, scene.path, (int) mode);
                };

                sceneUnloaded = (scene) =>
                {
                    //sceneUnloaded is called before the scene is actually unloaded, therefore pass it into the TapjoyManager's sceneUnloaded function now.
                    UnityDependency.OnSceneUnloaded(scene, scene.buildIndex, scene.name, scene.path);
                };

                // Lambdas read SceneManager on each call, so counts and scenes are current rather
                // than captured at setup.
                sceneCount = () => SceneManager.sceneCount;
                getSceneAt = (index) => SceneManager.GetSceneAt(index);

                // Subscriptions are kept in static fields, so the same delegate instances stay
                // referenced for the life of the process.
                SceneManager.sceneLoaded += sceneLoaded;
                SceneManager.sceneUnloaded += sceneUnloaded;

                UnityDependency.sceneCount = sceneCount;
                UnityDependency.GetSceneAt = getSceneAt;

                // Objects are serialized with JsonUtility, so only types and fields that
                // JsonUtility supports reach Tapjoy.
                objectToString = JsonUtility.ToJson;
                UnityDependency.ToJson = objectToString;
            }
        }
    }
}
