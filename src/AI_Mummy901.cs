/*
 * Drives an enemy on a fixed-step cycle: each cycle first stands still, then picks one action by
 * its distance to the local player, holds it until the cycle time runs out, and resets.
 * FixedUpdate owns all timing through doTimer, thinkTimer, executeTimer and moveLock; attact, move
 * and patorl only set the rigidbody velocity or fire. Close range fires a fan of bullets from the
 * child point and schedules a patrol one second later. Mid range heads toward the player with a
 * small random offset, and far range wanders with a large one. Wall hits push the body away from
 * the contact point.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Mummy901 : NPCBase
{

    #region 参数配置
    /// <summary>
    /// Range for the stand phase. A cycle stands while doTimer is below the value drawn from this
    /// range.
    /// </summary>
    public float thinkTimerMax = 0.5f;          //思考时间间隔最大值
    public float thinkTimerMin = 0.1f;          //思考时间间隔最小值

    /// <summary>
    /// Range for the whole cycle. Once doTimer reaches the drawn value the cycle resets, so with
    /// the defaults a cycle lasts 1.5 to 2.5 seconds.
    /// </summary>
    public float executeTimerMax = 2.5f;        //A正在执行时间的最大值
    public float executeTimerMin = 1.5f;        //A正在执行时间的最小值

    /// <summary>
    /// Both distances are compared with the straight-line distance to the target. Below
    /// attactDistance the enemy attacks, below triggerDistance it moves, and otherwise it patrols;
    /// at 12 units with the defaults it picks move.
    /// </summary>
    public float triggerDistance = 15;          //触发A的距离
    public float attactDistance = 10;           //触发A attact的距离
    /// <summary>
    /// The offset is added to each axis of the target direction before normalizing. For a target 20
    /// units away, an offset of up to 120 makes the heading mostly random.
    /// </summary>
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
    /// <summary>
    /// Shared scratch vector, reused by move, patorl and the wall bounce.
    /// </summary>
    private Vector3 direction;

    //执行和思考计时器
    private float doTimer;
    //距离
    private float disToTarget;

    //需要铁追踪的目标
    private Transform target;
    //锁定状态
    private bool moveLock;


    /// <summary>
    /// Child 0 of child 0 becomes point and child 0 becomes gun, so the prefab must keep that
    /// hierarchy or GetChild throws.
    /// </summary>
    protected void Awake()
    {
        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }

    // Use this for initialization
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        RegistObj();
        rig = gameObject.GetComponent<Rigidbody2D>();
        //初始化思考
        thinkTimer = 0.1f;
        // The first cycle stands for 0.1 seconds before its first action.
        executeTimer = Random.Range(executeTimerMin, executeTimerMax);
    }

    protected void RegistObj()
    {
        // The target is the local player from GameManager, not an entry of the tagged player
        // array.
        target = GameManager.LocalPlayerTransform;
    }

    /// <summary>
    /// Example with thinkTimer 0.3 and executeTimer 2.0: steps below 0.3 stand, and the first step
    /// at or above 0.3 picks one action and locks. Later steps do nothing until doTimer reaches
    /// 2.0, when the lock clears and the timer restarts.
    /// </summary>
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


            // The lock makes the choice run once per cycle; without it the action would be
            // re-rolled on every fixed step.
            if (!moveLock)//state需锁,将coldtimer恢复到0
            {
                //设定什么时间进行动作
                thinkTimer = Random.Range(thinkTimerMin, thinkTimerMax);
                // The new thinkTimer applies to the next cycle, since standing waits for moveLock to
                // clear. If a drawn thinkTimer is at or above executeTimer, that cycle never
                // acts.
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

                    // Logs the angle between the body's up vector and the target direction; the
                    // angle does not affect movement.
                    Debug.Log(Vector2.Angle(transform.up, target.position - transform.position));
                    patorl();

                }
            }
        }
        else
        {
            // Clearing the lock and doTimer starts the next cycle's stand phase, using the
            // thinkTimer drawn during the last action.
            moveLock = false;
            doTimer = 0;
            executeTimer = Random.Range(executeTimerMin, executeTimerMax);
        }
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
        // Invoke by name runs patorl one second later, replacing the attack's zero velocity with a
        // wander while the cycle is still locked.
        Invoke("patorl", 1);
        Debug.Log("attact");
    }


    /// <summary>
    /// 追人
    /// </summary>
    void move()
    {
        clearVelocity();
        direction = target.position - transform.position;
        // Each axis gets its own offset within ±maxMoveOffset, so near the target the heading can
        // turn sideways or flip.
        direction.x += Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += Random.Range(-maxMoveOffset, maxMoveOffset);

        // Normalizing keeps the speed at Speed whatever the distance. A zero direction normalizes
        // to zero, which stops the body.
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

        Debug.Log("move");

    }

    /// <summary>
    /// 围绕玩家移动
    /// </summary>
    void patorl()
    {
        clearVelocity();

        direction = target.position - transform.position;
        direction.x += Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += Random.Range(-maxPatrolOffset, maxPatrolOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

        Debug.Log("patorl");

    }

    /// <summary>
    /// Fires 11 bullets 9° apart. The first loop covers angle down to angle − 45° and the second
    /// covers angle + 9° up to + 45°. Each bullet spawns 0.01 units out along its heading and is
    /// pushed along that offset, so 0.01 × 15000 gives a force of 150.
    /// </summary>
    public void fire()
    {
        float angle;
        //发射子弹
        if (transform.rotation.eulerAngles.z <= 180)
        {
            // Quaternion.Angle is unsigned (0 to 180), so the body's z rotation supplies the sign:
            // up to 180 degrees stays positive, and above it turns negative.
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad;

        }
        else
        {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad * -1;

        }

        float deltaAngle = 9f * Mathf.Deg2Rad;
        for (int i = 0; i < 6; i++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle - i * deltaAngle) * 0.01f,
                                                                     Mathf.Sin(angle - i * deltaAngle) * 0.01f);
            bullet.transform.localScale = 3 * Vector3.one;
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 15000);
        }
        for (int i = 1; i < 6; i++)
        {

            GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.transform.localScale = 3 * Vector3.one;
            bullet.transform.position = point.position + new Vector3(Mathf.Cos(angle + i * deltaAngle) * 0.01f,
                                                                       Mathf.Sin(angle + i * deltaAngle) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 15000);
        }
    }

    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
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
            // On a layer 9 contact, the velocity becomes a unit-speed push away from the first
            // contact point.
            direction = (Vector2)transform.position - collision.contacts[0].point;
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
        // Only the capsule collider is removed; the object itself stays.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
