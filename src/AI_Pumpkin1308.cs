/*
 * Runs the same stand-then-act cycle as the other NPCs against the local player. FixedUpdate picks
 * at most one action per cycle under moveLock and, on every step, turns the gun child toward the
 * target. The actions set velocity at Speed 6 and drive the animator's Speed parameter: 3 while
 * moving, 0 whenever velocity is cleared. An attack fires one spreading bullet from point and
 * schedules a patrol one second later. Wall hits bounce the body away at unit speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Pumpkin1308 : NPCBase
{

    #region 参数配置
    public float thinkTimerMax = 0.5f;          //思考时间间隔最大值
    public float thinkTimerMin = 0.1f;          //思考时间间隔最小值

    public float executeTimerMax = 2.5f;        //A正在执行时间的最大值
    public float executeTimerMin = 1.5f;        //A正在执行时间的最小值

    /// <summary>
    /// Below 10 units the enemy attacks, from 10 to 15 it moves, and beyond 15 it patrols.
    /// </summary>
    public float triggerDistance = 15;          //触发A的距离
    public float attactDistance = 10;           //触发A attact的距离
    public float maxMoveOffset = 15;            //move状态下移到point偏移的最大值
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
    private Transform point;
    private Transform gun;
    private Vector3 direction;

    //执行和思考计时器
    private float doTimer;
    //距离
    private float disToTarget;

    //需要铁追踪的目标
    private Transform target;
    //锁定状态
    private bool moveLock;

    protected void Awake()
    {
        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
        // Child 0 of child 0 becomes point and child 0 becomes gun, so the prefab must keep that
        // hierarchy.
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }

    // Use this for initialization
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        // Speed is fixed at 6 here, overriding whatever value it had before Start.
        Speed = 6;
        RegistObj();
        rig = gameObject.GetComponent<Rigidbody2D>();
        //初始化思考
        thinkTimer = 0.1f;
        // The first cycle stands for 0.1 seconds before acting.
        executeTimer = Random.Range(executeTimerMin, executeTimerMax);
    }

    protected void RegistObj()
    {
        target = GameManager.LocalPlayerTransform;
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
                // The lock makes the distance check and action run once per cycle instead of on
                // every fixed step.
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
        // Runs after the phase logic on every step, in every phase, using the direction from the
        // gun to the target.
        ChangeGunRotation(target.position - gun.position, gun, true, true);
    }

    /// <summary>
    /// 停止
    /// </summary>
    void stand()
    {
        //刚体消除惯性的

        clearVelocity();
        rig.velocity = Vector2.zero;
    }

    /// <summary>
    /// 攻击
    /// </summary>
    void attact()
    {
        clearVelocity();
        //攻击逻辑
        fire();
        // Patrol is scheduled one second after the shot, so the enemy starts moving again while
        // the cycle stays locked.
        Invoke("patorl", 1);
    }


    /// <summary>
    /// 追人
    /// </summary>
    void move()
    {
        clearVelocity();
        // clearVelocity has just set the animator Speed to 0; this sets it to 3 for the movement
        // animation.
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        direction.x += Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += Random.Range(-maxMoveOffset, maxMoveOffset);

        // Normalizing keeps the speed at 6 at any distance; a zero direction stops the body.
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }

    /// <summary>
    /// 围绕玩家移动
    /// </summary>
    void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);

        direction = target.position - transform.position;
        // Offsets of up to 120 per axis usually outweigh the target direction, so the wander is
        // mostly random.
        direction.x += Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += Random.Range(-maxPatrolOffset, maxPatrolOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

    }

    public void fire()
    {
        // Spawns one bullet at point with point's rotation and moves it along its local right at 6
        // units per second.
        GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_npc_spread");
        bullet.GetComponent<NPCBulletBase>().Damage = Damage;
        bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
        bullet.transform.position = point.position;
        bullet.transform.rotation = point.rotation;
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 6;
    }

    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Every action and every wall hit passes through here, so the animator Speed always drops
        // to 0 before any new movement value.
        ani.SetFloat("Speed", 0);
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
            // The push away from the first contact point is normalized, so the bounce speed is 1.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }

        ////撞人
        if (collision.gameObject.tag == "Player")
        {
        }
    }

    //敌人死亡
    public override void Dead()
    {
        // Only the capsule collider is removed.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
