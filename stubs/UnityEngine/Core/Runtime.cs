// Stand-ins for UnityEngine's Time, Debug, Application, PlayerPrefs, coroutine yields and attributes (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue;
        internal static float deltaTimeValue = Engine.Step;
        internal static int frameCountValue;
        public static float time => (float)timeValue;
        public static float deltaTime => deltaTimeValue;
        public static float unscaledDeltaTime => Engine.Step;
        public static float fixedDeltaTime { get; set; } = Engine.Step;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => frameCountValue;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Out("Error: " + message);
    }


    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Ends the run: the start stops reading commands and exits.</summary>
        public static void Quit() { Engine.Out("Application.Quit"); Engine.QuitRequested = true; }
    }

    /// <summary>Kept in a file in Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) data[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return data;
            }
        }
        /// <summary>Forgets the loaded values so the next call reads the file again (a new run).</summary>
        public static void Reload() { data = null; }
        /// <summary>
        /// Each set rewrites the whole file at once. Unity keeps changes in memory and writes them
        /// on Save or on quit.
        /// </summary>
        static void Set(string key, string v) { Data[key] = v; Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Data.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        public static void SetInt(string key, int v) => Set(key, "i" + v.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float v) => Set(key, "f" + v.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string v) => Set(key, "s" + v);
        public static int GetInt(string key, int def = 0) => Data.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : def;
        public static float GetFloat(string key, float def = 0) => Data.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : def;
        public static string GetString(string key, string def = "") => Data.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : def;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
    }

    // ---- coroutine yields ----
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Engine.Routine routine;
        internal Coroutine(Engine.Routine r) { routine = r; }
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal void Complete() { progress = 1; isDone = true; }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// This stub holds only one required type. Unity's RequireComponent also has constructors
        /// for two or three types, kept in further fields.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }
}
