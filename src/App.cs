/*
 * Startup singleton. On Awake it clears the screen color to black. On Start it resets the UI
 * manager's panel dictionary and stack, binds its canvas to the scene object named UICanvas, and
 * opens a first panel.
 */
using UnityEngine;
using X.Tools;
using X.UI;

public class App : XMonoSingleton<App>
{
    protected override void OnAwake()
    {
        base.OnAwake();
        GL.Clear(false, true, Color.black);
    }

    protected override void OnStart()
    {
        base.OnStart();
        XSingleton<XUIManager>.Instance._UIDict.Clear();
        XSingleton<XUIManager>.Instance._UIStack.Clear();
        XSingleton<XUIManager>.Instance._canvas = GameObject.Find("UICanvas").transform;
        // The saved flag means the movie panel opens only on the first launch; every later launch
        // opens the login panel.
        if (!CryptoPrefs.HasKey("finishFirstLoad")) {
            CryptoPrefs.SetInt("finishFirstLoad", 1);
            UIFirstLoadMoviePanel uimain = XSingleton<XUIManager>.Instance.GetUI<UIFirstLoadMoviePanel>();
            uimain.Init(null);
            uimain.Appear();
        }
        else {
            UILoginPanel uilogin = XSingleton<XUIManager>.Instance.GetUI<UILoginPanel>();
            uilogin.Init(null);
            uilogin.Appear();
        }
     
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
