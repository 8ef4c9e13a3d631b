// Stand-in for UnityEngine.GameObject (Unity engine): components, tags, layers, active state, lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;       // root of a loaded view: not in the scene
        internal bool keepOnLoad;    // DontDestroyOnLoad
        Transform tr;

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, Transform transformToUse = null)
        {
            this.name = name;
            isAsset = asset;
            tr = transformToUse ?? new Transform();
            tr.Attach(this);
            components.Add(tr);
            if (!asset) Engine.Roots.Add(this);
        }

        public Transform transform => tr;
        internal void SwapTransform(Transform t) { components[components.IndexOf(tr)] = t; tr = t; t.Attach(this); }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string can be set here, whereas Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                Transform t = tr;
                while (true)
                {
                    if (!t.gameObject.activeSelfValue) return false;
                    if (t.parent == null) return !t.gameObject.isAsset && !t.gameObject.destroyed;
                    t = t.parent;
                }
            }
        }
        internal bool InScene { get { var r = tr.root.gameObject; return !r.isAsset && !r.destroyed; } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        /// <summary>
        /// Any string is compared as it is, so an undefined tag just gives false here; Unity
        /// reports an error when the tag is not defined in the project.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        // ---- components ----
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!(tr.GetType() == type)) { var nt = (Transform)Activator.CreateInstance(type, true); nt.CopyFrom(tr); SwapTransform(nt); }
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AddExisting(c, true);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal void AddExisting(Component c, bool runAwake)
        {
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent req in c.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null && !req.m_Type0.IsAbstract) AddComponent(req.m_Type0);
            c.OnAttached();
            if (runAwake && activeInHierarchy) Engine.Awaken(c);
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && InScene) yield break;
            yield return this;
            foreach (var child in tr.children.ToList())
                foreach (var g in child.gameObject.SelfAndDescendants(includeInactive)) yield return g;
        }
        public T[] GetComponentsInChildren<T>() => SelfAndDescendants(false).SelectMany(g => g.GetComponents(typeof(T))).Cast<T>().ToArray();
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        // ---- scene lookups ----
        public static GameObject Find(string name)
        {
            if (name.Contains("/")) return Engine.FindPath(name.TrimStart('/'));
            return Engine.AllActive().FirstOrDefault(g => g.name == name);
        }
        /// <summary>
        /// An undefined tag gives null here, while Unity throws for a tag that is not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.AllActive().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllActive().Where(g => g.tag == tag).ToArray();
    }
}
