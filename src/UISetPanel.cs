/*
 * Settings panel that pauses the game while shown and controls two audio channels, background and
 * effects. Each channel has a toggle image, whose sprite name records whether it is muted, and a
 * slider that holds the level. Muting sets the MusicMgr volume to 0 but leaves the slider alone.
 * Each change saves the mute flag and the slider value in CryptoPrefs, and Init reads them back.
 * Logout also tears down weapons, counts finished rounds and returns to the main scene.
 */
using UnityEngine;
using X.UI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISetPanel : UIBase
{
    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
        MainHallManager.Instance.openCheck(false);
        
        initSettingPanel();
    }
    public override void Appear()
    {
        base.Appear();
        GlobalControll.Instance.gamePause();
    }
    public override void DisAppear()
    {
        base.DisAppear();
        GlobalControll.Instance.gameResume();
    }
    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }
    Transform getTranformEffectBtn()
    {
        return transform.Find("MainPanelSetting/SoundEffectImage");
    }
    Transform getTranformEffectSlider()
    {
        return transform.Find("MainPanelSetting/SoundEffectImage/SoundEffectSlider");
    }

    Transform getTranformBgBtn()
    {
        return transform.Find("MainPanelSetting/SoundVolumeImage");
    }
    Transform getTranformBgSlider()
    {
        return transform.Find("MainPanelSetting/SoundVolumeImage/SoundVolumeSlider");
    }
    public void onClickBGBtn()
    {
        // The current sprite name gives the state: the unmuted sprite means this click mutes.
        // Sprites from Resources.Load keep their asset name, so the check still works after a
        // swap.
        if (getTranformBgBtn().GetComponent<Image>().sprite.name == "yingliang")
        {
            setSettingPanelBgMute();

        }
        else
        {
            setSettingPanelBgNoMute();
        }
    }

    public void onClickEffectBtn()
    {
        // GetComponentInParent checks this object before its parents, so it reads the same Image
        // the mute methods swap whenever the object itself has one.
        if (getTranformEffectBtn().GetComponentInParent<Image>().sprite.name == "yinxiao")
        {
            setSettingPanelEffectMute();

        }
        else
        {
            setSettingPanelEffectNoMute();
        }
    }
    float getValueSoundSd()
    {
        return getTranformBgSlider().GetComponent<Slider>().value;
    }
    float getValueEffectSd()
    {
        return getTranformEffectSlider().GetComponent<Slider>().value;
    }
    public void setEffectSd()
    {
        // Slider handler. Values at or below 0.005 count as mute, so 0.004 mutes, while 0.3 sets
        // the effect volume to 0.3.
        if (getValueEffectSd() <= 0.005)
        {
            setSettingPanelEffectMute();
        }
        else
        {
            setSettingPanelEffectNoMute();
        }
    }
    public void setSoundSd()
    {
        // Uses the same 0.005 mute threshold as the effect slider.
        if (getValueSoundSd() <= 0.005)
        {

            setSettingPanelBgMute();
        }
        else
        {
            setSettingPanelBgNoMute();
        }
    }
    void setSettingPanelBgMute()
    {
        // Only the volume is zeroed; the slider keeps its value and is saved, so unmuting later
        // restores that level.
        AudioSingleton<MusicMgr>.Instance.BgVolume = 0;
        getTranformBgBtn().GetComponent<Image>().sprite = Resources.Load<Sprite>("res/设置面板导出/yinliangguanbi");
        setInitBgVolume(1);
    }
    void setSettingPanelBgNoMute()
    {
        AudioSingleton<MusicMgr>.Instance.BgVolume = getValueSoundSd();
        getTranformBgBtn().GetComponent<Image>().sprite = Resources.Load<Sprite>("res/设置面板导出/yingliang");
        setInitBgVolume(0);
    }
    void setSettingPanelEffectMute()
    {
        AudioSingleton<MusicMgr>.Instance.EffectVolmue = 0;
        getTranformEffectBtn().GetComponent<Image>().sprite = Resources.Load<Sprite>("res/设置面板导出/yinxiaoguanbi");
        setInitEffectVolume(1);
    }
    void setSettingPanelEffectNoMute()
    {
        AudioSingleton<MusicMgr>.Instance.EffectVolmue = getValueEffectSd();
        getTranformEffectBtn().GetComponent<Image>().sprite = Resources.Load<Sprite>("res/设置面板导出/yinxiao");
        setInitEffectVolume(0);
    }
    void setSettingPanelBgSlider(float volume)
    {
        getTranformBgSlider().GetComponent<Slider>().value = volume;
    }
    void setSettingPanelEffectSlider(float volume)
    {
        getTranformEffectSlider().GetComponent<Slider>().value = volume;
    }
    void setInitBgVolume(int mute)
    {
        // The flag is 1 for muted and 0 for unmuted; initSettingPanel reads both keys back.
        CryptoPrefs.SetInt("bgMute", mute);
        CryptoPrefs.SetFloat("bgVolume", getValueSoundSd());
    }
    void setInitEffectVolume(int mute)
    {
        CryptoPrefs.SetInt("effectMute", mute);
        CryptoPrefs.SetFloat("effectVolume", getValueEffectSd());
    }
    void initSettingPanel()
    {
        // Both keys are required. Until something has been saved, the scene's default slider
        // values and sprites stay as they are.
        if (CryptoPrefs.HasKey("bgMute")&& CryptoPrefs.HasKey("bgVolume"))
        {
           
            // The slider is set first because the unmute path reads the slider to set the volume;
            // its change event saves the mute flag again, so the saved flag is read before.
            int bgMute = CryptoPrefs.GetInt("bgMute", 0);
            setSettingPanelBgSlider(CryptoPrefs.GetFloat("bgVolume", 0));
            if (bgMute == 1)
            {
                setSettingPanelBgMute();
            }
            else
            {
                setSettingPanelBgNoMute();
            }
        }
        if (CryptoPrefs.HasKey("effectMute") && CryptoPrefs.HasKey("effectVolume"))
        {
            int effectMute = CryptoPrefs.GetInt("effectMute", 0);
            setSettingPanelEffectSlider(CryptoPrefs.GetFloat("effectVolume", 0));
            if (effectMute == 1)
            {
                setSettingPanelEffectMute();
            }
            else
            {
                setSettingPanelEffectNoMute();
            }
        }
    }
    public void onClickLogout()
    {
        // Resumes first, because Appear paused the game and this path leaves without DisAppear.
        GlobalControll.Instance.gameResume();
        admobdemo.Instance.removeBanner();
        // DestroyImmediate removes the weapons right away, and the list is cleared afterwards so
        // it holds no destroyed entries.
        foreach (WeaponBase w in GameManager.GetInstance().weapon_list)//防止退出游戏后枪一直播放声音
        {
            DestroyImmediate(w.gameObject);
        }
        GameManager.GetInstance().weapon_list.Clear();


        // Each logout from a scene other than the main one adds a finished round. After two
        // in-game logouts the count reaches 2 and deleteDataAndSaveSource runs.
        if (SceneManager.GetActiveScene().name!= GlobalControll.Instance.mainScene) //玩家处于游戏中，按退出则表明一局游戏结束，连续两局后给与奖励
        {
            GlobalControll.Instance.continueTime++;
        }
        if (GlobalControll.Instance.continueTime >= 2)
        {
            GlobalControll.Instance.deleteDataAndSaveSource();
        }
        SceneManager.LoadScene(GlobalControll.Instance.mainScene);
        // LoadScene completes on the next frame, so the current Player can still be found and
        // destroyed here.
        if (GameObject.FindGameObjectWithTag("Player")!=null) //防止进入游戏后退出到登录界面时主角依然存在
        {
            Destroy(GameObject.FindGameObjectWithTag("Player"));
        }
    }
    public void onClickClose()
    {
        // DisAppear resumes the game before the hall checks are reopened.
        DisAppear();
        MainHallManager.Instance.openCheck(true);
    }
}
