/*
 * Holds a player's stats and reacts to damage. Most stat setters clamp the new value and then call
 * onValueChanged, and the energy setter also shows or hides the main panel's energy lock image.
 * RecvDamage drains the shield first, then HP, pushes the body, plays a hurt sound and restarts
 * shield regeneration. At zero HP it calls Dead, which a second later shows the rebirth panel or
 * the settlement. RecoverShield's StopAllCoroutines affects every coroutine here, so the order in
 * which coroutines start matters.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using X.UI; using X.Tools;
[RequireComponent(typeof(Rigidbody2D))]
public class PlayerBase : MonoBehaviour
{
    public OnValueChanged onValueChanged;


    //when character unlock,assign values to these basic parameters
    public int role_type;

    public WeaponBase[] role_weapon = new WeaponBase[2];
    /// <summary>
    /// role_current_weapon is the weapon whose timer consumables and purchases reset, and whose
    /// FireEnd the AttackEnd message calls.
    /// </summary>
    public WeaponBase role_current_weapon;
    public WeaponBase role_unequiped_weapon;
	
	//获取或赋值 技能结束时间
    private float role_skillTime;
    public float Role_SkillTime
    {
        get { return role_skillTime; }
        set { role_skillTime = value; }
    }
	
	//获取或赋值 扔平底锅状态
    private bool isRebirth;
    /// <summary>
    /// settle reads this flag: true requests settlement instead of offering the rebirth panel.
    /// </summary>
    public bool IS_Rebirth
    {
        get { return isRebirth; }
        set {
            isRebirth = value;
        }
    }

    //get or set data info
    private int role_ID;    //角色ID      
    public int Role_ID
    {
        get { return role_ID; }
        set { role_ID = value; }
    }

    private int role_hp;    //角色生命值
    public int HP
    {
        get { return role_hp; }
        set
        {
            role_hp = value;
            // The value is clamped to Role_HPMax first and then to 0, so 120 with a max of 100
            // becomes 100 and -5 becomes 0.
            if(role_hp > role_hpMax)
                role_hp = role_hpMax;
            if (role_hp < 0)
                role_hp = 0;
            onValueChanged(role_hp);
        }
    }

    private int role_hpMax; //角色最大生命值
    public int Role_HPMax
    {
        get { return role_hpMax; }
        set { role_hpMax = value; }
    }

    private int role_shield;//角色护盾值
    public int Role_Shield
    {
        get { return role_shield; }
        set
        {
            role_shield = value;
            // Only the upper bound is clamped, so the shield can go negative, and RecvDamage uses
            // that negative value as the damage left over for HP.
            if(role_shield > role_shieldMax)
                role_shield = role_shieldMax;
            onValueChanged(role_shield);
        }
    }

    private int role_shieldMax;//角色最大护盾
    public int Role_ShieldMax
    {
        get { return role_shieldMax; }
        set { role_shieldMax = value; }
    }

    GameObject uimainPanel;
    /// <summary>
    /// Finds the main panel once and caches it, trying the scene name first and then the name of a
    /// cloned instance.
    /// </summary>
    GameObject UImainPanel() {
        if (uimainPanel == null)
        {
            if (GameObject.Find("UICanvas/UIMainPanel") != null)
            {
                uimainPanel = GameObject.Find("UICanvas/UIMainPanel");
            }
            else
            {
                uimainPanel = GameObject.Find("UICanvas/UIMainPanel(Clone)");
            }
        }
        return uimainPanel;
    }

    private int role_enegy;//角色能量值
    public int Role_Enegy
    {
        get { return role_enegy; }
        set
        {
            role_enegy = value;
            
            if (role_enegy > role_enegyMax)
                role_enegy = role_enegyMax;
            if (role_enegy < 0)
                role_enegy = 0;
            // The check runs after clamping: at 50 energy or less the lock image is shown, and
            // above 50 it is hidden.
            if (role_enegy <= 50)
            {
                UImainPanel().GetComponent<UIMainPanel>().showEnergyLockImg(true);
            }
            else
            {
                UImainPanel().GetComponent<UIMainPanel>().showEnergyLockImg(false);
            }
            onValueChanged( role_enegy);
        }
    }

    private int role_enegyMax;//角色最大能量值
    public int Role_EnegyMax
    {
        get { return role_enegyMax; }
        set { role_enegyMax = value; }
    }

    private int role_coins;//游戏币
    public int Role_Coins
    {
        get { return role_coins; }
        set
        {
            role_coins = value;
            // Coins cannot go below 0 but have no upper bound.
            if (role_coins < 0)
                role_coins = 0;
            onValueChanged(role_coins);
        }
    }

    private float role_speed;//角色速度属性
    public float Role_Speed
    {
        get { return role_speed; }
        set { role_speed = value; }
    }

    private float role_CD;//角色技能冷却时间
    public float Role_CD
    {
        get { return role_CD; }
        set { role_CD = value; }
    }

    private int role_attack;//角色的攻击值，影响武器伤害
    public int Role_Attack
    {
        get { return role_attack; }
        set { role_attack = value; }
    }

    private int role_sources;//化学元素数量
    public int Role_Sources
    {
        get { return role_sources; }
        set
        {
            role_sources = value;
            onValueChanged( role_sources);
            
        }
    }


    public Transform    current_weapon_position;
    private float       timer;
    public bool         Skill = false;
    private Rigidbody2D rig;

    // Use this for initialization
    void Start()
    {
        // The first child is taken as the weapon mount point.
        current_weapon_position = transform.GetChild(0);

        timer = Time.time;
        rig = gameObject.GetComponent<Rigidbody2D>();
    }

    IEnumerator BeatBack() {
        gameObject.GetComponent<PlayerControll>().canMove = false;
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<PlayerControll>().canMove = true;
    }

    //护盾的恢复
    IEnumerator ShieldValue()
    {
        
        // Regeneration starts 5 seconds after the last RecoverShield call and then adds 1 every 2
        // seconds, so a shield at 0 with a max of 4 is full 11 seconds after the hit.
        yield return new WaitForSeconds(5);
        while (Role_Shield<Role_ShieldMax&&IsAlive())
        {
            Role_Shield += 1;
            yield return new WaitForSeconds(2);
        }
        yield return 0;
    }
    public void RecoverShield()
    {
        // StopAllCoroutines cancels every coroutine this component runs, including a pending
        // BeatBack or settle, not just the previous regeneration. Each new hit therefore restarts
        // the 5-second wait.
        StopAllCoroutines();
        StartCoroutine(ShieldValue());
    }

    //判断是否存活
    public bool IsAlive()
    {
        if (HP <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public void Dead()
    {
        gameObject.GetComponent<PlayerControll>().Dead();
        showSettlePanel();
    }

    /// <summary>
    /// The 1-second delay runs in a coroutine, so Dead returns at once.
    /// </summary>
    public void showSettlePanel() {
        StartCoroutine(settle());
    }

    IEnumerator settle() {
        yield return new WaitForSeconds(1);
        if (IS_Rebirth)
        {
            //玩家已经复活过一次
            GlobalControll.Instance.getSettleData();
            yield break;
        }
        else
        {
            
            //玩家没有扔过锅
            UIRebirthPanel rebirth = XUIManager.Instance.GetUI<UIRebirthPanel>();
            rebirth.Appear();
        }
    }

	
	/*
	 * 被角色撞到的函数
	 */
    private void RecvForce(Vector2 force)
    {
        rig.AddForce(force);
    }

	
	/*
	 * 伤害判定函数
	 * 此time变量作用是 判断前后两次受击，一个间隔时间
	 */
    public void RecvDamage(int data, Vector2 force)
    {
        // Hits are ignored while Skill is on, within 0.3 seconds of the last accepted hit, or once
        // the player is dead.
        if (Skill == false && Time.time - timer >= 0.3f && IsAlive())
        {
            #region 在此位置写角色受到damage后的操作

            // RecoverShield runs before BeatBack starts and before Dead starts settle, so its
            // StopAllCoroutines does not cancel those two.
            RecvForce(force);
            UIManager.instance.onShowHud(gameObject, data);            
            playHurtEffect();
            RecoverShield();
            StartCoroutine(BeatBack());//击退0.1秒
            //护盾部分
            if (Role_Shield > 0)
            {
                // For example, a shield of 3 hit for 5 drops to -2, so HP loses 2 and the shield
                // is set back to 0.
                Role_Shield -= data;
                //护盾抵消伤害后再扣血
                if (Role_Shield < 0)
                {
                    HP = HP + Role_Shield;
                    Role_Shield = 0;
                }
            }
            else
            {
                HP -= data;
            }

            // HP is already clamped at 0, and a dead player takes no more hits, so this branch
            // runs Dead once per death.
            if (HP <= 0)
            {
                HP = 0;
                Dead();

            }
            #endregion

            // The 0.3-second window starts only from accepted hits, so ignored hits do not extend
            // it.
            timer = Time.time;
        }
    }

    void playHurtEffect()
    {
        // The hurt sound is chosen by the hero's role type.
        switch (role_type.ToString())
        {
            case "16777217":

                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.hurt_soldier);
                break;
            case "16777220":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.hurt_rabbit);
                break;
            case "16777219":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.hurt_idiot);
                break;
            case "16777218":
                AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.hurt_loli);
                break;
            default:
                Debug.LogError("player hurt effect error!!!");
                break;
        }

    }

}
