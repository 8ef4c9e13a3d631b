/*
 * Scene-wide UI controller: Awake stores the instance in a static field, and most methods reach
 * panels by path under the Control_UI object through getUIPanel, keyed by UIEvent.
 * registPanelBtnAndText has to run once before the fight-settle, settings and debug members it
 * caches are used, since it finds their Text, Button and Slider children, hooks listeners and
 * loads saved audio settings. Audio volumes and mute flags are kept in CryptoPrefs under bgMute,
 * bgVolume, effectMute and effectVolume and pushed to MusicMgr. Coroutines handle timed steps such
 * as the intro movie, damage popups, skill cooldown and the pass panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using X.Tools;
using X.UI;

public class UIManager : ManagerBase
{
    public static UIManager instance;

    /// <summary>
    /// getUIPanel switches on the member's name as a string, so renaming a member means changing
    /// its case label too.
    /// </summary>
    public enum UIEvent
    {
        getRolePanel,
        getSelectRolePanel,
        getFightSettlePanel,
        getHPPanel,
        getMiniMapPanel,
        getPlayerControllPanel,
        getPassPanel,

        getBackGround,
        getMainPanel,
        getChooseRolePanelBackGround,
        getCountDownBackGround,

        getHandleButton,
        getMainPanelSettingPanel
    }
    /// <summary>
    /// These static labels and the slider and Text fields below must hold components before UIShow
    /// runs.
    /// </summary>
    static Text role_HP;
    static Text role_Shield;
    static Text role_Enegy;
    PlayerBase pro;
    Slider slider_hp;
    Slider slider_shield;
    Slider slider_enegy;
    Text coin;
    Text source;

    Button role_skill_button;

    /// <summary>
    /// These static panels must be set before CountDown, PushErrorPanel or the loading methods run,
    /// as each calls SetActive on them directly.
    /// </summary>
    public static GameObject ErrorPanel;

    public static GameObject LoadingPanel;

    public static GameObject CountDownPanel;

    public GameObject TipPanel;
    public Text TipText;

    Image skill_mask;
    Transform UICanvas;



    /// <summary>
    /// Fight-settle fields, filled by registPanelBtnAndText from children 0 to 5 of the panel's
    /// first child.
    /// </summary>
    Text Section;
    Text Time;
    Text Kill;
    Text Source;
    Text Coin;
    Button BackBtn;


    public string version="1.0";




    Button effectBtn;
    Button bgBtn;
    Slider effectSd;
    Slider soundSd;


    /// <summary>
    /// Guards registPanelBtnAndText so its lookups and listeners happen only once.
    /// </summary>
    bool isRegist = false;

    Button PassBtn;
    bl_HUDText HUDRoot;
    public bool debug;
    /// <summary>
    /// Running damage total for lastHudObj; onShowHud adds to it and AddDamage clears it.
    /// </summary>
    int damage;
    GameObject lastHudObj;
    private GameObject game;
    private GameObject debugObj;
    private bool isActive;
    /// <summary>
    /// Handle of the intro coroutine, kept so the skip button can stop it.
    /// </summary>
    private Coroutine firstLoadMovieRoutine;

    /// <summary>
    /// 倒计时组件赋值
    /// </summary>
    /// <param name="count"></param>
    public static void CountDown(float count)
    {
        CountDownPanel.SetActive(true);
        // The count is handed over through a static field of CountDownTest, not through a
        // component reference.
        CountDownTest.timer = count;
    }


    /// <summary>
    /// 错误信息推送
    /// </summary>
    /// <param name="error"></param>
    public static void PushErrorPanel(string error)
    {
        ErrorPanel.SetActive(true);
        // The message goes into the Text on the panel's first child's first child.
        ErrorPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = error;
    }
    /// <summary>
    /// 开启loading界面
    /// </summary>
    public void PushLoadingPanel()
    {
        LoadingPanel.SetActive(true);
    }

    /// <summary>
    /// 关闭loading界面
    /// </summary>
    public void PullLoadingPanel()
    {
        LoadingPanel.SetActive(false);
    }

    private void Awake()
    {
        // A later Awake replaces the static instance, so the last UIManager to wake is the one
        // reachable through it.
        instance = this;
    }

    private void Start()
    {
        // Found by name, so UICanvas must be active when Start runs.
        UICanvas = GameObject.Find("UICanvas").transform;
    }

    public void UIShow(int value)
    {
        // Reads the local player's stats and writes each as a slider value with its maximum as
        // maxValue, plus a current/max label; HP 80 of 100 reads 80/100.
        pro = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>();
        slider_hp.maxValue = pro.Role_HPMax;
        slider_enegy.maxValue = pro.Role_EnegyMax;
        slider_shield.maxValue = pro.Role_ShieldMax;
        slider_hp.value = pro.HP;
        slider_shield.value = pro.Role_Shield;
        slider_enegy.value = pro.Role_Enegy;
        role_HP.text = pro.HP + "/" + pro.Role_HPMax;
        role_Shield.text = pro.Role_Shield + "/" + pro.Role_ShieldMax;
        role_Enegy.text = pro.Role_Enegy + "/" + pro.Role_EnegyMax;
        coin.text = pro.Role_Coins.ToString();
        source.text = pro.Role_Sources.ToString();
    }

    public void RegistGameObject(string name, GameObject obj)
    {
        // sonMember is static, so the registry is shared by every UIManager; a name already
        // present keeps its first object and the new one is dropped.
        if (!sonMember.ContainsKey(name))
        {
            sonMember.Add(name, obj);
        }
    }

    public void UnRegistGameObject(string name)
    {
        if (sonMember.ContainsKey(name))
        {
            sonMember.Remove(name);
        }
    }

    public void SendMsg(MsgBase msg)
    {
        // Messages for this manager are handled here; all others go to MessageCenter for routing.
        if (msg.GetManager() == (int)ManagerType.UIManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MessageCenter.GetInstance().SendToMsg(msg);
        }
    }


    #region LOL
    private static Dictionary<string, int> hh;
    private static Dictionary<string, int> hi;

    private string toBinary(long i)
    {
        return System.Convert.ToString(i, 2);
    }


    /// <summary>
    /// Treats each set bit of i as an unlocked role and hides child 1 of that role's entry in both
    /// role lists. The string runs from the most significant bit, so bit k maps to child
    /// bits.Length - k: for i = 5 the bits are 101, giving children 3 and 1. Child 0 is never
    /// reached, as the index is at least 1.
    /// </summary>
    public void decode(long i)
    {
        string bits = toBinary(i);
        for (int k = 0; k < bits.Length; k++)
        {
            if (bits[k].ToString() == "1")
            {
                setActivePlayerLock(bits.Length - k);
                setActiveSelectRolePanelLock(bits.Length - k);
            }
        }

    }


    private void setActivePlayerLock(int num)
    {
        // GetChild throws when num is not below the content's child count.
        getUIPanel(UIEvent.getRolePanel).GetChild(num).GetChild(1).gameObject.SetActive(false);
    }

    private void setActiveSelectRolePanelLock(int num)
    {
        getUIPanel(UIEvent.getSelectRolePanel).GetChild(num).GetChild(1).gameObject.SetActive(false);
    }
    #endregion


    public void loadFirstMiniMap()
    {
        // Must run after the local player exists, since the minimap camera is parented to it.
        loadMiniMapPrefab();
        setActiveMiniMap(true);

    }

    public void setActiveMiniMap(bool state)
    {
        getUIPanel(UIEvent.getMiniMapPanel).gameObject.SetActive(state);
    }

    /// <summary>
    /// 创建小地图
    /// </summary>
    private void loadMiniMapPrefab()
    {
        // Each call spawns another minimap camera as a child of the local player, 10 units back on
        // z at unit scale, so it moves with the player.
        GameObject miniMap = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/MiniMapCamera"));
        miniMap.transform.SetParent(GameManager.LocalPlayerTransform);
        miniMap.GetComponent<Transform>().localPosition = new Vector3(0, 0, -10);
        miniMap.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// 控制开关
    /// </summary>
    /// <param name="state"></param>
    public void setActivePlayerControllUI(bool state)
    {
        getUIPanel(UIEvent.getPlayerControllPanel).gameObject.SetActive(state);
    }

    public void setActiveHPPanel(bool state)
    {
        getUIPanel(UIEvent.getHPPanel).gameObject.SetActive(state);
    }

    /// <summary>
    /// 控制通关界面
    /// </summary>
    /// <param name="state"></param>
    public void setActiveFightSettlePanel(bool state)
    {
        getUIPanel(UIEvent.getFightSettlePanel).gameObject.SetActive(state);
    }


    /// <summary>
    /// 找到不同场景控制器之后，通过对应Script的组件赋值
    /// </summary>
    public void registPanelBtnAndText()
    {
        // Children of the fight-settle and settings panels are found by index, so reordering them
        // in the hierarchy changes what these fields point at.
        if (!isRegist)
        {
            Section = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(0).GetComponent<Text>();
            Time = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(1).GetComponent<Text>();
            Kill = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(2).GetComponent<Text>();
            Source = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(3).GetComponent<Text>();
            Coin = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(4).GetComponent<Text>();
            BackBtn = getUIPanel(UIEvent.getFightSettlePanel).GetChild(0).GetChild(5).GetComponent<Button>();
            BackBtn.onClick.AddListener(btnFightSettleBack);


            effectBtn = getUIPanel(UIEvent.getMainPanelSettingPanel).GetChild(0).GetChild(0).GetComponent<Button>();
            bgBtn = getUIPanel(UIEvent.getMainPanelSettingPanel).GetChild(0).GetChild(1).GetComponent<Button>();
            effectSd = getUIPanel(UIEvent.getMainPanelSettingPanel).GetChild(0).GetChild(0).GetChild(0).GetComponent<Slider>();
            soundSd = getUIPanel(UIEvent.getMainPanelSettingPanel).GetChild(0).GetChild(1).GetChild(0).GetComponent<Slider>();

            effectBtn.onClick.AddListener(onClickEffectBtn);
            bgBtn.onClick.AddListener(onClickBGBtn);
            // initSettingPanel reads soundSd and effectSd, so it has to come after they are
            // assigned above.
            initSettingPanel();

            // debugMessage assigns debugObj, which the setDebugPanel methods use.
            debugMessage();
            isRegist = true;
        }

    }

    public void btnFightSettleBack()
    {
        setActiveFightSettlePanel(false);
    }

    public void setValueFightSettlePanel(int progress,int clearancetime,int killnum,int goldcoin,int sourcecoin)
    {
        // Needs registPanelBtnAndText to have run first, as these Text fields are null until then.
        Section.text = setSection(progress);
        Time.text = setTime(clearancetime);
        Kill.text = setKill(killnum);
        Source.text = setSource(sourcecoin);
        Coin.text = setCoin(goldcoin);

    }


    private string setSection(int progress)
    {

        // Groups progress into stages of five: 7 gives 2-2, 10 gives 2-5, 0 gives 0-5.
        return progress % 5 == 0 ? (progress/5)+"-"+5 : (1+(progress / 5)) + "-" + (progress % 5 == 0 ? 5 : progress % 5);
    }

    private string setTime(int clearancetime)
    {
        // Formats seconds as hh:mm:ss with each part padded to two digits: 3725 gives 01:02:05;
        // 100 hours or more print in full.
        return (clearancetime / 3600 < 10 ? "0" + clearancetime / 3600 : clearancetime / 3600 + "" ) + ":"
            + (clearancetime / 60 % 60 < 10 ? "0" + clearancetime / 60 % 60 : (clearancetime / 60 % 60) + "" )  + ":" 
            + (clearancetime % 60 < 10 ? "0" + clearancetime % 60 : (clearancetime % 60) + "" ); 
    }

    private string setKill(int killnum)
    {

        return killnum + "";
    }
    private string setSource(int sourcecion)
    {
        return sourcecion + "";
    }
    private string setCoin(int coin)
    {
        return coin + "";
    }

    public void setActivePassPanel(bool state)
    {
        getUIPanel(UIEvent.getPassPanel).gameObject.SetActive(state);

    }

    public void setValuePassPanel()
    {
        // The hero key is the sprite name up to the first underscore; a sprite named mori_3 gives
        // mori.
        string[] s = GameManager.LocalPlayerTransform.GetComponent<SpriteRenderer>().sprite.name.Split('_');

        PassPanelAnimation.setHeroAni(s[0]);

        // The pass button is child 1 of the pass panel.
        PassBtn = getUIPanel(UIEvent.getPassPanel).GetChild(1).GetComponent<Button>();

        // The listener of an earlier call is removed, so the button keeps one.
        PassBtn.onClick.RemoveAllListeners();
        PassBtn.onClick.AddListener(delegate() {
            setActivePassPanel(false);
            setActiveFightSettlePanel(true);
        });
    }



    public Transform getUIPanel(UIEvent panelName)
    {
        // key starts as the root object's name; if the switch matches nothing it stays so, and
        // only the error is logged before the lookup.
        string key = "Control_UI";

        GameObject controlpanel = GameObject.Find(key);

        // getPlayerControllPanel and getHandleButton both resolve to Canvas/HandleButton.
        switch (panelName.ToString())
        {
            case "getRolePanel":
                key = "Canvas/MainPanel/RolePanel/ShowScrollView/Viewport/Content";
                break;
            case "getSelectRolePanel":
                key = "Canvas/ChooseRolePanelBackGround/ChooseRolePanel/RolePanel/Scroll View/Viewport/Content";
                break;
            case "getFightSettlePanel":
                key = "Canvas/FightSettlePanel";
                break;
            case "getHPPanel":
                key = "Canvas/HPPanel";
                break;
            case "getMiniMapPanel":
                key = "Canvas/MiniMapPanel";
                break;
            case "getPlayerControllPanel":
                key = "Canvas/HandleButton";
                break;
            case "getPassPanel":
                key = "Canvas/PassPanel";
                break;
            case "getCountDownBackGround":
                key = "Canvas/CountDownBackGround";
                break;
            case "getBackGround":
                key = "Canvas/BackGround";
                break;
            case "getMainPanel":
                key = "Canvas/MainPanel";
                break;
            case "getChooseRolePanelBackGround":
                key = "Canvas/ChooseRolePanelBackGround";
                break;
            case "getHandleButton":
                key = "Canvas/HandleButton";
                break;
            case "getMainPanelSettingPanel":
                key = "Canvas/MainPanelSettingPanel";
                break;
            default:
                Debug.LogError("panel  select error!!!");
                break;
        }

        // Control_UI is searched again on each call; an inactive root or a missing path gives null
        // here and throws.
        return controlpanel.transform.Find(key).transform;
    }



    public void offBackGroundPanel()
    {
        getUIPanel(UIManager.UIEvent.getBackGround).gameObject.SetActive(false);
    }



    public void isFirstLogin(bool isFirst)
    {
        // A first login plays the intro movie before the main music; otherwise the main music
        // starts at once.
        if (isFirst)
        {
            showFirstLoadMoviePanel();
        }
        else
        {
            playMusicMainPanel();
        }
    }

    private void showFirstLoadMoviePanel()
    {
        // Background music stays silent while the intro plays. The slider value is restored when
        // the intro ends or is skipped, unless the music is saved as muted.
        AudioSingleton<MusicMgr>.Instance.BgVolume = 0;
        GameObject.Find("Control_UI").transform.Find("Canvas/FirstLoadMovie").gameObject.SetActive(true);
        GameObject.Find("Control_UI").transform.Find("Canvas/FirstLoadMovie/skipBtn").GetComponent<Button>().onClick.AddListener(onClickSkipBtn);
        firstLoadMovieRoutine = StartCoroutine(showFirstLoadMovie());
    }


    private void onClickSkipBtn()
    {
        if (firstLoadMovieRoutine != null)
        {
            // Stopping the coroutine keeps its own teardown from running a second time after the
            // skip.
            StopCoroutine(firstLoadMovieRoutine);
            firstLoadMovieRoutine = null;
        }
        // DestroyImmediate removes the panel this frame, so a later Find for it returns null.
        DestroyImmediate(GameObject.Find("Control_UI").transform.Find("Canvas/FirstLoadMovie").gameObject);
        // Reads soundSd, so registPanelBtnAndText must have run by the time the intro ends or is
        // skipped.
        AudioSingleton<MusicMgr>.Instance.BgVolume = CryptoPrefs.GetInt("bgMute", 0) == 1 ? 0 : soundSd.value;
        playMusicMainPanel();
    }

    IEnumerator showFirstLoadMovie()
    {
        // After 52 seconds the intro closes by itself with the same steps as the skip button.
        yield return new WaitForSeconds(52f);
        DestroyImmediate(GameObject.Find("Control_UI").transform.Find("Canvas/FirstLoadMovie").gameObject);
        AudioSingleton<MusicMgr>.Instance.BgVolume = CryptoPrefs.GetInt("bgMute", 0) == 1 ? 0 : soundSd.value;
        playMusicMainPanel();
    }

    /// <summary>
    /// 音乐播放
    /// </summary>
    public void playMusicMainPanel()
    {
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.mainScene,false);
    }

    public void playMusicMap()
    {
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.map_desert, false);
    }

    public void playMusicButtonClick()
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button, true,1);
    }

    public void playMusicPlayerHurt(GameObject player, int state)
    {
        string[] s = player.GetComponent<SpriteRenderer>().sprite.name.Split('_');
        // The key joins the sprite name's prefix with state: 0 picks an injured sound and 1 a
        // death sound, so fenghuang with state 1 plays girl_dead. Any other prefix or state logs
        // an error and falls back to boy_injured.
        switch (s[0] + state)
        {
            case "mori0":
            case "tezhongbing0":
            case "zhiliao0":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.boy_injured, true, 1);
                break;
            case "mori1":
            case "tezhongbing1":
            case "zhiliao1":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.boy_dead, true, 1);
                break;
            case "Christian0":
            case "fenghuang0":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.girl_injured, true, 1);
                break;
            case "Christian1":
            case "fenghuang1":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.girl_dead, true,1);
                break;
            default:
                Debug.LogError("error player sex !!!");
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.boy_injured, true, 1);
                break;
        }
    }


    public void onShowHud(GameObject go, int hudVaule)
    {
        // The HUDText root is looked up once and then cached.
        if (HUDRoot == null)
        {
            HUDRoot = GameObject.Find("HUDText").GetComponent<bl_HUDText>();
        }
        // Positive values are damage shown in red, negative ones healing shown in green with the
        // sign flipped, so -20 shows +20; zero shows nothing but still becomes lastHudObj.
        if (hudVaule > 0)
        {
            // Hits on the same object as the last call add to the total: 10 then 5 shows -15. Each
            // such repeat starts AddDamage, which sets the total to 0 a second later, and a new
            // object restarts the total at its own value.
            if (go == lastHudObj)
            {
                damage += hudVaule;
                StartCoroutine(AddDamage());
            }
            else
            {
                damage = hudVaule;
            }
            StartCoroutine(HighLight(go));
            // The popup shows the running total, not only this hit.
            HUDRoot.NewText("-" + damage, go.transform, Color.red, 55, damage / 2, 1, 1, bl_Guidance.Up);
        }
        else if (hudVaule < 0)
        {
            HUDRoot.NewText("+" + hudVaule * -1, go.transform, Color.green, 55, 1, 1, 1, bl_Guidance.Up);
        }
        lastHudObj = go;
    }

    IEnumerator AddDamage()
    {
        yield return new WaitForSeconds(1);
        damage = 0;
    }

    /// <summary>
    /// 开关
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    IEnumerator HighLight(GameObject go)
    {
        // Adds the effect the first time an object is hit and re-enables it afterwards.
        if (go.GetComponent<_2dxFX_Additive>() == null)
        {
            go.AddComponent<_2dxFX_Additive>();
        }
        else
        {
            go.GetComponent<_2dxFX_Additive>().enabled = true;
        }

        yield return new WaitForSeconds(0.2f);

        // After 0.2 seconds it is disabled rather than removed, ready for the next hit.
        go.GetComponent<_2dxFX_Additive>().enabled = false;
    }


    /// <summary>
    /// debug
    /// </summary>
    public void debugMessage()
    {
        // debugObj is only assigned with debug set; the button listener is only wired then, and
        // setDebugPanelPlayer and setDebugPanelMap check the same flag.
        if (debug)
        {
            game = GameObject.Find("Control_UI");
            debugObj = game.transform.Find("Canvas/Debug").gameObject;
            debugObj.SetActive(true);

            debugObj.transform.GetChild(0)
                .GetChild(1).GetComponent<Button>()
                .onClick.AddListener(onclickDebugBtn);
        }
    }

    public void onclickDebugBtn()
    {
        // Each click flips the panel and rewrites the version label from the version field.
        isActive = !isActive;
        debugObj.transform.GetChild(0).GetChild(0).gameObject.SetActive(isActive);

        debugObj.transform.GetChild(0)
            .GetChild(0).GetChild(0).GetComponent<Text>().text = "版本号："+version;
    }

    public void setDebugPanelPlayer(string name)
    {
        if (debug)
        {
            Text playerName = debugObj.transform.GetChild(0)
               .GetChild(0).GetChild(1).GetComponent<Text>();
            // Appends rather than replaces, so each call adds another uid entry.
            playerName.text += "uid:" + name + " ";
        }
    }

    public void setDebugPanelMap()
    {
        if (debug)
        {
            StartCoroutine(debugMap());
        }
    }

    IEnumerator debugMap()
    {
        // Waits half a second before reading the first child of MapPos as the current map name.
        yield return new WaitForSeconds(0.5f);
        Text mapName = debugObj.transform.GetChild(0)
               .GetChild(0).GetChild(2).GetComponent<Text>();
        mapName.text = "当前地图：" + GameObject.Find("MapPos").transform.GetChild(0).name;
    }

    public void PushFinishPanel()
    {
        // The tip panel hides itself after one second; each call starts its own timer.
        TipPanel.SetActive(true);
        StartCoroutine(DoFinishPanel());
    }

    IEnumerator DoFinishPanel()
    {
        yield return new WaitForSeconds(1);
        TipPanel.SetActive(false);
    }


    public void onClickBGBtn()
    {
        // The parent's current sprite decides the toggle: the sprite named yinyue leads to mute,
        // any other to unmute.
        if (bgBtn.GetComponentInParent<Image>().sprite.name == "yinyue")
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
        // Same toggle for effects, keyed on the sprite named yinxiao.
        if (effectSd.GetComponentInParent<Image>().sprite.name == "yinxiao")
        {
            setSettingPanelEffectMute();

        }
        else
        {
            setSettingPanelEffectNoMute();

        }
    }



    private float getValueSoundSd()
    {
        return soundSd.value;
    }

    private float getValueEffectSd()
    {
        return effectSd.value;
    }

    public void setEffectSd()
    {
        // A slider at or below 0.005 counts as muted; above it the slider value becomes the
        // volume.
        if (getValueEffectSd() <= 5/1000f)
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
        // Same 0.005 threshold as setEffectSd, for background music.
        if (getValueSoundSd() <= 5/1000f)
        {

            setSettingPanelBgMute();

        }
        else
        {
            setSettingPanelBgNoMute();
        }
    }



    /// <summary>
    /// Mute zeroes the live volume, swaps the icon and saves flag 1 along with the current slider
    /// value, so the level is kept for unmuting.
    /// </summary>
    private void setSettingPanelBgMute()
    {
        AudioSingleton<MusicMgr>.Instance.BgVolume = 0;
        soundSd.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("res/UI/UI/主界面导出文件/设置/jingyin1");
        setInitBgVolume(1);
    }
    private void setSettingPanelBgNoMute()
    {
        // Unmute takes the volume from the slider and saves flag 0.
        AudioSingleton<MusicMgr>.Instance.BgVolume = getValueSoundSd();
        soundSd.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("res/UI/UI/主界面导出文件/设置/yinyue");
        setInitBgVolume(0);
    }
    private void setSettingPanelEffectMute()
    {
        AudioSingleton<MusicMgr>.Instance.EffectVolmue = 0;
        effectSd.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("res/UI/UI/主界面导出文件/设置/yinxiao2");
        setInitEffectVolume(1);
    }
    private void setSettingPanelEffectNoMute()
    {
        AudioSingleton<MusicMgr>.Instance.EffectVolmue = getValueEffectSd();
        effectSd.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("res/UI/UI/主界面导出文件/设置/yinxiao");
        setInitEffectVolume(0);
    }

    private void setSettingPanelBgSlider(float volume)
    {

        soundSd.value = volume;
    }
    private void setSettingPanelEffectSlider(float volume)
    {
        effectSd.value = volume;
    }



    /// <summary>
    /// Writes both keys together, as initSettingPanel and setFirstMusic act only when both exist.
    /// </summary>
    private void setInitBgVolume(int mute)
    {
        CryptoPrefs.SetInt("bgMute", mute);
        CryptoPrefs.SetFloat("bgVolume", getValueSoundSd());
    }

    private void setInitEffectVolume(int mute)
    {
        CryptoPrefs.SetInt("effectMute",mute);
        CryptoPrefs.SetFloat("effectVolume", getValueEffectSd());
    }

    private void initSettingPanel()
    {
     if(CryptoPrefs.HasKey("bgMute")&& CryptoPrefs.HasKey("bgVolume"))
        {
            // The slider is set before the mute choice, so the unmute branch reads the saved
            // volume and saves it back.
            setSettingPanelBgSlider(CryptoPrefs.GetFloat("bgVolume", 0f));
            if (CryptoPrefs.GetInt("bgMute", 0) == 1)
            {
                setSettingPanelBgMute();
            }
            else
            {
                setSettingPanelBgNoMute();
            }
        }

     if(CryptoPrefs.HasKey("effectMute") && CryptoPrefs.HasKey("effectVolume"))
        {
            setSettingPanelEffectSlider(CryptoPrefs.GetFloat("effectVolume", 0f));
            if (CryptoPrefs.GetInt("effectMute", 0) == 1)
            {
                setSettingPanelEffectMute();
            }
            else
            {
                setSettingPanelEffectNoMute();
            }
        }

    }

    public void setHandleControlGunPic(Sprite sprite)
    {
        // The handle panel is looked up by path under UICanvas on each call.
        GameObject.Find("UICanvas/UIHandlePanel")
            .transform.Find("ExchangeButton/WeaponImage").GetComponent<Image>().sprite = sprite;
        // The label shows the current weapon's Weapon_EnegyCon value.
        GameObject.Find("UICanvas/UIHandlePanel")
            .transform.Find("ExchangeButton/WeaponText").GetComponent<Text>().text = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.GetComponent<WeaponBase>().Weapon_EnegyCon+"";
    }

    public void SkillCDCon()
    {
        StartCoroutine(SkillCD());
    }
    /// <summary>
    /// Fills the skill mask once a frame by the time passed, over Role_CD seconds. When cd is 0 or
    /// less, the loop is skipped and the button is enabled right away.
    /// </summary>
    IEnumerator SkillCD()
    {
        float cd = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_CD;
        skill_mask.color = new Color32(191, 172, 143, 255);
        skill_mask.fillAmount = 0;
        // With cd of 2, fill rises by deltaTime / 2 each frame until it nears 1.
        for (float i = 0; i < cd; i += UnityEngine.Time.deltaTime)
        {
            skill_mask.fillAmount = i / cd;
            yield return null;
        }
        role_skill_button.interactable = true;
        skill_mask.color = new Color32(245, 200, 5, 255);


    }


    public void setFirstMusic()
    {
        // Applies saved volumes straight to MusicMgr without touching the sliders, so it works
        // before registPanelBtnAndText; a pair with a missing key leaves that volume as it is.
        if (CryptoPrefs.HasKey("bgMute") && CryptoPrefs.HasKey("bgVolume"))
        { if (CryptoPrefs.GetInt("bgMute", 0) == 1)
            {
                AudioSingleton<MusicMgr>.Instance.BgVolume = 0;

            }
            else
            {
                AudioSingleton<MusicMgr>.Instance.BgVolume = CryptoPrefs.GetFloat("bgVolume", 0f);

            }
        }
        if(CryptoPrefs.HasKey("effectMute")&& CryptoPrefs.HasKey("effectVolume"))
        {
            if(CryptoPrefs.GetInt("effectMute", 0) == 1)
            {
                AudioSingleton<MusicMgr>.Instance.EffectVolmue = 0;
            }
            else
            {
                AudioSingleton<MusicMgr>.Instance.EffectVolmue = CryptoPrefs.GetFloat("effectVolume", 0f);
            }
        }
    }


    public void showPassPanel()
    {
        StartCoroutine(pass());
    }

    private IEnumerator pass()
    {
        // Waits 2.6 seconds, then sets up and shows the UIPassPanel from XUIManager.
        yield return new WaitForSeconds(2.6f);

        UIPassPanel uI = XSingleton<XUIManager>.Instance.GetUI<UIPassPanel>();
        uI.Init(null);
        uI.Appear();
    }



    /// <summary>
    /// 声响
    /// </summary>
    private static Dictionary<string, GameObject> sonMember = new Dictionary<string, GameObject>();



}
