/*
 * In-game main panel. It shows the source total on Init, plays the main-scene music on Appear, and
 * mirrors the local player's HP, shield, energy, coins and source once HPPanelShow has enabled the
 * coin and HP areas. Binding subscribes UIShow to the player's onValueChanged and ReBinding
 * removes it. Each UIShow runs Initialize again to look up the widgets before writing them.
 */
using UnityEngine;
using UnityEngine.UI;
using X.UI;



public class UIMainPanel : UIBase {
    Text role_HP;
    Text role_Shield;
    Text role_Enegy;
    PlayerBase pro;
    Slider slider_hp;
    Slider slider_shield;
    Slider slider_enegy;
    Text coin;
    Text source;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);

        showPlayerSource();
    }
    Transform hpPanel;
    public override void Appear()
    {
        base.Appear();
        AudioSingleton<MusicMgr>.Instance.PlayBg(MusicType.BGM.mainScene, false);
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

    public void onClickSet()
    {
        UISetPanel ui = X.Tools.XSingleton<XUIManager>.Instance.GetUI<UISetPanel>();
        ui.Init(null);
        ui.Appear();
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.button, true, 1f);
    }
    public void showPlayerSource()
    {
        transform.Find("YuanText").GetComponent<Text>().text = GlobalControll.Instance.getSource()+string.Empty;
    }


    public void HPPanelShow()
    {
        transform.Find("Coin").gameObject.SetActive(true);
        transform.Find("HPPanel").gameObject.SetActive(true);
        Initialize();
    }
    public void Initialize()
   {
        // The panel may exist either as a spawned clone or as a scene object, so both paths are
        // tried. If neither is found, reading .transform on the null result throws. The lookup is
        // scene-wide, so the first match is used.
        if(GameObject.Find("UICanvas/UIMainPanel(Clone)")!=null)
        {
            hpPanel = GameObject.Find("UICanvas/UIMainPanel(Clone)/HPPanel").transform;
        }else
        {
            hpPanel = GameObject.Find("UICanvas/UIMainPanel/HPPanel").transform;
        }
        // Child order matches the HP panel: 0 HP, 1 shield and 2 energy, each with its label as
        // third child. The coin and source texts are siblings of HPPanel.
        slider_hp = hpPanel.GetChild(0).GetComponent<Slider>();
        slider_enegy = hpPanel.GetChild(2).GetComponent<Slider>();
        slider_shield = hpPanel.GetChild(1).GetComponent<Slider>();
        role_HP = hpPanel.GetChild(0).GetChild(2).GetComponent<Text>();
        role_Enegy = hpPanel.GetChild(2).GetChild(2).GetComponent<Text>();
        role_Shield = hpPanel.GetChild(1).GetChild(2).GetComponent<Text>();
        coin=hpPanel.parent.Find("Coin/Text").GetComponent<Text>();
        source = hpPanel.parent.Find("YuanText").GetComponent<Text>();


    }

    public void Binding()
    {
        pro = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>();
        pro.onValueChanged += UIShow;
    }

    public void ReBinding()
    {
        pro.onValueChanged -= UIShow;
    }

    public void UIShow(int value)
    {
        // The argument is unused. Initialize runs first so the widgets are set even if HPPanelShow
        // was never called. Max values are written before values so the sliders do not clamp
        // against an older max.
        Initialize();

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
    public void showEnergyLockImg(bool isTrue)
    {
        // This lookup goes through this panel's own transform, unlike Initialize, which searches
        // the whole scene.
        transform.Find("HPPanel").Find("EnegyLock").gameObject.SetActive(isTrue);
    }

}
