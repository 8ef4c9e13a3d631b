/*
 * Drives an enemy with no separate gun transform on a timed think/act cycle chosen by its distance
 * to the local player: it stands, then attacks, walks roughly toward the player, or walks in a
 * mostly random direction. Attacking only sets an animator trigger. Fire takes one pooled bullet,
 * places it at the spawn point and aims it from the body toward the target. Since clearVelocity
 * here leaves the animator alone, the animator's Speed is reset to 0 by the callers. Blocking
 * collisions push the body away from the contact point.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AI_Crab803 : NPCBase
{
    public GameObject[] player;
    private List<Transform> players;
    /// <summary>
    /// 近
    /// </summary>
    public float triggerDistance = 15;
    public float attactDistance = 10;
    public float maxMoveOffset = 15;
    public float maxPatrolOffset = 120;
    public float patrolShotProbility = 0.2f;
    public float moveShotProbility = 0.3f;
    public float thinkTimerMax = 0.5f;
    public float thinkTimerMin = 0.1f;
    public float executeTimerMax = 2.5f;
    public float executeTimerMin = 1.5f;
    #region 内部逻辑
    private float thinkTimer; //思考模式时间
    private float executeTimer; //执行模式时间
    private Transform point;
    private Vector3 direction;
    private float doTimer; //计时器
    private float disToTarget; //当前目标物和palyer的距离
    #endregion

    private Transform target;
    /// <summary>
    /// rig is fetched here, before Start, so it is ready for the first stand. point must be the
    /// first child.
    /// </summary>
    protected void Awake()
    {

        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        rig = gameObject.GetComponent<Rigidbody2D>();
        ani = gameObject.GetComponent<Animator>();
        point = transform.GetChild(0);
    }
    /// <summary>
    /// The first stand lasts a fixed 0.1 s; later think times are drawn at each selection.
    /// </summary>
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        Speed = 6f;
        RegistObj();
        thinkTimer = .1f;
        executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);

    }
    /// <summary>
    /// 获取player单位
    /// </summary>
    protected void RegistObj()
    {
        // FixedUpdate uses target on every step, so it must be set by then.
        target = GameManager.LocalPlayerTransform;

    }
    //事件驱动
    private bool moveLock; //位移状态锁
    /// <summary>
    /// moveLock keeps one action from thinkTimer until executeTimer, then the reset branch starts a
    /// new cycle with a stand. If thinkTimer reaches executeTimer, no action is chosen that cycle.
    /// </summary>
    private void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;
        if (doTimer < thinkTimer && !moveLock)
        {
            stand();
        }
        else if (doTimer < executeTimer)
        {
            //移动锁打开
            if (!moveLock)
            {
                thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                // Example with the defaults: distance 9.9 attacks, 10 moves, and 15 patrols.
                disToTarget = Vector2.Distance(target.position, transform.position);
                //当前状态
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
            moveLock = false; //刷新move状态锁
            doTimer = 0;
            executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax); //刷新执行模式时间

        }
        // Passes the vector from the body to the target, with a null gun transform, on every step.
        ChangeGunRotation((Vector2)(target.position - transform.position), null, false, true);
    }
    private void stand()
    {
        // clearVelocity here leaves the animator alone, so Speed is reset to 0 here.
        clearVelocity();
        rig.velocity = Vector2.zero;
        ani.SetFloat("Speed", 0);
    }
    /// <summary>
    /// 攻击
    /// </summary>
    private void attact()
    {
        clearVelocity();
        // Speed is reset here for the same reason. patorl, called by name, restarts walking one
        // second later.
        ani.SetFloat("Speed", 0);
        fire();
        Invoke("patorl", 1);
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        // Up to ±15 of noise per axis; normalizing keeps the speed at 6.
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }
    /// <summary>
    /// 巡逻
    /// </summary>
    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        // Up to ±120 of noise per axis, so the heading is mostly random.
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

    }
    public void fire()
    {
        // Only sets the animator trigger; this method creates no bullet.
        ani.SetTrigger("attack");
    }
    private void Fire()
    {
        // The bullet is placed at point but aimed along the vector from the body to the target. No
        // velocity is set here.
        GameObject bullet = ObjectPool.GetInstance().GetObj("path_finding_missile");
        bullet.GetComponent<NPCBulletBase>().Damage = Damage;
        bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
        bullet.transform.position = point.position;
        bullet.transform.rotation = ChangeGunRotation((Vector2)(target.position - transform.position));
    }
    private void clearVelocity()
    {
        // Only zeroes the velocity; the animator's Speed is handled by callers.
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// 阻挡碰撞
    /// </summary>
    /// <param name="collision"></param>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (!enabled) return;
        // A layer-9 contact replaces the velocity with a unit-length push away from the first
        // contact point, which lasts until the next stand or walk.
        if (collision.gameObject.layer == 9)
        {
            clearVelocity();
            direction = (Vector2)transform.position - collision.contacts[0].point;
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }
        if (collision.gameObject.tag == "Player")
        {

        }
    }
    public override void Dead()
    {
        // Removes only the CapsuleCollider2D; the base Dead is not called.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
