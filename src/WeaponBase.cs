/*
 * Base class for weapons and shop items lying in a room. It holds the weapon's stats and gates
 * firing through timer and Weapon_FireRate. Each shot spends the local player's energy and leaves
 * the actual shot to CDFire in subclasses. When the local player enters its trigger, the attack
 * button is rebound to pick up or buy the item, and leaving restores the attack listeners.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using X.UI; using X.Tools; 
public class WeaponBase : ArticleBase
{
    private int weapon_ID;      //WeaponID
    private int weapon_typeID;
    public int Weapon_TypeID
    {
        get { return weapon_typeID; }
        set { weapon_typeID = value; }
    }

    public int Weapon_ID
    {
        get { return weapon_ID; }
        // Setting the ID reprices the item, and because GetPrice starts from the current
        // Weapon_Price, each set raises the price again.
        set {
            weapon_ID = value;
            GetPrice();
        }
    }

    private WeaponType weapon_style;
    public WeaponType Weapon_Style
    {
        get { return weapon_style; }
        set { weapon_style = value; }
    }

    private int weapon_damage;//武器伤害值
    public int Weapon_Damage
    {
        get { return weapon_damage; }
        set { weapon_damage = value; }
    }

    private int weapon_enegyCon;//武器每次开火的能量消耗
    public int Weapon_EnegyCon
    {
        get { return weapon_enegyCon; }
        set { weapon_enegyCon = value; }
    }

    private float weapon_critRate;//暴击几率
    public float Weapon_CritRate
    {
        get { return weapon_critRate; }
        set { weapon_critRate = value; }
    }

    private float weapon_deviationRate;//偏离几率
    public float Weapon_DeviationRate
    {
        get { return weapon_deviationRate; }
        set { weapon_deviationRate = value; }
    }

    //这个是武器独有子弹
    public string weapon_ownBul;

    private float weapon_fireRate;//开火速度
    public float Weapon_FireRate
    {
        get { return weapon_fireRate; }
        set { weapon_fireRate= value; }
    }

    protected Transform point;
    protected Transform point_01;
    protected Vector3 offset;
    private int subroom_id;
    public int Subroon_ID
    {
        get { return subroom_id; }
        set { subroom_id = value; }
    }

    public int Weapon_Price;//武器价格

    protected string bullet_;//当前武器子弹类型
    //======================================================
    //为标准枪械添加枪口火焰特效
    protected GameObject effect;
    /// <summary>
    /// Normal means the item is free to pick up and OnSale means it must be bought; the trigger
    /// handlers choose the button action from this.
    /// </summary>
    public WeaponState state;

    //计时器
    public float timer;

    #region  未完善枪械属性
    object[] attribute;
    #endregion
    void Awake()
    {
        attribute = new object[6];
    }
    // Use this for initialization
    void Start()
    {
        point = transform.GetChild(0);
    }
    public void Fire()//武器的开火方法
    {
        // The gap must strictly exceed Weapon_FireRate: with a rate of 0.5 and a last shot at
        // 10.0, a call at 10.4 does nothing and a call at 10.6 fires.
        if (Time.time - timer > Weapon_FireRate)
        {
            if (Weapon_Style == WeaponType.rangedAttack)//远程逻辑
            {
                //开启射击效果
                effect.SetActive(true);
            }
            //模块化射击过程
            CDFire(Weapon_CritRate);
            // Energy always comes from the local player's PlayerBase, and its setter clamps the
            // result at 0.
            GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Enegy -= Weapon_EnegyCon;
            //--------------------------------------------------------------------------------
            if (Weapon_Style == WeaponType.rangedAttack)//远程逻辑
            {
                //关闭射击效果
                Invoke("EffectClose", 0.1f);
            }
            timer = Time.time;
        }
    }
    protected void GunRecover(float time)//====枪械后座力实现===============
    {

        StartCoroutine(GunRec(time));
    }

    /// <summary>
    /// Moves the weapon toward point_01 in fixed steps, holds it there for time seconds, then moves
    /// it back to the parent's second child. Each step lerps from the current position by a growing
    /// fraction dur/time, which Lerp clamps at 1 on the last step.
    /// </summary>
    IEnumerator GunRec(float time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            transform.position = Vector2.Lerp(transform.position, point_01.position, dur / time);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(time);
        dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            transform.position = Vector2.Lerp(transform.position, transform.parent.GetChild(1).position, dur / time);
            yield return new WaitForFixedUpdate();
        }
        transform.position = transform.parent.GetChild(1).position;

    }
    //===========================================================

    //子弹偏差，
    public Quaternion OffsetQua(Quaternion baseQua, float angle)
    {
        // Keeps only the z rotation and adds a random spread, so an angle of 5 on a base of 90
        // gives a z between 85 and 95.
        return Quaternion.Euler(0, 0, baseQua.eulerAngles.z + Random.Range(-angle,angle));
    }
    void EffectClose()
    {
        effect.SetActive(false);
    }
    /// <summary>
    /// 此处为开枪UI界面响应
    /// </summary>
    #region 武器开火部分的Funcion list

    /// <summary>
    /// the fireing way of each weapon
    /// </summary>
    /// <param name="crit"></param>
    public virtual void CDFire(float crit)
    {

    }
    public virtual void FireEnd()
    {

    }
    /// <summary>
    /// Sends a PlayerPickWeapon message carrying this weapon through NPCManager. NetworkBehaviour's
    /// case for that ID casts it to MsgOneParam&lt;WeaponBase&gt; and hands it to
    /// PlayerControll.PickUpWeapon.
    /// </summary>
    public virtual void PickUpWeapon() {
        MsgOneParam<WeaponBase> msg = new MsgOneParam<WeaponBase>();
        msg.msgID = (int)GameMsgID.PlayerPickWeapon;
        msg.Data = this;
        NPCManager.GetInstance().SendMsg(msg);
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.timer = Time.time;
    }

    public void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            // Only the local player rebinds the joystick and sees the panel.
            if (c.GetComponent<PlayerBase>().Role_ID != GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_ID)
            {
                return;
            }
            // Only the Normal and OnSale states rebind the button; any other state shows nothing
            // and leaves the attack listeners in place.
            if (state == WeaponState.Normal)//游戏正常状态下
            {
                
                JoyStick.GetInstance().RemoveBinding();
                JoyStick.GetInstance().easyButton.onDown.AddListener(PickUpWeapon);

                UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
                rebirth.initAttributeWeapon(transform, name, Weapon_Damage, Weapon_EnegyCon, Weapon_CritRate, Weapon_DeviationRate);
                rebirth.Appear();
            }
            else if (state == WeaponState.OnSale)//商品
            {
                UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
                rebirth.initAttributeWeapon(transform, name, Weapon_Damage, Weapon_EnegyCon, Weapon_CritRate, Weapon_DeviationRate, Weapon_Price);
                rebirth.Appear();

                JoyStick.GetInstance().RemoveBinding();
                JoyStick.GetInstance().easyButton.onDown.AddListener(BuyGoods);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            // The panel is hidden for any player who leaves, before the local-player check, but
            // only the local player's exit restores the attack listeners.
            UIAttributePanel rebirth = XUIManager.Instance.GetUI<UIAttributePanel>();
            rebirth.DisAppear();
            if (c.GetComponent<PlayerBase>().Role_ID != GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_ID)
            {
                return;
            }
            // Clearing onDown removes the pickup or buy listener, and Binding then re-adds the
            // onPressed and onUp listeners that RemoveBinding took off.
            JoyStick.GetInstance().easyButton.onDown.RemoveAllListeners();
            JoyStick.GetInstance().Binding();
        }
    }
    
    protected void BuyGoods()
    {
        if (GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Coins >= Weapon_Price)
        {
            AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.purchase_success);
            // Marking the item Normal makes the next trigger entry offer pickup rather than
            // purchase.
            state = WeaponState.Normal;
            GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Coins -= Weapon_Price;
            // Objects tagged Item are eaten at once through Consumable; other items leave the
            // room's fightDic and go to the player.
            if (gameObject.CompareTag("Item"))
            {
                gameObject.GetComponent<Consumable>().UseConsumable();
            }
            else
            {
                GameManager.current_room.fightDic.Remove(gameObject);
                GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PickUpWeapon(this);
            }
        }
        else
        {
            AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.purchase_failed);
            // With too few coins, the player gets a failure sound, a text notice and a panel
            // offering coins for a rewarded ad.
            UIEnergyLackPanel energyText = XUIManager.Instance.GetUI<UIEnergyLackPanel>();
            energyText.setText("Gold inadequate");
            energyText.Appear();
            UIADTipPanel uIADTip = XUIManager.Instance.GetUI<UIADTipPanel>();
            uIADTip.Init(admobdemo.rewardType.coin);
            uIADTip.Appear();
        }

        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.timer = Time.time;
    }

    #endregion
    public void GetPrice()
    {
        // All operands are integers, so the division truncates and RoundToInt changes nothing, and
        // Random.Range(110, 121) yields 110 to 120. With price 15 on map index 1, (15+5)*115/100
        // gives 23.
        Weapon_Price = Mathf.RoundToInt((Weapon_Price + 5*GameManager.GetInstance().mapIndex) * Random.Range(110, 121) / 100);
    }
}
