// Stand-in for UnityEngine.Object (Unity engine): names, null-when-destroyed, Instantiate, Destroy.
using System;

namespace UnityEngine
{

    public class Object
    {
        static int nextId;
        [NonSerialized] readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Copy(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone.Copy(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone.Copy(original, null, true, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0) Engine.Later(t, () => Destroy(obj, 0f));
            else Engine.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child, this stub marks its root. Unity applies DontDestroyOnLoad only to root
            // objects and to components on them, and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    /// <summary>A text file under Resources.</summary>
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
        public override string ToString() => text;
    }
}
