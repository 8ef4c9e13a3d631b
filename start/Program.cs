// The start: does what the Unity player does for this game. It registers a builder for each scene
// the code loads, loads MainScene and runs frames, taking one device command a line from standard
// input (DESIGN.md) until quit or the end of input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main()
    {
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("MainScene");
        Engine.RunFrames(2);
        Engine.RunCommands(Console.In);
        return 0;
    }
}
