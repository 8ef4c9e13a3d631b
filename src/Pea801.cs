/*
 * A melee enemy running the same stand-then-act cycle, targeting the first Player-tagged object
 * found at Start. Its attack only triggers an animation. Attack and AniEnd are not called in this
 * class: Attack deals 2 damage with knockback to a player within 2 units and damages boxes, and
 * AniEnd stops the body and patrols. Moving uses Speed 6, and patrolling moves at unit speed. The
 * gun rotation is updated toward the target on every step.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pea801 : NPCBase
{

    #region 参数配置
    public float thinkTimerMax = 0.5f;          //思考时间间隔最大值
    public float thinkTimerMin = 0.1f;          //思考时间间隔最小值

    public float executeTimerMax = 2.5f;        //A正在执行时间的最大值
    public float executeTimerMin = 1.5f;        //A正在执行时间的最小值

    public float triggerDistance = 15;          //触发A的距离
    public float attactDistance = 10;           //触发A attact的距离
    /// <summary>
    /// This field has no default, so move heads straight at the target unless a value is set
    /// elsewhere.
    /// </summary>
    public float maxMoveOffset;                 //move状态下移到point偏移的最大值
    public float maxPatrolOffset = 120;         //patorl状态下游走到point偏移的最大值

    public float patrolShotProbility = 0.2f;    //patorl状态下或射击的概率
    public float moveShotProbility = 0.3f;      //move状态下或射击的概率
    #endregion

    public GameObject[] player;
    private List<Transform> players;

    //cold 思考和执行时间
    private float thinkTimer;
    private float executeTimer;

    //point相对于角色的位置
    private Vector3 direction;

    //执行和思考计时器
    private float doTimer;
    //距离
    private float disToTarget;

    //需要铁追踪的目标
    private Transform target;
    //锁定状态
    private bool moveLock;

    private Collider2D[] enemys;
    private GameObject enemy;

    protected void Awake()
    {
        msgs = new int[] { 9002, 9003 };
        // rig is cached in Awake, before any action can use it.
        rig = gameObject.GetComponent<Rigidbody2D>();
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
    }

    // Use this for initialization
    protected void Start()
    {
        Speed = 6;
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        RegistObj();
        //初始化思考
        thinkTimer = Random.Range(thinkTimerMin, thinkTimerMax);
        executeTimer = Random.Range(executeTimerMin, executeTimerMax);
    }

    protected void RegistObj()
    {
        //将玩家数据放入玩家list
        for (int i = 0; i < player.Length; i++)
        {
            players.Add(player[i].transform);
        }
        // At least one Player-tagged object must exist at Start, or players[0] throws.
        target = players[0];
    }

    void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;

        //思考
        if (doTimer < thinkTimer && !moveLock)
        {
            stand();
        }
        //执行
        else if (doTimer < executeTimer)
        {
           
            if (!moveLock)//state需锁,将coldtimer恢复到0
            {
                //设定什么时间进行动作
                thinkTimer = Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                disToTarget = Vector2.Distance(target.position, transform.position);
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
            moveLock = false;
            doTimer = 0;
            executeTimer = Random.Range(executeTimerMin, executeTimerMax);
        }
        // Runs on every step, after the phase logic, with the body-to-target direction and no gun
        // transform.
        ChangeGunRotation(target.position - transform.position, null, false, true);
    }

    /// <summary>
    /// 停止
    /// </summary>
    void stand()
    {
        //刚体消除惯性的
        clearVelocity();
        ani.SetFloat("Speed", 0);
        rig.velocity = Vector2.zero;
    }


    /// <summary>
    /// 攻击
    /// </summary>

    void attact()
    {
        // The body stops and the attack animation plays; the cycle stays locked until executeTimer
        // runs out.
        clearVelocity();
        //攻击逻辑
        fire();
    }


    /// <summary>
    /// 追人
    /// </summary>
    void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 5);
        direction = target.position - transform.position;
        direction.x += Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += Random.Range(-maxMoveOffset, maxMoveOffset);

        rig.velocity = direction.normalized * Speed;
    }

    /// <summary>
    /// 围绕玩家移动
    /// </summary>
    void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 5);
        direction = target.position - transform.position;
        direction.x += Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += Random.Range(-maxPatrolOffset, maxPatrolOffset);

        // Only the direction is normalized, not scaled, so patrol moves at 1 unit per second
        // rather than at Speed.
        rig.velocity = direction.normalized;
    }

    public void fire()
    {
        ani.SetTrigger("attack");

    }

    private void clearVelocity()
    {
        // Checks that the component exists before using the cached rig.
        if (transform.GetComponent<Rigidbody2D>() != null)
            rig.velocity = Vector2.zero;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (!enabled)
        {
            return;
        }
        //撞墙
        if (collision.gameObject.layer == 9)
        {
            clearVelocity();
            direction = (Vector2)transform.position - collision.contacts[0].point;
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }

        ////撞人
        if (collision.gameObject.tag == "Player")
        {
        }
    }

    private void PositionMove()
    {
        // Velocity is direction times distance, so the body would cover the gap in about one
        // second; at 4 units away the speed is 4.
        rig.velocity = (target.position - transform.position).normalized * Vector2.Distance(transform.position, target.position) / 1;
    }

    private void Attack()
    {
        // Collects colliders within 2 units. Each Box among them takes 2 damage, and a Player
        // collider is remembered, the last one found winning.
        enemys = Physics2D.OverlapCircleAll(transform.position, 2f);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                enemy = enemys[i].gameObject;
            }
            if (enemys[i].CompareTag("Box"))
            {
                enemys[i].GetComponent<Box>().RecvDam(2);
            }
        }
        // enemy is cleared after the hit, so a later Attack with no player in range deals no
        // player damage.
        if (enemy && enemy.CompareTag("Player"))
        {
            // Knockback is a vector of length 250 pointing from this enemy to the player.
            enemy.GetComponent<PlayerBase>().RecvDamage(2, (enemy.transform.position - transform.position).normalized * 250);
            enemy = null;
        }

    }

    private void AniEnd()
    {
        clearVelocity();
        patorl();
    }

    //敌人死亡
    public override void Dead()
    {
        // Only the circle collider is removed.
        Destroy(gameObject.GetComponent<CircleCollider2D>());
    }
}
