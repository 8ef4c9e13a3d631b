// Stand-in for UnityEngine.Resources and UnityEngine.SceneManagement (Unity engine): files under
// Resources/ next to the program (text files as TextAsset, .prefab view files as GameObject, blank
// named placeholders for art), and scenes made by the builders the start registers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        static string FindFile(string path, string ext)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, file + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == file)
                .OrderBy(f => f.EndsWith(ext) ? 0 : 1).FirstOrDefault();
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
            Object result = null;
            bool wantsView = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string file = FindFile(path, wantsView ? ".prefab" : ".txt");
            if (file != null && file.EndsWith(".prefab"))
            {
                if (wantsView)
                {
                    var go = ViewLoader.Load(File.ReadAllText(file), path);
                    result = type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
                }
            }
            else if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            else if (type != typeof(Object) && !wantsView && type != typeof(TextAsset) && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // A type with no file still gets a fresh blank instance here, cached like a loaded
                // one. Unity's Resources.Load gives null when nothing of that type is at the path.
                result = (Object)Activator.CreateInstance(type);
                result.name = path.Split('/').Last();
            }
            if (result != null) cache[(path, type)] = result;
            return result;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        /// <summary>The start registers, for each scene name, the code that creates its root objects.</summary>
        public static void Register(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            Engine.PendingLoad = () =>
            {
                Engine.Out("scene " + name);
                Engine.ClearScene();
                active = new Scene { name = name };
                build();
            };
        }
        /// <summary>Loads over a few frames; the scene is switched once progress reaches 0.9.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            Action tick = null;
            tick = () =>
            {
                op.progress = Math.Min(0.9f, op.progress + 0.1f);
                if (op.progress >= 0.9f)
                {
                    Engine.Updated -= tick;
                    LoadScene(name);
                    var load = Engine.PendingLoad;
                    Engine.PendingLoad = () => { load(); op.Complete(); };
                }
            };
            Engine.Updated += tick;
            return op;
        }
    }
}
