/*
 * Shows the local player's HP, shield and energy as sliders with "current/max" labels. Initialize
 * caches the widgets by child index and runs from both Awake and Init. Binding subscribes UIShow
 * to the player's onValueChanged, so each change refreshes all three bars, and ReBinding removes
 * that handler. Binding must run before UIShow or ReBinding, since both use the player reference
 * it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using X.UI;

public class UIHPPanel : UIBase {
    Text role_HP;
    Text role_Shield;
    Text role_Enegy;
    PlayerBase pro;
    Slider slider_hp;
    Slider slider_shield;
    Slider slider_enegy;
    public override void Init(object[] parameters)
    {
        base.Init(parameters);
        Initialize();
  
    }
    public override void Appear()
    {
        base.Appear();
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

    // Use this for initialization
    void Start () {
  
    }

    void Awake()
    {
        Initialize();
    }

    public void Initialize()
    {
        // The children of the first child are 0 HP, 1 shield and 2 energy, and each bar's third
        // child is its label.
        slider_hp = transform.GetChild(0).GetChild(0).GetComponent<Slider>();
        slider_enegy = transform.GetChild(0).GetChild(2).GetComponent<Slider>();
        slider_shield = transform.GetChild(0).GetChild(1).GetComponent<Slider>();
        role_HP = transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<Text>();
        role_Enegy = transform.GetChild(0).GetChild(2).GetChild(2).GetComponent<Text>();
        role_Shield = transform.GetChild(0).GetChild(1).GetChild(2).GetComponent<Text>();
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

    /// <summary>
    /// The argument is ignored and every value is read again from the player. Max values are set
    /// before the values so a slider does not clamp a value against an older, smaller max.
    /// </summary>
    public void UIShow(int value)
    {
        slider_hp.maxValue = pro.Role_HPMax;
        slider_enegy.maxValue = pro.Role_EnegyMax;
        slider_shield.maxValue = pro.Role_ShieldMax;

        slider_hp.value = pro.HP;
        slider_shield.value = pro.Role_Shield;
        slider_enegy.value = pro.Role_Enegy;


        role_HP.text = pro.HP + "/" + pro.Role_HPMax;
        role_Shield.text = pro.Role_Shield + "/" + pro.Role_ShieldMax;
        role_Enegy.text = pro.Role_Enegy + "/" + pro.Role_EnegyMax;
    }

     
}
