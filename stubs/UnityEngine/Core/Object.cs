// Stand-in for UnityEngine.Object (Unity engine): names, null-when-destroyed, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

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
        public static Object Instantiate(Object original) => Clone.Copy(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Clone.Copy(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone.Copy(original, parent, worldPositionStays, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone.Copy(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone.Copy(original, parent, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone.Copy(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone.Copy(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone.Copy(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone.Copy(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone.Copy(original, parent, true, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0) Engine.Later(t, () => Destroy(obj, 0f));
            else Engine.QueueDestroy(obj);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in Engine.AllActive())
            {
                if (type == typeof(GameObject)) { list.Add(go); continue; }
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    /// <summary>A text file under Resources.</summary>
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public override string ToString() => text;
    }
}
