// Stand-in for Unity's GameObject: components, activation, tags, Find and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        Transform transformValue;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, whose tag setter throws for a tag
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted as a layer here, unlike Unity, which reports an error for a layer
        /// outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool forClone)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.Bind(this);
            components.Add(transformValue);
            if (FrameDriver.buildingAssets > 0) isAsset = true;
            else live.Add(this);
            if (FrameDriver.building > 0 && !isAsset) FrameDriver.built.Add(this);
        }

        internal static List<GameObject> Live() { return new List<GameObject>(live); }

        internal static void Forget(GameObject go) { live.Remove(go); }

        internal static void ClearAll() { live.Clear(); }

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transformValue; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }

        [Obsolete("use activeSelf/SetActive")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            bool after = activeInHierarchy;
            if (!before && after) Awaken();
            else if (before && !after) Deactivate();
        }

        // Awake and OnEnable for every component of the subtree that is now active in the hierarchy.
        internal void Awaken()
        {
            if (!activeInHierarchy || FrameDriver.building > 0) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Activate();
                else if (c is Behaviour b) b.Activate();
            foreach (Transform child in transformValue.children.ToArray())
                if (child.gameObject.activeSelfValue) child.gameObject.Awaken();
        }

        internal void Deactivate()
        {
            foreach (Transform child in transformValue.children.ToArray())
                if (child.gameObject.activeSelfValue) child.gameObject.Deactivate();
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b) b.Deactivate();
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentAsleep(type);
            if (type == typeof(RectTransform)) return c;
            if (activeInHierarchy && FrameDriver.building == 0)
            {
                if (c is MonoBehaviour mb) mb.Activate();
                else if (c is Behaviour b) b.Activate();
            }
            return c;
        }

        /// <summary>
        /// [DisallowMultipleComponent] is not checked, so a second component of such a type is
        /// added, unlike Unity, which refuses it.
        /// </summary>
        internal Component AddComponentAsleep(Type type, bool requirements = true)
        {
            if (type == typeof(RectTransform))
            {
                if (transformValue is RectTransform) return transformValue;
                RectTransform rt = new RectTransform();
                rt.Bind(this);
                rt.TakeOver(transformValue);
                components[0] = rt;
                transformValue = rt;
                return rt;
            }
            if (type == typeof(Transform)) return transformValue;
            if (requirements)
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponentAsleep(need);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Bind(this);
            components.Add(c);
            return c;
        }

        internal void RemoveComponent(Component c) { components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transformValue.children) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>
        /// Parents are searched whether or not they are active, unlike Unity, whose default search
        /// returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = path.Substring(0, slash);
                foreach (GameObject go in live)
                    if (go.transformValue.parent == null && go.name == rootName && go.activeInHierarchy)
                    {
                        Transform t = go.transformValue.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (GameObject go in live)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in live)
                if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        // ---- destroy ----
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            DestroyTree();
            transformValue.AttachTo(null);
        }

        void DestroyTree()
        {
            foreach (Transform child in transformValue.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray()) c.DestroyComponent(false);
            destroyed = true;
            live.Remove(this);
        }
    }
}
