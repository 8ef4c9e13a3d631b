/*
 * Runs a shooting robot on a repeating cycle that FixedUpdate drives with doTimer. It stands until
 * thinkTimer, makes one decision, lets that action run until executeTimer, then resets doTimer and
 * redraws executeTimer. Closer than attactDistance it fires one shot and patrols a second later;
 * within triggerDistance it moves roughly toward the local player; otherwise it patrols in a
 * near-random direction. moveLock limits it to one decision per cycle. ChangeGunRotation is called
 * every step with the gun child and the direction to the player, and shots leave along the
 * muzzle's right axis.
 */
using System.Collections.Generic;
using UnityEngine;

//机械人人工智能类
public class AI_Motorart903 : NPCBase {
    /* 实现思路
     * 实现机械人的时间判断分层，玩家玩家--1级巡逻--2级追踪--3级攻击
     * 思路类似于摩托机人人工智能类
     */
    /// <summary>
    /// 玩家数组
    /// </summary>
    public GameObject[] player;

    /// <summary>
    /// 玩家集合
    /// </summary>
    private List<Transform> players;

    #region 新手引导关卡

    /// <summary>
    /// 思考时间间隔的最大值
    /// </summary>
    public float thinkTimerMax = 0.5f;

    /// <summary>
    /// 思考时间间隔的最小值
    /// </summary>
    public float thinkTimerMin = 0.1f;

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

    /// <summary>
    /// 追踪距离
    /// </summary>
    public float triggerDistance = 15f;

    /// <summary>
    /// 攻击距离
    /// </summary>
    public float attactDistance = 10f;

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

    #region 枪相关
    Transform point; //枪口

    Transform gun; //枪的旋转物体

    #endregion

    private new Vector3 direction;

    private float doTimer;

    private float disToTarget;

    private Transform target;

    private bool moveLock;
    
    #region Unity生命周期
    protected void Awake()
    {
        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        ani = this.gameObject.GetComponent<Animator>();

        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }

    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        Speed = 6;
        RegistObj();

        rig = this.gameObject.GetComponent<Rigidbody2D>();
        // 初始化思考时间和动作时间
        thinkTimer = 0.1f;
        executeTimer = Random.Range(executeTimerMin, executeTimerMax);
    }

    /// <summary>
    /// 实现注册有关玩家角色的信息
    /// </summary>
    protected void RegistObj()
    {
        target = GameManager.LocalPlayerTransform;
    }
    #endregion

    #region FixedUpdate 方法
    private void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;
        // The moveLock test matters because a freshly redrawn thinkTimer can exceed the current
        // doTimer; without it the robot would drop back into stand mid-action. Example with
        // thinkTimer 0.3 and executeTimer 2.0: it stands until 0.3 s, decides once, keeps that
        // velocity until 2.0 s, then resets.
        if (doTimer < thinkTimer && moveLock == false)
        {
            stand();
        }
        else if (doTimer < executeTimer)
        {
            if (moveLock == false)
            {
                thinkTimer = Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                disToTarget = Vector2.Distance(target.position, this.transform.position);
                if (disToTarget < attactDistance)
                {
                    attact();
                }
                else if (disToTarget < triggerDistance)
                {
                    move();
                }
                else
                {
                    patorl();
                }
            }
        }
        else
        {
            // The reset step neither stands nor acts, and the next step stands again because
            // moveLock is now false.
            moveLock = false;
            doTimer = 0;
            executeTimer = Random.Range(executeTimerMin, executeTimerMax);
        }
        ChangeGunRotation(target.position - gun.position, gun, true, true);
    }

    /// <summary>
    /// 站立
    /// </summary>
    private void stand()
    {
        clearVelocity();
        rig.velocity = Vector2.zero;
        ani.SetFloat("Speed", 0f);
    }

    /// <summary>
    /// 攻击玩家
    /// </summary>
    private void attact()
    {
        clearVelocity();
        ani.SetFloat("Speed", 0f);
        fire();
        // Invoke runs patorl one second later wherever the cycle is by then.
        Invoke("patorl", 1f);
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = (target.position - transform.position);
        // Offsets of up to 15 per axis are comparable to the 10 to 15 distance at which move is
        // chosen, so the heading is only roughly toward the target.
        direction.x += Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += Random.Range(-maxMoveOffset, maxMoveOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }

    /// <summary>
    /// 巡逻
    /// </summary>
    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = (target.position - transform.position);
        // Offsets of up to 120 usually outweigh the real direction; a target 20 units away on x
        // with offsets (−90, 60) gives (−70, 60), heading away from it.
        direction.x += Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }

    /// <summary>
    /// 射击
    /// </summary>
    public void fire()
    {
        GameObject obj = ObjectPool.GetInstance().GetObj("bullet_fire_chili");
        obj.GetComponent<NPCBulletBase>().Damage = this.Damage;
        obj.GetComponent<NPCBulletBase>().Effect = string.Empty;
        obj.transform.position = point.position;
        // Speed 10 along the muzzle's right axis, so the shot follows whatever rotation the gun
        // child has.
        obj.GetComponent<Rigidbody2D>().velocity = point.right.normalized * 10;
    }

    /// <summary>
    /// 清除速度
    /// </summary>
    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    #endregion

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (enabled ==false)
        {
            return;
        }
        if (collision.gameObject.layer == 9)
        {
            clearVelocity();
            // Pushes away from the first contact point; the vector is normalized and not scaled by
            // Speed, so the robot backs off at speed 1 until the next stand or decision.
            direction = (Vector2)transform.position - collision.contacts[0].point;
            this.transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }
    }

    public override void Dead()
    {
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
