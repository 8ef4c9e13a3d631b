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
        // The collision matrix: player bullets (layer 13) meet neither each other nor the player (layer 8).
        Physics2D.IgnoreLayerCollision(13, 13);
        Physics2D.IgnoreLayerCollision(13, 8);
        // Enemy bullets (layer 11) pass the enemies (10), each other and the player's bullets.
        foreach (int layer in new[] { 10, 11, 13 }) Physics2D.IgnoreLayerCollision(11, layer);
    }

    static void MainScene()
    {
        Root("UICanvas");
        Root("Camera");
        new GameObject("HUDText").AddComponent<bl_HUDText>();
        new GameObject("App").AddComponent<App>();
        new GameObject("Get").AddComponent<Get>();
    }

    static void Loading()
    {
        Root("Loading");
    }

    static void Desert()
    {
        // The project's collision matrix: the room triggers (layer 12) meet only the player (layer 8).
        for (int layer = 0; layer < 32; layer++) Physics2D.IgnoreLayerCollision(12, layer, layer != 8);
        // The HUD and the control panel are scene objects here, named without "(Clone)".
        var canvas = new GameObject("UICanvas", typeof(Canvas)).transform;
        foreach (var panel in new[] { "UIMainPanel", "UIHandlePanel" })
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/" + panel), canvas).name = panel;
        new GameObject("HUDText").AddComponent<bl_HUDText>();
        new GameObject("MapPos");
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("shamobeijing").AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("shamobeijing");
        new GameObject("DesertManager").AddComponent<DesertManager>();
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
