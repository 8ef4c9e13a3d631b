/*
 * Login screen. Appear plays the login music and turns on the main camera after 0.05 s. Play hides
 * the play button, creates the main hall prefab if none exists, hides the canvas background, and
 * then shows either the continue option or the new-game option, depending on whether an archive
 * exists. New game opens the main panel at map 0 and deletes any existing archive. Continue hands
 * loading to Get once.
 */
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class UILoginPanel : UIBase {
    bool isClick;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);

        GlobalControll.Instance.setFirstMusic();
    }
    public override void Appear()
    {
        base.Appear();
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.login, false);
        Invoke("SetCamera", 0.05f);
    }

    void SetCamera()
    {
        GameObject.Find("Camera").transform.Find("Main Camera").gameObject.SetActive(true);
    }
    public override void DisAppear()
    {
        base.DisAppear();
    }
    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    public void onClickPlay()
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button2, true, 1f);

        closeButton();

        // The name check relies on the "(Clone)" suffix that Instantiate adds, so a hall already
        // in the scene is not created or initialised again.
        if (GameObject.Find("MainHall(Clone)") == null)
        {
            GameObject newhall = (GameObject)Resources.Load("Prefab/MainHall");
            GameObject.Instantiate(newhall);
            GlobalControll.Instance.initHall();

        }

        GameObject.Find("UICanvas").transform.Find("bg").gameObject.SetActive(false);

        if (GlobalControll.Instance.getArchive())
        {
            transform.Find("OldGame").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("NewGame").gameObject.SetActive(true);
        }
        transform.Find("Logo").gameObject.SetActive(true);

        admobdemo.Instance.RequestBanner();
    }

    public void onClickNew()
    {
        UIMainPanel ui = X.Tools.XSingleton<XUIManager>.Instance.GetUI<UIMainPanel>();
        ui.Init(null);
        ui.Appear();
        GameManager.GetInstance().mapIndex = 0;

        MainHallManager.Instance.openCheck(true);
        GlobalControll.Instance.continueTime=0;


        if (GlobalControll.Instance.getArchive())
        {
            // Starting a new game wipes the existing archive through GlobalControll.
            GlobalControll.Instance.deleteDataAndSaveSource();

        }
        DisAppear();
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button2, true, 1f);

    }

    public void onClickOld()
    {
        // isClick is never reset, so this panel instance sends the load request at most once.
        if (!isClick)
        {
            AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button2, true, 1f);
            Get.Instance.onCLickLoad();
            isClick = true;

        }
    }

    public void closeButton()
    { 
        transform.Find("Button").gameObject.SetActive (false);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button2, true, 1f);
    }


}
