// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and transforms,
// with Unity's semantics for Awake on activation, deferred Destroy and destroyed objects that
// compare equal to null. The frame loop itself lives in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        internal Object CloneRaw()
        {
            return (Object)MemberwiseClone();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineHost.Clone(original);
        }

        public static Object Instantiate(Object original)
        {
            return EngineHost.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                EngineHost.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unity warns about a target that is not a root and ignores it. Here the root of the
        /// target's hierarchy is marked as kept instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineHost.ActiveObjects().SelectMany(g => g.components)
                .FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        internal readonly bool isAsset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            if (!asset)
                EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy =>
            active && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                EngineHost.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            EngineHost.Awaken(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A name that contains slashes is compared as one whole name here. Unity reads such a name
        /// as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws. This stub also
        /// lets any string be set as a tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.ActiveObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 eulerAngles;

        internal Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            EngineHost.Awaken(gameObject);
        }

        /// <summary>
        /// Each axis is summed and taken modulo 360, which keeps the sign: 10 plus -30 gives -20
        /// here, while Unity reports 340.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(
                (eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f, (eulerAngles.z + zAngle) % 360f);
        }
    }
}
