// Stand-in for Unity's prefab assets: reads the plain-text view files (.prefab) described in
// DESIGN.md into a GameObject tree that is not in the scene, for Instantiate to copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class ViewLoader
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static GameObject Load(string text, string path)
        {
            GameObject root = null;
            var stack = new List<(int indent, GameObject go)>();
            var pending = new List<(Component c, GameObject owner, List<(string, string)> pairs)>();
            foreach (var raw in text.Replace("\r", "").Split('\n'))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int indent = raw.Length - raw.TrimStart().Length;
                var tokens = Tokens(raw.Trim());
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].go : null;
                if (tokens[0].StartsWith("+"))
                {
                    var type = FindType(tokens[0].Substring(1)) ?? throw new Exception(path + ": no component type " + tokens[0]);
                    Component c = type == typeof(Transform) || type.IsSubclassOf(typeof(Transform)) ? parent.AddComponent(type) : (Component)Activator.CreateInstance(type, true);
                    if (!(c is Transform)) parent.AddExisting(c, false);
                    pending.Add((c, parent, Pairs(tokens)));
                    continue;
                }
                var go = new GameObject(tokens[0], true);
                if (parent != null) { go.transform.SetParent(parent.transform, false); go.isAsset = false; }
                else root = go;
                foreach (var (k, v) in Pairs(tokens))
                {
                    switch (k)
                    {
                        case "tag": go.tag = v; break;
                        case "layer": go.layer = int.Parse(v, Inv); break;
                        case "active": go.activeSelfValue = bool.Parse(v); break;
                        case "pos": go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), root, go); break;
                        // A view's rot key sets only the z angle, so unlike a Unity prefab, which
                        // stores a full rotation, an object read here never starts turned about x
                        // or y.
                        case "rot": go.transform.localRotation = Quaternion.Euler(0, 0, float.Parse(v, Inv)); break;
                        case "scale": go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), root, go); break;
                        default: throw new Exception(path + ": unknown object key " + k);
                    }
                }
                stack.Add((indent, go));
            }
            foreach (var (c, owner, pairs) in pending)
                foreach (var (k, v) in pairs) Assign(c, owner, root, k, v, path);
            return root;
        }

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            var cur = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; continue; }
                if (ch == ' ' && !quoted) { if (cur.Length > 0) { list.Add(cur.ToString()); cur.Clear(); } continue; }
                cur.Append(ch);
            }
            if (cur.Length > 0) list.Add(cur.ToString());
            return list;
        }
        static List<(string, string)> Pairs(List<string> tokens)
            => tokens.Skip(1).Select(t => { int i = t.IndexOf('='); return (t.Substring(0, i), t.Substring(i + 1)); }).ToList();

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Assembly-CSharp" ? 0 : 1))
            {
                try { t = asm.GetTypes().FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x)); }
                catch (ReflectionTypeLoadException) { }
                if (t != null) break;
            }
            return types[name] = t;
        }

        static void Assign(Component c, GameObject owner, GameObject root, string key, string value, string path)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(key, All | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(c, Value(f.FieldType, c, f.GetValue(c), owner, root, value)); return; }
                var p = t.GetProperty(key, All | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Value(p.PropertyType, c, p.CanRead ? p.GetValue(c) : null, owner, root, value)); return; }
            }
            throw new Exception(path + ": " + c.GetType().Name + " has no member " + key);
        }

        static object Value(Type type, Component c, object current, GameObject owner, GameObject root, string value)
        {
            var wire = type.GetMethod("AddPersistentListener", new[] { typeof(Object), typeof(string) });
            if (wire != null)
            {
                var ev = current ?? Activator.CreateInstance(type);
                foreach (var one in value.Split(';'))
                {
                    int dot = one.LastIndexOf('.');
                    var targetType = FindType(one.Substring(0, dot));
                    var target = targetType == null ? null : owner.GetComponentInParent(targetType);
                    if (target == null) throw new Exception("no " + one.Substring(0, dot) + " above " + owner.name + " for " + one);
                    wire.Invoke(ev, new object[] { target, one.Substring(dot + 1) });
                }
                return ev;
            }
            return Convert(value, type, root, owner);
        }

        internal static object Convert(string v, Type type, GameObject root, GameObject owner)
        {
            if (type == typeof(string)) return v;
            if (type == typeof(int)) return int.Parse(v, Inv);
            if (type == typeof(float)) return float.Parse(v, Inv);
            if (type == typeof(double)) return double.Parse(v, Inv);
            if (type == typeof(long)) return long.Parse(v, Inv);
            if (type == typeof(bool)) return bool.Parse(v);
            if (type.IsEnum) return Enum.Parse(type, v.Replace('|', ','));
            float[] F() => v.Split(',').Select(x => float.Parse(x, Inv)).ToArray();
            if (type == typeof(Vector2)) { var f = F(); return new Vector2(f[0], f[1]); }
            if (type == typeof(Vector3)) { var f = F(); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
            if (type == typeof(Color)) { var f = F(); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
            // A single number is read as a z angle, as for rot; three numbers give all three Euler
            // angles, and a Quaternion cannot be written as its four components the way Unity
            // serializes it.
            if (type == typeof(Quaternion)) { var f = F(); return f.Length == 1 ? Quaternion.Euler(0, 0, f[0]) : Quaternion.Euler(f[0], f[1], f[2]); }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type el = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v.Length == 0 ? new object[0] : v.Split(';').Select(x => Convert(x, el, root, owner)).ToArray();
                if (type.IsArray) { var arr = Array.CreateInstance(el, items.Length); for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i); return arr; }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (v.StartsWith("@"))
            {
                string p = v.Substring(1);
                Transform t = p.Length == 0 || p == "." ? root.transform : root.transform.Find(p);
                if (t == null) throw new Exception("no object " + p + " in view " + root.name);
                if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
                return t.gameObject.GetComponent(type) ?? throw new Exception("no " + type.Name + " on " + p);
            }
            if (v.StartsWith("prefab:"))
            {
                var go = Resources.Load<GameObject>(v.Substring(7)) ?? throw new Exception("no view " + v);
                return type == typeof(GameObject) || type == typeof(Object) ? go : (object)go.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v, type);
            var implicitInt = type.GetMethod("op_Implicit", new[] { typeof(int) });
            if (implicitInt != null) return implicitInt.Invoke(null, new object[] { v.Split('|').Aggregate(0, (m, x) => m | (1 << int.Parse(x, Inv))) });
            throw new Exception("cannot read '" + v + "' as " + type.Name);
        }
    }
}
