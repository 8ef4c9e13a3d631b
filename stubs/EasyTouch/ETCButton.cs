// Stand-in for ETCButton (EasyTouch Controls, HedgehogTeam): the button's onDown, onPressed (each
// frame while held) and onUp events, driven by the device commands `press PATH` / `release PATH`,
// and by the UI `tap` (OnDeviceTap: down, one frame pressed, up).
using System;
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
    public class OnDownHandler : UnityEvent { }
    public class OnPressedHandler : UnityEvent { }
    public class OnUPHandler : UnityEvent { }

    public OnDownHandler onDown = new OnDownHandler();
    public OnPressedHandler onPressed = new OnPressedHandler();
    public OnUPHandler onUp = new OnUPHandler();

    [NonSerialized] bool held, tapped;

    void Down()
    {
        held = true;
        onDown.Invoke();
    }

    void Up()
    {
        held = tapped = false;
        onUp.Invoke();
    }

    void OnDeviceTap()
    {
        if (!enabled || held) return;
        Down();
        tapped = true;
    }

    void OnDisable()
    {
        held = tapped = false;
    }

    internal override void EngineUpdate()
    {
        if (!held) return;
        try
        {
            onPressed.Invoke();
            if (tapped && held) Up();
        }
        catch (Exception e) { Engine.LogException(e); }
    }

    static ETCButton Find(string command, string[] args)
    {
        string path = string.Join(" ", args);
        GameObject go = Engine.FindPath(path);
        ETCButton b = go == null ? null : go.GetComponent<ETCButton>();
        if (go == null) Engine.Out("no active object " + path);
        else if (b == null || !b.enabled) { Engine.Out(command + " " + path + ": no ETCButton"); return null; }
        return b;
    }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Register()
    {
        Engine.Commands["press"] = args => { ETCButton b = Find("press", args); if (b != null && !b.held) b.Down(); };
        Engine.Commands["release"] = args => { ETCButton b = Find("release", args); if (b != null && b.held) b.Up(); };
    }
}
