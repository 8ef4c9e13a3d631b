/*
 * Role detail panel. Init receives a role name, and that name selects same-named children under
 * the title, the role list and the property area. Appear looks up the role's id and cost, shows
 * the balance, and turns on either Go or Unlock. Unlocking spends the balance through
 * GlobalControll. The trial and ad buttons request reward videos, and closing hides the role and
 * reopens the hall.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using X.Tools;
using X.UI;

public class UIRoleMessage : UIBase
{
    private string hitName;
    private Transform nameText;
    private Transform roleList;
    private Transform roleProperty;
    private GameObject go;
    private GameObject unLock;
    private int roleNum;
    private GameObject source;
    private GameObject btn;
    private int roleCost;
    private Transform tip;
    private GameObject ad;
    private GameObject tryOut;
    private bool isRegister=false;

    public override void Init(params object[] parameters)
    {
        base.Init(parameters);
        // register must run before Appear because it fills the child references that every later
        // method uses.
        register();
        MainHallManager.Instance.openCheck(false);
        // parameters must hold at least one element; its text is the child name looked up in each
        // area.
        hitName = parameters[0].ToString();
    }
    public override void Appear()
    {
        base.Appear();
        showRole();
        showSource();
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
    void register()
    {
        if (isRegister == false)
        {
            nameText = transform.Find("top/NameText");
            roleList = transform.Find("left/RoleList");
            roleProperty = transform.Find("right");
            go = transform.Find("down/Go").gameObject;
            unLock = transform.Find("down/Unlock").gameObject;
            source = transform.Find("Source/Text").gameObject;
            tip = transform.Find("tip");
            ad = transform.Find("down/AD").gameObject;
            tryOut = transform.Find("down/TryOut").gameObject;
        }
    }
    bool isLock() //所选角色是否解锁
    {
        // Returns GlobalControll.isUnlock, so true means the role is already unlocked.
        return GlobalControll.Instance.isUnlock(roleNum);
    }
    void lockStage() //是否显示解锁按钮
    {
        if (isLock() == true)
        {
            unLock.SetActive(false);
            ad.SetActive(false);
            // btn records which button showRole(bool) toggles, so lockStage must run before
            // showRole(true).
            btn = go;
        }
        else
        {
            btn = unLock;
            go.SetActive(false);
            ad.SetActive(true);
            unLock.gameObject.SetActive(true);
            unLock.transform.Find("Cost").GetComponent<Text>().text = roleCost + "";
        }
    }
    void showRole()
    {
        roleNum = GlobalControll.Instance.getRoleID(hitName);
        roleCost = GlobalControll.Instance.getRoleCost(hitName);
        showSource();
        lockStage();
        showRole(true);
    }
    void showRole(bool active)
    {
        nameText.Find(hitName).gameObject.SetActive(active);
        roleList.Find(hitName).gameObject.SetActive(active);
        roleProperty.Find(hitName).gameObject.SetActive(active);
        roleList.Find(hitName).GetComponent<Animator>().SetBool("lock", isLock());
        btn.gameObject.SetActive(active);
    }
    public void showSource()
    {
        source.GetComponent<Text>().text = GlobalControll.Instance.getSource() + "";
    }
    public void onClickGo()
    {
        onClickBack();
        MainHallManager.Instance.LoadRole();
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.sure_select, true, 1f);
    }
    public void onClickUnLock()
    {
        // Buying needs a balance at least equal to the cost; otherwise only the tip object is
        // shown.
        if (GlobalControll.Instance.getSource()>=roleCost)
        {
            onClickCharge();
        }
        else
        {
            tip.gameObject.SetActive(true);
        }
    }
    public void onClickCharge()
    {
        tip.gameObject.SetActive(false);
        go.gameObject.SetActive(true);
        unLock.gameObject.SetActive(false);
        ad.gameObject.SetActive(false);
        showSource();
      
        // Saves the reduced balance together with a one-bit value for the role, 2 to the power
        // roleNum - 1: role 1 gives 1, role 3 gives 4.
        GlobalControll.Instance.saveSourceAndRoleData(GlobalControll.Instance.getSource() -roleCost , (int)Mathf.Pow(2, roleNum - 1));
       
        showSource();
        roleList.Find(hitName).GetComponent<Animator>().SetBool("lock", isLock());
        UIMainPanel uimain = XSingleton<XUIManager>.Instance.GetUI<UIMainPanel>();
        uimain.Init(null);
        GlobalControll.Instance.initHall();
    }
    public void onClickCancel()
    {
        tip.gameObject.SetActive(false);
    }

    public void onClickTryOut()
    {
        tryOut.gameObject.SetActive(true);
    }
    public void onClickTryOutCancel()
    {
        tryOut.gameObject.SetActive(false);
    }
    public void onClickTrial()
    {
        admobdemo.Instance.showRewardVideo(admobdemo.rewardType.trial);
    }
    public void onReceivedTrial() //试用成功后所做动作
    {
        // The trial only sets the animator and shows Go. Nothing is saved, so isLock still reports
        // the role as locked.
        roleList.Find(hitName).GetComponent<Animator>().SetBool("lock", true);
        tryOut.gameObject.SetActive(false);
        go.gameObject.SetActive(true);
    }
    public void onClickAD()
    {
        admobdemo.Instance.showRewardVideo(admobdemo.rewardType.energy); //补充能源
    }
    public void onClickBack()
    {
        // Hides this role's children and the current button, so the next Init can show a different
        // role in the same panel.
        showRole(false);
        MainHallManager.Instance.openCheck(true);
        GlobalControll.Instance.initHall();
        DisAppear();
    }
}
