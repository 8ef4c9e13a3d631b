/*
 * Wires the main menu at Start by child index: a game mode button opens a mode panel with single
 * and multi player buttons, a settings button opens a settings panel found under Control_UI, and
 * up and down buttons step a scrollbar. A button inside the HPPanel of Control_UI also opens the
 * same settings panel. Each handler plays the button click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainPanelProcess : MonoBehaviour
{

    Button button_gamemode;
    Button button_main_setting;

    GameObject background_panel_gamemode;
    GameObject panel_gamemode;

    GameObject background_panel_main_setting;
    GameObject panel_main_setting;

    Button button_mode_single;
    Button button_mode_multi;


    Button button_show_up;
    Button button_show_down;

    Scrollbar scrollbar_show;


    void Start()
    {

        // Children 3, 4, 6 and 1 of this object must hold these controls; a reordered hierarchy
        // breaks the lookups.
        button_gamemode = transform.GetChild(3).GetComponent<Button>();
        button_gamemode.onClick.AddListener(PushGameModePanel);

        button_main_setting = transform.GetChild(4).GetComponent<Button>();
        button_main_setting.onClick.AddListener(PushMainPanelSettingPanel);


        // GameObject.Find sees only active objects, so Control_UI must be active when Start runs;
        // the settings panel itself may be inactive, since Transform.Find also reaches inactive
        // children.
        background_panel_main_setting = GameObject.Find("Control_UI").transform.Find("Canvas/MainPanelSettingPanel").gameObject;

        GameObject.Find("Control_UI").transform.Find("Canvas/HPPanel").GetChild(1).GetChild(0).GetComponent<Button>().onClick.AddListener(PushMainPanelSettingPanel);


        background_panel_gamemode = transform.GetChild(6).gameObject;
        panel_gamemode = background_panel_gamemode.transform.GetChild(0).gameObject;
        button_mode_single = panel_gamemode.transform.GetChild(0).GetComponent<Button>();
        button_mode_multi = panel_gamemode.transform.GetChild(1).GetComponent<Button>();
        button_mode_single.onClick.AddListener(SingleGameModeRequest);
        button_mode_multi.onClick.AddListener(MultiGameModeRequest);

        button_show_up = transform.GetChild(1).GetChild(0).GetComponent<Button>();
        button_show_down = transform.GetChild(1).GetChild(1).GetComponent<Button>();
        scrollbar_show = transform.GetChild(1).GetChild(2).GetChild(1).GetComponent<Scrollbar>();
        button_show_up.onClick.AddListener(ScrollBarValueInc);
        button_show_down.onClick.AddListener(ScrollBarValueDeC);

    }

    public void ScrollBarValueInc()
    {
        // The scrollbar clamps to 0..1: from 0, one press gives 0.7 and a second gives 1, which is
        // what the log shows.
        scrollbar_show.value += 0.7f;
        Debug.Log(scrollbar_show.value);
        UIManager.instance.playMusicButtonClick();
    }
    public void ScrollBarValueDeC()
    {
        scrollbar_show.value -= 0.7f;
        Debug.Log(scrollbar_show.value);
        UIManager.instance.playMusicButtonClick();
    }

    public void PushMainPanelSettingPanel()
    {
        // Opening is only SetActive(true); calling it while the panel is already open changes
        // nothing but the sound.
        background_panel_main_setting.SetActive(true);
        UIManager.instance.playMusicButtonClick();
    }

    public void SingleGameModeRequest()
    {
        Debug.Log("单人模式请求");
        UIManager.instance.playMusicButtonClick();
    }

    public void MultiGameModeRequest()
    {
        UIManager.instance.playMusicButtonClick();
        Debug.Log("多人模式请求");

    }

    public void PushGameModePanel()
    {
        Debug.Log("呼出游戏模式选择界面");
        background_panel_gamemode.SetActive(true);
        UIManager.instance.playMusicButtonClick();
    }

    void Update()
    {
    }
}
