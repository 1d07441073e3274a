// Stand-in for the Unity engine: the host's side. The engine's player loop (Step), the build's
// scene list, coroutines on a virtual clock, the main thread's synchronization context (awaits
// resume in a frame, as in Unity), and what the engine showed outside the scripts (URLs opened,
// the last GUI box, quitting). Used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static MainThreadContext context = new MainThreadContext();
        internal static string[] scenes = new string[0];
        internal static Scene activeScene;
        static string pendingScene;
        internal static int frame;

        public static string DataPath;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static string LastGuiBox;
        public static bool QuitRequested;

        /// <summary>Starts a fresh engine whose build lists the given scenes; the first is active.</summary>
        public static void Reset(params string[] buildScenes)
        {
            foreach (GameObject g in objects.ToList())
                DestroyNow(g);
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            context = new MainThreadContext();
            scenes = buildScenes;
            activeScene = new Scene(buildScenes[0], 0);
            pendingScene = null;
            frame = 0;
            Time.time = 0f;
            OpenedUrls.Clear();
            Exceptions.Clear();
            LastGuiBox = null;
            QuitRequested = false;
            PlayerPrefs.Unload();
            Social.Active = null;
        }

        /// <summary>A prefab: an object that is not in the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>One frame: a pending scene load, Start, Update, OnGUI, coroutines, then the clock.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            // Unlike Unity's player loop, no FixedUpdate, LateUpdate, OnEnable or OnDisable is
            // sent in a frame.
            Time.deltaTime = deltaTime;
            // Posted await continuations run before any script; while async operations are pending
            // this blocks for up to 30 seconds waiting for them, where Unity's context never holds
            // up a frame.
            context.RunAwaits();
            if (pendingScene != null)
                LoadPending();
            foreach (Behaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                if (b.started || !Live(b))
                    continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in Behaviours().Where(b => b.started).ToList())
                if (Live(b))
                    Send(b, "Update");
            foreach (Behaviour b in Behaviours().Where(b => b.started).ToList())
                if (Live(b))
                    Send(b, "OnGUI");
            foreach (Routine r in routines.ToList())
            {
                if (r.done || !r.owner.gameObject.activeInHierarchy)
                    r.done = true;
                else if (r.Ready())
                    r.Advance();
            }
            routines.RemoveAll(r => r.done);
            Time.time += deltaTime;
            frame++;
            foreach (Object o in destroyQueue.ToList())
                DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>Steps frames until the given virtual time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.1f)
        {
            for (float t = 0f; t < seconds; t += deltaTime)
                Step(deltaTime);
        }

        internal static void LoadScene(string name)
        {
            string listed = scenes.FirstOrDefault(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
            if (listed == null)
                Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else
                pendingScene = listed;
        }

        static void LoadPending()
        {
            Scene old = activeScene;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                DestroyNow(g);
            SceneManager.RaiseUnloaded(old);
            activeScene = new Scene(name, Array.IndexOf(scenes, name));
            SceneManager.RaiseLoaded(activeScene);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(g => g.components).OfType<Behaviour>();
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy;
        }

        /// <summary>Runs Awake on each component of the object and its children that is now active.</summary>
        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (Component c in g.components.ToList())
            {
                if (c.awoken || c.destroyed)
                    continue;
                SynchronizationContext.SetSynchronizationContext(context);
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList())
                Awaken(child.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is Component c)
            {
                if (c.awoken)
                    Send(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                return;
            }
            if (!(o is GameObject g))
            {
                o.destroyed = true;
                return;
            }
            foreach (Transform child in g.transform.children.ToList())
                DestroyNow(child.gameObject);
            foreach (Component comp in g.components)
            {
                if (comp.awoken)
                    Send(comp, "OnDestroy");
                comp.destroyed = true;
            }
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        internal static void Send(Component c, string message)
        {
            MethodInfo m = FindMessage(c.GetType(), message);
            if (m == null)
                return;
            try
            {
                m.Invoke(c, null);
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            return messages[(type, name)] = found;
        }

        static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Console.Error.WriteLine(ex);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Routine r = new Routine { owner = owner, body = routine };
            routines.Add(r);
            r.Advance();
            return new Coroutine();
        }

        /// <summary>
        /// The main thread's context: an await resumes in the next frame. A frame waits for the
        /// scripts' pending async work (a real request behind it), as the WWW stand-in does.
        /// </summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback, object)> posts = new Queue<(SendOrPostCallback, object)>();
            int pending;

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posts)
                {
                    posts.Enqueue((d, state));
                    Monitor.PulseAll(posts);
                }
            }

            public override void OperationStarted()
            {
                lock (posts)
                    pending++;
            }

            public override void OperationCompleted()
            {
                lock (posts)
                {
                    pending--;
                    Monitor.PulseAll(posts);
                }
            }

            internal void RunAwaits()
            {
                while (true)
                {
                    (SendOrPostCallback d, object state) post;
                    lock (posts)
                    {
                        while (posts.Count == 0 && pending > 0)
                            if (!Monitor.Wait(posts, TimeSpan.FromSeconds(30)))
                                return;
                        if (posts.Count == 0)
                            return;
                        post = posts.Dequeue();
                    }
                    SynchronizationContext.SetSynchronizationContext(this);
                    try
                    {
                        post.d(post.state);
                    }
                    catch (Exception ex)
                    {
                        Report(ex);
                    }
                }
            }
        }

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal object waiting;
            internal float resumeAt;
            internal int yieldFrame;
            internal bool done;

            internal bool Ready()
            {
                switch (waiting)
                {
                    case WaitForSeconds _:
                        return Time.time >= resumeAt;
                    case WaitForEndOfFrame _:
                        return true;
                    case WWW w:
                        return w.isDone && frame > yieldFrame;
                    // Anything else, a Coroutine or an AsyncOperation too, resumes in the next
                    // frame; Unity waits for a yielded Coroutine to finish and for an
                    // AsyncOperation to complete.
                    default:
                        return frame > yieldFrame;
                }
            }

            internal void Advance()
            {
                try
                {
                    done = !body.MoveNext();
                }
                catch (Exception ex)
                {
                    Report(ex);
                    done = true;
                }
                if (done)
                    return;
                waiting = body.Current;
                yieldFrame = frame;
                if (waiting is WaitForSeconds w)
                    resumeAt = Time.time + w.seconds;
            }
        }

        internal static Object Clone(Object original)
        {
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (MonoBehaviour mb in map.Values.OfType<MonoBehaviour>())
                Remap(mb, map);
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name) { active = source.active, tag = source.tag };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.eulerAngles = source.transform.eulerAngles;
            if (parent != null)
            {
                g.transform.SetParent(parent, false);
            }
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.CloneRaw();
                copy.go = g;
                copy.awoken = copy.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Points references into the copied hierarchy at the copies, as Unity does.</summary>
        static void Remap(MonoBehaviour mb, Dictionary<Object, Object> map)
        {
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(mb);
                    // Only a field that itself holds an Object is redirected, and only on
                    // MonoBehaviours; references inside arrays or lists keep pointing at the
                    // original, unlike Unity's Instantiate.
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(mb, mapped);
                }
            }
        }
    }
}
