/*
 * Wires the role selection screen at Start: a ready button under this object, five character
 * buttons, and up and down buttons that step the role list's scrollbar, all but the first found by
 * path under the panel UIManager returns. Each character button passes its own fixed code to
 * ChangeRole, which compares it with the local player's role_type. Every handler plays the button
 * click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChooseRolePanel : MonoBehaviour
{
    /// <summary>
    /// Copy of the local player's role_type, refreshed on each ChangeRole call.
    /// </summary>
    private int RoleType;


    Button button_ready;
    Button chr_EndWarrior;
    Button chr_Phoenix;
    Button chr_Christina;
    Button chr_Gerald;
    Button chr_DrSmith;
    Button up;
    Button down;
    Scrollbar bar;

    // Use this for initialization
    void Start()
    {
        button_ready = transform.GetChild(0).GetChild(1).GetComponent<Button>();
        button_ready.onClick.AddListener(ReadyRequest);
        // Each Find path must match the hierarchy exactly; a renamed node makes Find return null,
        // GetComponent then throws, and the rest of Start does not run.
        chr_EndWarrior = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Viewport/Content/EndWarrior/CHR_EndWarrior").GetComponent<Button>();
        chr_Phoenix = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Viewport/Content/Phoenix/CHR_Phoenix").GetComponent<Button>();
        chr_Christina = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Viewport/Content/Christina/CHR_Christina").GetComponent<Button>();
        chr_Gerald = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Viewport/Content/Gerald/CHR_Gerald").GetComponent<Button>(); 
        chr_DrSmith = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Viewport/Content/Dr.Smith/CHR_Dr.Smith").GetComponent<Button>();
        // The codes differ only in their lowest bits; ChangeRole compares them with role_type as
        // whole ints.
        chr_EndWarrior.onClick.AddListener(() => ChangeRole(0b00000001000000000000000000000001));
        chr_Phoenix.onClick.AddListener(() => ChangeRole(0b00000001000000000000000000000010));
        chr_Christina.onClick.AddListener(() => ChangeRole(0b00000001000000000000000000000011));
        chr_Gerald.onClick.AddListener(() => ChangeRole(0b00000001000000000000000000000100));
        chr_DrSmith.onClick.AddListener(() => ChangeRole(0b00000001000000000000000000000101));
        up = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/UPButton").GetComponent<Button>();
        down = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/DownButton").GetComponent<Button>();
        bar = UIManager.instance.getUIPanel(UIManager.UIEvent.getChooseRolePanelBackGround).Find("ChooseRolePanel/RolePanel/Scroll View/Scrollbar").GetComponent<Scrollbar>();
        up.onClick.AddListener(onClickScrollBarUp);
        down.onClick.AddListener(onClickScrollBarDown);
    }

    void ReadyRequest()
    {
        Debug.Log("准备");
        UIManager.instance.playMusicButtonClick();
    }

    void ChangeRole(int type)
    {
        Debug.Log("ChangeRole");
        RoleType = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_type;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button);
        // A matching code returns here, and otherwise the method ends as well, so either way the
        // only effects are the refreshed RoleType and the sound.
        if (type == RoleType)
        {
            return;
        }
    }
    void onClickScrollBarUp()
    {
        // Scrollbar clamps value to 0..1, so one press from 0.5 lands on 1, one press from 0.2
        // lands on 0.9, and a second press stays at 1.
        bar.value += 0.7f;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button);
    }
    void onClickScrollBarDown()
    {
        bar.value -= 0.7f;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button);
    }
}
