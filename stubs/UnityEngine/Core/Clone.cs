// Stand-in for Unity's Instantiate (Unity engine): a deep copy of an object tree whose references
// into the copied tree point at the copies; game scripts keep only their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Stubs = typeof(Clone).Assembly;

        internal static Object Copy(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // Any other object, such as a ScriptableObject, is copied field by field without
                // cloning what those fields refer to, whereas Unity's Instantiate duplicates its
                // serialized data, nested serializable objects included.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject root = CopyTree(srcRoot, null, map, pairs);
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.transform, st = srcRoot.transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
                if (worldStays && !pos.HasValue) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            else if (!pos.HasValue) { rt.localPosition = st.position; rt.localRotation = st.rotation; rt.localScale = st.lossyScale; }
            if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
            root.isAsset = false;
            if (parent == null) Engine.Roots.Add(root);
            foreach (var (_, dst) in pairs) dst.OnAttached();
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            Transform st = src.transform;
            Transform tr = st.GetType() == typeof(Transform) ? null : (Transform)Activator.CreateInstance(st.GetType(), true);
            var go = new GameObject(src.name, true, tr) { tag = src.tag, layer = src.layer };
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go; map[st] = go.transform;
            if (parent != null) { go.transform.SetParent(parent, false); go.isAsset = false; }
            go.transform.localPosition = st.localPosition; go.transform.localRotation = st.localRotation; go.transform.localScale = st.localScale;
            if (tr != null) pairs.Add((st, tr));
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(go);
                go.components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var child in st.children.ToList()) CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static bool Serialized(FieldInfo f, bool stub)
        {
            if (f.IsNotSerialized || f.IsStatic || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (stub) return true;
            if (f.IsInitOnly) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return SerializableType(f.FieldType);
        }
        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
            // A list of lists or a jagged array passes this test and is copied, though Unity does
            // not serialize such nested containers.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Assembly == Stubs || t.IsSerializable;
            return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(IEnumerable).IsAssignableFrom(t) || t.Assembly == Stubs;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Transform) || t == typeof(Component)) break;
                bool stub = t.Assembly == Stubs;
                foreach (var f in t.GetFields(Fields))
                    if (Serialized(f, stub)) f.SetValue(dst, Dup(f.GetValue(src), map, stub));
            }
        }

        static object Dup(object v, Dictionary<object, object> map, bool stub)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || t.IsPointer) return v;
            if (t.IsValueType) return v;
            if (map.TryGetValue(v, out var seen)) return seen;
            if (v is Array a)
            {
                var arr = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = arr;
                for (int i = 0; i < a.Length; i++) arr.SetValue(Dup(a.GetValue(i), map, stub), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (var x in (IList)v) list.Add(Dup(x, map, stub));
                return list;
            }
            // Inside a copied value, an object of a class not marked serializable is shared with
            // the original here, whereas Unity would not carry it into the clone at all.
            if (!stub && !t.IsSerializable) return v;
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(Fields))
                    if (!f.IsStatic) f.SetValue(copy, f.IsNotSerialized ? null : Dup(f.GetValue(v), map, stub || bt.Assembly == Stubs));
            return copy;
        }
    }
}
