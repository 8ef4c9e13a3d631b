// The scenes of the game: for each scene name the code loads, the root objects the code finds
// there by name and the scene components nothing else creates. A root with children is made from
// its view in start/Scenes/<name>.prefab.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainScene", MainScene);
        SceneManager.Register("Loading", Loading);
        SceneManager.Register("Desert", Desert);
    }

    static void MainScene()
    {
    }

    static void Loading()
    {
    }

    static void Desert()
    {
    }

    /// <summary>A root object made from start/Scenes/name.prefab, named as in the scene.</summary>
    static GameObject Root(string name)
    {
        var view = ViewLoader.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".prefab")), name);
        var go = UnityEngine.Object.Instantiate(view);
        go.name = view.name;
        return go;
    }
}
