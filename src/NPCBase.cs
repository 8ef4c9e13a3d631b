/*
 * Base component for monsters, NPCs and boxes in a room: it stores combat and drop stats, takes
 * hits and runs the death sequence. RecvDamage lowers HP, and at zero Death calls the overridable
 * Dead hook and then DeadAction, which stops physics, scatters drops, moves the object from the
 * room's fight list to the map's death list, and removes its children and this component while the
 * GameObject stays. Yabee and IdiotPoison are timed coroutines that disable the component and then
 * restore it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NPCBase : MonoBase
{

    private int id;

    public int ID
    {
        set{ id = value;}
        get{return id;}
    }
    private int typeID;
    public int TypeID { set { typeID = value; } get { return typeID; } }
    private int subroom_id;
    public int SubRoom_ID { set { subroom_id = value; } get { return subroom_id; } }

    private int hp;
    public int HP { set { hp = value; } get { return hp; } }
    private int hpMax;
    public int HPMax { set { hpMax = value; } get { return hpMax; } }
    private int drop_coin;
    public int Drop_coin { set { drop_coin = value; } get { return drop_coin; } }
    private int drop_enegy;
    public int Drop_enegy { set { drop_enegy = value; } get { return drop_enegy; } }
    private int drop_diamonds;
    public int Drop_Diamonds { set { drop_diamonds = value; } get { return drop_diamonds; } }
    private float speed;
    public float Speed { set { speed = value; } get { return speed; } }
    private Monster reward;
    public Monster Reward { set { reward = value; } get { return reward; } }
    private bool isAlive = true;
    public bool IsAlive { set { isAlive = value; } get { return isAlive; } }
    private int damage;
    public int Damage { set { damage = value; } get { return damage; } }

    [HideInInspector]
    public Transform coinTar;
    public Animator ani;
    public Rigidbody2D rig;

    /// <summary>
    /// Boss shortens both timed effects: 0.5 s instead of 1 s in Recover, and 1 s instead of 2 s in
    /// RecoverNPC.
    /// </summary>
    protected NPCType npc_type;

    /// <summary>
    /// OnDestroy unregisters these ids from NPCManager, so whoever registers this NPC has to store
    /// the same ids here.
    /// </summary>
    public int[] msgs;  //注册消息是数组

    private void OnDestroy() //销毁角色和怪物的时候
    {
        if (msgs != null)
        {//身上注册了消息
            UnRegistSelf(this, msgs);
        }
    }

    private List<GameObject> items = new List<GameObject>();
    protected List<Vector2> pos = new List<Vector2>();

    public void RegistSelf(MonoBase mono, params int[] msgs)
    {
    }
    public void UnRegistSelf(MonoBase mono, params int[] msgs)
    {
        NPCManager.GetInstance().UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        NPCManager.GetInstance().SendMsg(msg);
    }


    public override void ProcessEvent(MsgBase tmpMsg)
    {
    }

    /// <summary>
    /// Override point that Death runs before DeadAction, while the NPC still has its tag, rigidbody
    /// and children.
    /// </summary>
    public virtual void Dead()
    {

    }
    /// <summary>
    /// The order matters: the Box tag is read before the tag is reset, and the room lists are
    /// updated before GameManager.MobMap is called.
    /// </summary>
    public void DeadAction()
    {
        // Turns back on an animator that RecoverNPC may have switched off, so the death parameters
        // below can drive it.
        FixAni();
        if (!transform.CompareTag("Box"))
        {
            GlobalControll.Instance.kill_num++;
        }

        if (ani)
        {
            ani.SetBool("Skill", false);
            ani.SetBool("isAlive", false);
        }

        if (rig)
        {
            rig.velocity = Vector2.zero;
            // Velocity is zeroed and the body removed, so forces such as bullet knockback no
            // longer move the corpse.
            Destroy(rig);
        }
        if (transform.GetComponent<SpriteRenderer>())
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }

        // Bullets look for the NPC and Box tags, so clearing the tag and layer stops the corpse
        // from taking more hits.
        this.gameObject.tag = "Untagged";
        this.gameObject.layer = 0;
        IsAlive = false;

        Coin(Drop_coin, Drop_enegy, Drop_Diamonds);
        SwitchList();
        GameManager.GetInstance().MobMap();

        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        // Only this component is destroyed, later in the frame; the GameObject remains as a
        // corpse, and OnDestroy then unregisters its messages.
        Destroy(this);
    }

    public void Death()
    {

        Dead();

        DeadAction();
    }

    /// <summary>
    /// 动画失效
    /// </summary>
    public void FixAni()
    {
        if (ani && !ani.enabled)
            ani.enabled = true;//开启动画
    }

    /// <summary>
    /// 死亡后爆出物品
    /// </summary>
    /// <param name="coinNum"></param>
    /// <param name="enegyNum"></param>
    /// <param name="sourceNum"></param>
    public void Coin(int coinNum, int enegyNum, int sourceNum)
    {
        // Coins and sources come from ObjectPool, while energy items are instantiated from a
        // Resources prefab; all start at this position with Time.time as their timer. For example,
        // 2 coins, 1 energy and 0 sources give three items to scatter.
        for (int i = 0; i < coinNum; i++)
        {
            GameObject coin = ObjectPool.GetInstance().GetObj("Coin");
            coin.GetComponent<Item_Enegy>().timer = Time.time;
            coin.transform.position = this.transform.position;

            items.Add(coin);
        }
        for (int i = 0; i < enegyNum; i++)
        {
            // Position and timer are written to the loaded prefab before Instantiate, so the copy
            // starts with them.
            GameObject cur = Resources.Load<GameObject>("Prefabs/Enegy");
            cur.transform.position = this.transform.position;
            cur.GetComponent<Item_Enegy>().timer = Time.time;
            GameObject goj = GameObject.Instantiate(cur);
            goj.transform.name = "Enegy";
            items.Add(goj);
        }
        for (int i = 0; i < sourceNum; i++)
        {
            GameObject source = ObjectPool.GetInstance().GetObj("Source");
            source.GetComponent<Item_Enegy>().timer = Time.time;
            source.transform.position = this.transform.position;

            items.Add(source);
        }
        try
        {
            foreach (GameObject go in items)
            {
                // Each item moves over 0.4 s to a point 1.5 units away; x and y come from two
                // separate insideUnitCircle samples and are normalized into a direction.
                go.transform.DOMove(transform.position + new Vector3(Random.insideUnitCircle.x, Random.insideUnitCircle.y).normalized * 1.5f, 0.4f);
            }
            items.Clear();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Data);
        }
    }

    /// <summary>
    /// 把怪物ID换成预设体
    /// </summary>
    /// <param name="monster"></param>
    /// <returns></returns>
    public GameObject RewardLoad(Monster reward, Vector2 pos)
    {
        // A new Monster with the reward's monster value and the given position becomes a prefab
        // for this NPC's subroom, parented under this NPC.
        GameObject go = GameManager.GetInstance().ConvertTidToPrefab(new Monster(reward.monster, pos), SubRoom_ID);
        go.transform.SetParent(transform);

        return go;
    }

    /// <summary>
    /// 死亡后将该怪物移到备份列表中
    /// </summary>
    public void SwitchList()
    {
        // Only an object still in the current room's fightDic is moved, so a second call for the
        // same NPC changes nothing.
        if (GameManager.current_room.fightDic.Contains(this.gameObject))
        {
            GameManager.current_room.fightDic.Remove(this.gameObject);
            GameManager.current_map.DeathList.Add(this.gameObject);
        }
    }

    /// <summary>
    /// 接受伤害
    /// </summary>
    public virtual void RecvDamage(int data)
    {
        if (!gameObject.CompareTag("Box"))
        {
            UIManager.instance.onShowHud(this.gameObject, data);
        }


        // HP is clamped at zero: with HP 5, a hit of 8 gives -3, HP becomes 0 and Death runs.
        HP = HP - data;
        if (HP <= 0)
        {
            HP = 0;
            Death();
        }
    }

    /// <summary>
    /// Kept between calls, so a direction with y exactly 0 leaves the last computed rotation in
    /// place.
    /// </summary>
    protected Quaternion targetQua;

    /// <summary>
    /// 改变枪指向和角色方向
    /// </summary>
    /// <param name="moveTarget">移动方向</param>
    /// <param name="gun">枪管</param>
    /// <param name="aim">枪管是否转向</param>
    protected Quaternion ChangeGunRotation(Vector2 moveTarget, Transform gun = null, bool aim = false, bool turn = false)
    {
        // Vector2.Angle is unsigned, from 0 to 180, measured from this transform's right, and the
        // sign of y picks the direction: (-1, -1) with an unrotated transform gives 135, then -135
        // degrees about z.
        float angle = Vector2.Angle(moveTarget, transform.right);
        // With turn, the sprite faces left for negative x and right for positive x, and an x of 0
        // keeps the current facing.
        if(turn)
        {
            if (moveTarget.x < 0)
            {
                transform.GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (moveTarget.x > 0)
            {
                transform.GetComponent<SpriteRenderer>().flipX = false;
            }
        }
      
        if(moveTarget.y>0)
        {
            targetQua = Quaternion.Euler(0, 0, angle);
        }
        else if(moveTarget.y<0)
        {
            targetQua = Quaternion.Euler(0, 0, -angle);
        }
        if (aim && gun != null)
        {
            // A gun aimed left is mirrored on its y axis so it is not drawn upside down after the
            // rotation.
            if (moveTarget.x < 0)
            {
                gun.transform.localScale = new Vector3(1, -1, 1);
            }
            else if (moveTarget.x > 0)
            {
                gun.transform.localScale = Vector3.one;
            }

            gun.rotation = targetQua;

        }

        return targetQua;
    }

    /// <summary>
    /// 无敌
    /// </summary>
    public void Yabee()
    {
        StartCoroutine(Recover());
    }
    /// <summary>
    /// Stops movement, sets Skill and hides NPCWeapon children while the component is disabled. The
    /// coroutine keeps running after that, and once its wait ends it spawns effect_finnish and
    /// undoes each change. It needs an Animator on this GameObject.
    /// </summary>
    public IEnumerator Recover()
    {
        if (this.GetComponent<Rigidbody2D>())
        {
            this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        this.gameObject.GetComponent<Animator>().SetBool("Skill", true);

        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).CompareTag("NPCWeapon"))
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        this.enabled = false;
        if (npc_type == NPCType.Boss)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }
        ObjectPool.GetInstance().GetObj("effect_finnish").transform.position = this.transform.position;
        this.gameObject.GetComponent<Animator>().SetBool("Skill", false);

        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).CompareTag("NPCWeapon"))
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        this.enabled = true;
    }

    /// <summary>
    /// 中毒
    /// </summary>
    public void IdiotPoison()
    {
        StartCoroutine(RecoverNPC());
    }
    /// <summary>
    /// Disables the component and animator, stops movement and parents a pooled Dizziness effect
    /// half the sprite's size above the pivot; when the wait ends, the effect is recycled and both
    /// are re-enabled.
    /// </summary>
    IEnumerator RecoverNPC()
    {
        this.gameObject.GetComponent<NPCBase>().enabled = false;
        if (this.gameObject.GetComponent<Animator>())
        {
            ani = this.gameObject.gameObject.GetComponent<Animator>();
            ani.enabled = false;
        }
        if (this.gameObject.GetComponent<Rigidbody2D>())
        {
            this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        GameObject Dizziness = ObjectPool.GetInstance().GetObj("Dizziness");
        Dizziness.transform.position = this.gameObject.transform.position + new Vector3(0, this.gameObject.GetComponent<SpriteRenderer>().size.y / 2f, 0);
        Dizziness.transform.SetParent(this.transform);
        if (npc_type == NPCType.Boss)
        {
            yield return new WaitForSeconds(1f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        ObjectPool.GetInstance().RecycleObj(Dizziness);
        if (ani)
        {
            ani.enabled = true;
        }

        this.gameObject.GetComponent<NPCBase>().enabled = true;
    }
}
