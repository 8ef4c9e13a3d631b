/*
 * Runs a boss that, each time its think timer elapses in FixedUpdate, stops, measures the distance
 * to its target and then either walks toward it or starts a digit-string combo picked by distance
 * band. Each combo step either triggers an attack animation or, for digit 5, sets the animator's
 * hide value; each later call to attackFire spawns the projectiles for the current digit, and each
 * call to onAttackEnd moves to the next digit. HideBoss makes the boss vanish and runs a trap
 * sequence that ends in ShowBoss, which carries the combo on. When a combo runs out, the boss
 * drifts in a mostly random direction, and initTimer reopens the think loop one second later.
 * moveLock, doTimer and attackType are the state these calls share, and damage handling drops
 * coins at two health thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 第二关BOSS人工智能类
/// </summary>
public class AI_Level2 : NPCBase
{
    /* 实现思路
     * BOSS的打击循环
     * Timer循环，在一定Timer时间之内，BOSS会进行1～3个动作
     * 如果BOSS的动作执行了，不管是单体动作还是组合动作，Timer会进行重新刷新
     * 
     * BOSS攻击选择
     * 按照玩家的距离来进行BOSS攻击的选择
     * BOSS会自主选择攻击动作和动作组合，但是攻击距离远近会影响青睐度
     */
    /// <summary>
    /// 玩家数组
    /// </summary>
    public GameObject[] player;

    /// <summary>
    /// 玩家集合
    /// </summary>
    private List<Transform> players;

    #region 有关思考时间间隔和执行动作时间间隔

    /// <summary>
    /// 思考时间间隔的最大值
    /// </summary>
    public float thinkTimerMax = 4f;

    /// <summary>
    /// 思考时间间隔的最小值
    /// </summary>
    public float thinkTimerMin = 2f;

    /// <summary>
    /// Drawn once in Start between thinkTimerMin and thinkTimerMax and never redrawn, so each boss
    /// keeps one fixed pause; FixedUpdate starts a think when doTimer reaches it.
    /// </summary>
    private float thinkTimer;

    /// <summary>
    /// 执行动作间隔的最大值
    /// </summary>
    public float executeTimerMax = 2.5f;

    /// <summary>
    /// 执行动作间隔的最小值
    /// </summary>
    public float executeTimerMin = 1.5f;

    private float executeTimer;

    #endregion

    #region 距离和攻击判断

    /// <summary>
    /// 追踪距离
    /// </summary>
    public float triggerDistance = 3f;

    /// <summary>
    /// 攻击距离
    /// </summary>
    public float attactDistance = 1f;

    /// <summary>
    /// 每一次移动所需要考虑最大的偏差值
    /// </summary>
    public float maxMoveOffset = 15f;

    /// <summary>
    /// 每一次巡逻所需要考虑最大的偏差值
    /// </summary>
    public float maxPatrolOffset = 120f;

    /// <summary>
    /// 巡逻射击概率
    /// </summary>
    public float patrolShotProbility = 0.2f;

    /// <summary>
    /// 移动射击概率
    /// </summary>
    public float moveShotProbility = 0.3f;

    #endregion

    #region 连招操作

    /// <summary>
    /// Set true by combosType; while true, getAttackAction reads the step's digit from nowCombos
    /// instead of turning nowCombosFrame itself into text.
    /// </summary>
    private bool isCombos = false;

    /// <summary>
    /// The digit string being played, one character per step: 1 to 4 pick an attack and 5 the hide
    /// step.
    /// </summary>
    private string nowCombos;

    /// <summary>
    /// 连招字符串
    /// 123表示一个连招动作,3表示123攻击组合
    /// </summary>
    private string combos1 = "15";

    private string combos2 = "23";

    private string combos3 = "45";

    private string combos4 = "512";

    /// <summary>
    /// 当前连招长度
    /// </summary>
    private int nowCombosLength = 0;

    /// <summary>
    /// 当前连招动作索引
    /// </summary>
    private int nowCombosFrame = 0;

    /// <summary>
    /// Seconds since the last initTimer, advanced every physics step and compared against
    /// thinkTimer.
    /// </summary>
    private float doTimer = 0f;

    #endregion

    private float disToTarget;

    /// <summary>
    /// Hides an inherited member of the same name; several methods overwrite it as scratch, so its
    /// value only holds inside the method that just wrote it.
    /// </summary>
    private new Vector3 direction;

    #region 和动画控制器Animation状态有关的字符串

    /// <summary>
    /// 激活第一个攻击动作的动画，对应动画状态的字符串
    /// </summary>
    private string aniAttack1 = "attack1";

    /// <summary>
    /// 激活第二个攻击动作的动画，对应动画状态的字符串
    /// </summary>
    private string aniAttack2 = "attack2";

    /// <summary>
    /// 激活第三个攻击动作的动画，对应动画状态的字符串
    /// </summary>
    private string aniAttack3 = "attack3";

    /// <summary>
    /// 激活BOSS存活动画，对应动画状态的字符串
    /// </summary>
    private string aniIsAlive = "isAlive";

    /// <summary>
    /// 激活技能动画，对应动画状态的字符串
    /// </summary>
    private string aniSkill = "Skill";

    /// <summary>
    /// 激活隐身动画，对应动画状态的字符串
    /// </summary>
    private string aniHide = "hide";
    #endregion

    /// <summary>
    /// 每一次移动所需要经过的最小时间
    /// </summary>
    private float moveTimeMin = 1f;
    /// <summary>
    /// 每一次移动所需要经过的最大时间
    /// </summary>
    private float moveTimeMax = 2f;
    /// <summary>
    /// 移动的时间
    /// </summary>
    private float moveTime;

    private Transform target;

    private float hpRatioLevel1 = 0.6f;

    private float hpRatioLevel2 = 0.4f;

    private float hpRatioLevel3 = 0.2f;

    private float hpRatioLevel4;

    private float disLevel1 = 4f;

    private float disLevel2 = 6f;

    private float disLevel3 = 10f;

    /// <summary>
    /// Set when a think begins, at death and by the hide step, and cleared only by initTimer; while
    /// it is set, FixedUpdate neither thinks nor checks HP.
    /// </summary>
    private bool moveLock;

    private string nowAction;

    #region 第三关Boss技能字符串
    /// <summary>
    /// 技能1
    /// </summary>
    private string skill1 = "1";

    /// <summary>
    /// 技能2
    /// </summary>
    private string skill2 = "2";

    /// <summary>
    /// 技能3
    /// </summary>
    private string skill3 = "3";

    /// <summary>
    /// 技能4
    /// </summary>
    private string skill4 = "4";

    /// <summary>
    /// 技能5 隐身
    /// </summary>
    private string skill5 = "5";
    #endregion

    private Vector3 pos_skill;

    /// <summary>
    /// A Vector2, so the position HideBoss saves loses its z, and ShowBoss puts the boss back at z
    /// = 0.
    /// </summary>
    private Vector2 cusPos;

    /// <summary>
    /// Health fraction before the current hit is subtracted, used by RecvDamage for the coin
    /// thresholds.
    /// </summary>
    private float percent;

    /// <summary>
    /// Each flag lets its coin drop in RecvDamage happen at most once: one for the 0.8 threshold,
    /// two for the 0.3 threshold.
    /// </summary>
    private bool one = true;

    private bool two = true;

    #region Unity生命周期

    void Awake()
    {
        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        ani = this.gameObject.GetComponent<Animator>();
        Speed = 6;
        npc_type = NPCType.Boss;
    }

    void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        RegistObj();

        rig = this.gameObject.GetComponent<Rigidbody2D>();
        // 初始化思考时间和动作时间
        thinkTimer = Random.Range(thinkTimerMin, thinkTimerMax);
        executeTimer = Random.Range(executeTimerMin, executeTimerMax);
    }

    /// <summary>
    /// 实现注册有关玩家角色的信息
    /// </summary>
    protected void RegistObj()
    {
        for (int i = 0; i < player.Length; i++)
        {
            players.Add(player[i].transform);
        }
        // players[0] throws if no object tagged Player existed when Start ran, so the scene needs
        // one before this boss starts.
        target = players[0];
    }

    #endregion

    #region FixedUpdate方法
    void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;
        // The HP check sits inside the lock, so this death path runs only while the boss is idle;
        // RecvDamage also calls Death when a hit takes HP to zero.
        if (moveLock == false)
        {
            // A dead boss picks no attack.
            if (this.HP <= 0)
            {
                moveLock = true;
                this.Death();
            }
            else if (doTimer >= thinkTimer)
            {
                moveLock = true;
                calDistance();
            }
        }
    }
    #endregion

    #region 获取BOSS连招动作
    /// <summary>
    /// 获取总动作连招的长度
    /// </summary>
    /// <returns></returns>
    private int getNowCombosLegth()
    {
        nowCombosLength = nowCombos.Length;
        return nowCombosLength;
    }

    /// <summary>
    /// Shared state: getAttackAction writes the current step's digit here and attackFire reads it.
    /// The initial "1" is what attackFire fires if it runs before any step.
    /// </summary>
    private string attackType = "1";

    /// <summary>
    /// 获取BOSS的攻击动作
    /// </summary>
    /// <returns></returns>
    private string getAttackAction()
    {
        // Outside a combo the frame index itself becomes the text, so frame 2 gives "2" and frame
        // 0 gives "0", which falls to the default case.
        if (isCombos)
        {
            attackType = nowCombos[nowCombosFrame].ToString();
        }
        else
        {
            attackType = (nowCombosFrame + string.Empty);
        }
        // Digit 5 never reaches this switch, because isCombosEnd sends it to BossAttack first.
        switch (attackType)
        {
            case "1":
                nowAction = aniAttack1;
                break;
            case "2":
                nowAction = aniAttack2;
                break;
            case "3":
                nowAction = aniAttack3;
                break;
            case "4":
                // Attack "4" reuses the attack1 animation; attackFire later fires the moon for it,
                // since attackType stays "4".
                nowAction = aniAttack1;
                break;
            default:
                Debug.LogError("nowAction error!");
                nowAction = aniAttack1;
                break;
        }
        return nowAction;
    }

    /// <summary>
    /// 判断动画是否结束
    /// </summary>
    private void isCombosEnd()
    {
        // 多组动画
        if (isCombos && nowCombosFrame < getNowCombosLegth())
        {
            // Example with "512": frame 0 is '5', so the hide step starts here. After ShowBoss
            // calls onAttackEnd, frame 1 triggers attack1 and frame 2 triggers attack2. Frame 3
            // equals the length and sends control to the drift branch below.
            if (nowCombos[nowCombosFrame].ToString() == "5")
            {
                BossAttack("5");
            }
            else
            {
                setAttackTrigger(getAttackAction());
            }
        }
        // 单组动画
        else
        {
            // Each axis of the aim gets an integer offset from −150 to 149, which usually swamps
            // the real distance. For example, aim (5, 0) plus offsets (120, −80) gives (125, −80),
            // so the drift heading is close to random.
            direction = (target.position - transform.position);
            transform.GetComponent<Rigidbody2D>().velocity = new Vector3(direction.x + Random.Range(-150, 150), direction.y + Random.Range(-150, 150), direction.z).normalized * Speed;
            // One second later initTimer clears moveLock and doTimer, so the next think comes
            // thinkTimer seconds after that.
            Invoke("initTimer", 1.0f);
        }
    }


    // 设置BOSS连招动作
    public void combosType(string combos)
    {
        nowCombos = combos;
        nowCombosFrame = 0;
        isCombos = true;
        isCombosEnd();
    }

    /// <summary>
    /// 设置动画帧事件中完成该方法，使得攻击动画播放的时候
    /// BOSS会攻击
    /// </summary>
    public void attackFire()
    {
        // attackType still holds the digit chosen by the last getAttackAction, so the fired
        // attack matches the animation that was triggered.
        this.BossAttack(attackType);
    }

    /// <summary>
    /// 在Animation动画最后一帧会激活该方法
    /// 该方法的作用是判断连招是否结束以及是否进行新的连招操作
    /// </summary>
    public void onAttackEnd()
    {
        // Incrementing before isCombosEnd means the finished step is never replayed; when the
        // index reaches the combo length the drift branch ends the cycle.
        nowCombosFrame++;
        isCombosEnd();
    }

    // 设置动画激活帧
    private void setAttackTrigger(string attack)
    {
        ani.SetTrigger(attack);
    }

    #endregion

    #region 和目标与玩家距离有关的方法

    private float getDisToTarget()
    {
        disToTarget = Vector3.Distance(this.transform.position, target.position);
        return disToTarget;
    }

    /// <summary>
    /// 判断和玩家之间的距离，然后通过距离判断人工智能
    /// </summary>
    private void calDistance()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        selectTypeByDis();
    }
    #endregion

    private void selectTypeByDis()
    {
        // Distance bands: above 16 walks toward the target, above 10 plays "15", above 7 "23",
        // above 4 "45", otherwise "512". For example, a distance of 8 fails the first two tests
        // and plays "23".
        if (getDisToTarget() > 16)
        {

            direction = (target.position - transform.position);
            // Walks straight at the target at Speed for one second, after which moveStop chooses
            // between hiding and thinking again.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
            Invoke("moveStop", 1f);
        }
        else if (getDisToTarget() > 10)
        {
            combosType(combos1);
        }
        else if (getDisToTarget() > 7)
        {
            combosType(combos2);
        }
        else if (getDisToTarget() > 4)
        {
            combosType(combos3);
        }
        else
        {
            combosType(combos4);
        }
    }

    private void moveStop()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Still 16 or more away, it sets the animator's hide value and returns without initTimer,
        // so moveLock stays set until a later initTimer call.
        if (getDisToTarget() >= 16)
        {
            ani.SetInteger(aniHide, 1);
        }
        else
        {
            initTimer();
        }
    }


    /// <summary>
    /// 死亡方法
    /// </summary>
    public override void Dead()
    {
        // The collider is removed, then two monsters are added to the current room's fight list at
        // fixed positions.
        ani.SetBool(aniIsAlive, false);
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
        GameManager.current_room.fightDic.Add(GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554469, new Vector2(0, -86.528f)), 9));
        GameManager.current_room.fightDic.Add(GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554470, new Vector2(0, -81f)), 9));
    }

    // 初始化每一次动作所需的时间
    private void initTimer()
    {
        // StopAllCoroutines ends every coroutine this component started, so an unfinished volley,
        // burst or trap sequence stops here.
        StopAllCoroutines();
        moveLock = false;
        doTimer = 0;
    }

    #region BOSS攻击方法
    /// <summary>
    /// BOSS的第一种攻击方式，全方位的攻击
    /// </summary>
    private IEnumerator BossAttatck_01()
    {
        // Places 16 bullets 0.392699099 rad (22.5°) apart, so they span a full circle, each 0.1
        // units out. x comes from sine and y from cosine, so i = 0 sits straight above, and each
        // bullet flies outward from the boss at speed 10.
        for (int i = 0; i < 16; i++)
        {
            GameObject obj = LoadTool.GetInstance().LoadGameObj("bullet_npc_normal");
            obj.GetComponent<NPCBulletBase>().Damage = 2;
            obj.transform.position = transform.position + new Vector3(Mathf.Sin(i * 0.392699099f) * 0.1f, Mathf.Cos(i * 0.392699099f) * 0.1f);
            obj.GetComponent<Rigidbody2D>().velocity = (obj.transform.position - transform.position).normalized * 10;
        }

        yield return new WaitForSeconds(0.5f);

        // This ring is shifted by half a step, 0.19634955 rad (11.25°), so each arrow flies
        // between two bullets of the first ring, faces its flight direction and moves at 16.
        for (int i = 0; i < 16; i++)
        {
            GameObject obj = LoadTool.GetInstance().LoadGameObj("bullet_npc_arrows");
            obj.GetComponent<NPCBulletBase>().Damage = 2;
            obj.transform.position = transform.position + new Vector3(Mathf.Sin(i * 0.392699099f + 0.19634955f) * 0.1f, Mathf.Cos(i * 0.392699099f + 0.19634955f) * 0.1f);
            obj.transform.rotation = ChangeGunRotation(obj.transform.position - transform.position);
            obj.GetComponent<Rigidbody2D>().velocity = (obj.transform.position - transform.position).normalized * 16;
        }
    }

    /// <summary>
    /// 火焰扩散
    /// </summary>
    /// <returns></returns>
    private IEnumerator BossAttack_02()
    {
        // Sends 24 bullets at 15° steps, one every 0.05 s, so the ring turns once around the boss
        // over 1.2 s like a spiral.
        for (int i = 0; i < 24; i++)
        {
            GameObject obj = ObjectPool.GetInstance().GetObj("bullet_fire_npc");
            obj.transform.position = transform.position;
            obj.transform.rotation = Quaternion.Euler(0, 0, i * 15);
            obj.GetComponent<Rigidbody2D>().velocity = obj.transform.right * 5;
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    ///  狙击
    /// </summary>
    private void BossAttack_03()
    {
        GameObject obj = ObjectPool.GetInstance().GetObj("longBullet");
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons307, true, 1f);
        Vector2 dic = target.transform.position - transform.position;
        // Example: a target at (−3, −4) from the boss gives an unsigned angle of about 126.9°,
        // which the branch below turns into −126.9°.
        float ang = Vector2.Angle(dic, Vector2.right);
        // Vector2.Angle is unsigned (0–180), so the sign of dy picks up or down; a dy of 0 counts
        // as up.
        if (dic.y >= 0)
        {
            obj.transform.rotation = Quaternion.Euler(0, 0, ang);
        }
        else if (dic.y < 0)
        {
            obj.transform.rotation = Quaternion.Euler(0, 0, -ang);
        }
        obj.transform.position = transform.position;
    }

    /// <summary>
    /// 隐身
    /// </summary>
    public void HideBoss()
    {
        // Clears the sprite, stops the animator, turns off the collider and moves the boss to tag
        // Untagged and layer 0 until ShowBoss sets them back.
        transform.GetComponent<SpriteRenderer>().sprite = null;
        ani.enabled = false;
        transform.GetComponent<CapsuleCollider2D>().enabled = false;
        transform.tag = "Untagged";
        this.gameObject.layer = 0;
        StartCoroutine(BossAttack_Trap());
        cusPos = transform.position;
    }

    /// <summary>
    /// 显示boss
    /// </summary>
    public void ShowBoss()
    {
        // Tag NPC and layer 9 are set as fixed values, not read back from before HideBoss.
        // Resetting hide to 0 and calling onAttackEnd moves the combo past its 5 step.
        transform.position = cusPos;
        ani.enabled = true;
        transform.GetComponent<CapsuleCollider2D>().enabled = true;
        transform.tag = "NPC";
        this.gameObject.layer = 9;
        ani.SetInteger(aniHide, 0);
        this.onAttackEnd();
    }

    /// <summary>
    /// 陷阱
    /// </summary>
    /// <returns></returns>
    private IEnumerator BossAttack_Trap()
    {
        for (int i = 0; i < 2; i++)
        {
            // The target's position is captured before the 0.6 s wait, so each trap lands where
            // the target stood when its warning appeared, not where it is now.
            pos_skill = target.position;
            GameObject skill_trap_01 = ObjectPool.GetInstance().GetObj("boss_skill_earlywarning");
            skill_trap_01.transform.position = pos_skill;
            StartCoroutine(RecyEarlyWarning(skill_trap_01));
            yield return new WaitForSeconds(0.6f);
            ObjectPool.GetInstance().GetObj("boss_skill_trap").transform.position = pos_skill;
            yield return new WaitForSeconds(1.5f);
        }
        // Timeline: two rounds of 0.6 s + 1.5 s, then a final 1 s + 0.2 s, so the boss reappears
        // about 5.4 s after the sequence starts.
        pos_skill = target.position;
        GameObject skill_trap_03 = ObjectPool.GetInstance().GetObj("boss_skill_earlywarning");
        skill_trap_03.transform.position = pos_skill;
        StartCoroutine(RecyEarlyWarning(skill_trap_03));
        yield return new WaitForSeconds(1f);
        ObjectPool.GetInstance().GetObj("boss_skill_trap").transform.position = pos_skill;
        yield return new WaitForSeconds(0.2f);
        ShowBoss();
    }

    /// <summary>
    /// 弯月
    /// </summary>
    public void BossAttack_Moon()
    {
        GameObject obj = ObjectPool.GetInstance().GetObj("skill_boss_moon");
        obj.transform.position = transform.position;
        Vector2 dic = target.transform.position - transform.position;
        float ang = Vector2.Angle(dic, Vector2.right);
        if (dic.y >= 0)
        {
            obj.transform.rotation = Quaternion.Euler(0, 0, ang);
        }
        else if (dic.y < 0)
        {
            obj.transform.rotation = Quaternion.Euler(0, 0, -ang);
        }
        // The moon does 3 damage and moves at speed 10 along its rotated right axis, toward where
        // the target was at fire time.
        obj.GetComponent<BulletBase>().Damage = 3;
        obj.GetComponent<Rigidbody2D>().velocity = obj.transform.right.normalized * 10;

    }

    /// <summary>
    /// 预警回收
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private IEnumerator RecyEarlyWarning(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        ObjectPool.GetInstance().RecycleObj(obj);
    }

    /// <summary>
    /// 随机射击
    /// </summary>
    /// <returns></returns>
    public IEnumerator RandomFire()
    {
        // Integer Random.Range excludes its upper bound, giving 10 to 19 shots 0.1 s apart, so a
        // burst lasts about 1 to 1.9 s.
        int shotCount = Random.Range(10, 20);
        direction = (target.position - transform.position).normalized;
        for (int i = 0; i < shotCount; i++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.position = transform.position;
            Vector2 dic = target.transform.position - transform.position;
            float ang = Vector2.Angle(dic, Vector2.right);
            if (dic.y >= 0)
            {
                bullet.transform.rotation = Quaternion.Euler(0, 0, ang);
            }
            else if (dic.y < 0)
            {
                bullet.transform.rotation = Quaternion.Euler(0, 0, -ang);
            }
            // Each shot is re-aimed at the target's current position, then spread by a
            // whole-degree offset from −15 to 14.
            bullet.transform.rotation = Quaternion.Euler(0, 0, bullet.transform.rotation.eulerAngles.z + Random.Range(-15, 15));
            bullet.GetComponent<BulletBase>().Damage = 2;
            bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 15;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 发射三角形旋转子弹
    /// </summary>
    public void Trigon_Rotate_Fire()
    {
        direction = (target.position - transform.position).normalized;
        GameObject bullet = LoadTool.GetInstance().LoadGameObj("TrigonBullet");
        bullet.transform.position = transform.position;
        bullet.GetComponent<Rigidbody2D>().velocity = direction * 10;
    }

    /// <summary>
    /// 发射路径扩散子弹
    /// </summary>
    public void PathDiffusionFire()
    {
        direction = (target.position - transform.position).normalized;
        GameObject obj = LoadTool.GetInstance().LoadGameObj("path_diffusion_bullet");
        obj.transform.position = transform.position;
        obj.GetComponent<BulletBase>().Damage = 2;
        // The bullet is turned before its velocity is set, because that velocity is taken from its
        // own right axis.
        obj.transform.rotation = ChangeGunRotation(direction);
        obj.GetComponent<Rigidbody2D>().velocity = obj.transform.right.normalized * 12;
    } 

    /// <summary>
    /// BOSS Attack Method. Two-Step.The First Step is called through the number.
    /// The Second Step is called at the end of BOSS animation by myself
    /// </summary>
    /// <param name="num">Number is to distinguish different types of BOSS's attack. "1"means First type...</param>
    private void BossAttack(string num)
    {
        switch (num)
        {
            case "1":
                StartCoroutine(BossAttatck_01());
                break;
            case "2":
                PathDiffusionFire();
                break;
            case "3":
                StartCoroutine(RandomFire());
                break;
            case "4":
                BossAttack_Moon();
                break;
            case "5":
                // The hide step only sets the animator's hide value and keeps moveLock set; the
                // boss vanishes when HideBoss is called.
                ani.SetInteger(aniHide, 1);
                moveLock = true;
                break;
            default:
                break;
        }
    }

    #endregion

    public override void RecvDamage(int data)
    {
        // The fraction is taken before this hit is subtracted. For example, with HPMax 100 and HP
        // 85 the fraction is 0.85, so a 10-point hit drops nothing; the next hit starts from 75
        // and drops the first coins.
        percent = (float)this.HP / (float)this.HPMax;
        if (data != 0)
        {
            UIManager.instance.onShowHud(this.gameObject, data);
        }
        HP -= data;
        // Testing 0.3 before 0.8 means a hit from 0.3 or below pays only the lower drop; the 0.8
        // drop then comes on a later hit, since two is already false.
        if (percent <= 0.3 && two)
        {
            // Coin's second argument is 10 to 15 here and 10 to 20 below, because integer
            // Random.Range excludes its upper bound.
            Coin(0, Random.Range(10, 16), 0);
            two = false;
        }
        else if (percent <= 0.8 && one)
        {
            Coin(0, Random.Range(10, 21), 0);
            one = false;
        }
        if (HP <= 0)
        {
            // Clamping keeps an overkill hit from leaving HP negative.
            HP = 0;
            Death();
        }
    }
}
