/*
 * Drives an enemy on a timed think/act cycle: it stands briefly, then picks one action per cycle
 * by its distance to the local player. Close up it fires a three-shot burst over time, at middle
 * range it walks roughly toward the player, and farther out it walks in a mostly random direction.
 * The gun child is re-aimed every physics step, and because the burst reads the spawn point at
 * each shot, later shots follow the updated aim. Blocking collisions push the body away from the
 * contact point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Ai_Cabrite : NPCBase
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
    private Transform gun;
    private Vector3 direction;
    private float doTimer; //计时器
    private float disToTarget; //当前目标物和palyer的距离
    #endregion

    private Transform target;
    /// <summary>
    /// The gun must be the first child and the spawn point its first child; both are read by every
    /// shot and every aim step.
    /// </summary>
    protected void Awake()
    {

        msgs = new int[] { 9002, 9003 };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }
    /// <summary>
    /// The first cycle stands for a fixed 0.1 s before choosing. Later think times are drawn at
    /// each selection.
    /// </summary>
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        Speed = 6f;
        RegistObj();
        rig = gameObject.GetComponent<Rigidbody2D>();
        thinkTimer = .1f;
        executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);

    }
    /// <summary>
    /// 获取player单位
    /// </summary>
    protected void RegistObj()
    {
        // target must be non-null by the first FixedUpdate, which dereferences it.
        target = GameManager.LocalPlayerTransform;
    }
    //事件驱动
    private bool moveLock; //位移状态锁
    /// <summary>
    /// moveLock holds one chosen action from thinkTimer until executeTimer; the reset branch then
    /// zeroes doTimer so the next cycle starts by standing. If thinkTimer reaches or passes
    /// executeTimer, that cycle resets without acting.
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
                // Example with the defaults: at distance 7 it attacks, at 13 it moves, and at 40
                // it patrols.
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
        // Runs every step, including during a burst, so each bullet of a burst leaves along the
        // current aim.
        ChangeGunRotation((Vector2)(target.position - gun.position), gun, true,true);
    }
    private void stand()
    {
        clearVelocity();
        rig.velocity = Vector2.zero;
    }
    /// <summary>
    /// 攻击
    /// </summary>
    private void attact()
    {
        clearVelocity();
        fire();
        // patorl is called by name one second later. The burst spans 0.4 s, so this walk starts
        // after the last shot.
        Invoke("patorl",1);
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        // Noise of up to ±15 per axis; normalizing keeps the speed at Speed.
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
        // Noise of up to ±120 per axis makes the heading mostly random near the target.
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

    }
    /// <summary>
    /// Returns at once; the shots are spread over later frames by the coroutine.
    /// </summary>
    public void fire()
    {
        StartCoroutine(CdFire());
    }
    /// <summary>
    /// Shots leave at 0, 0.2 and 0.4 s. Each takes point's position and rotation at that moment and
    /// flies at speed 10 along point.right. Damage and Effect are set on every shot taken from the
    /// pool.
    /// </summary>
    IEnumerator CdFire()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_npc_long");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
            bullet.transform.position = point.position;
            bullet.transform.rotation = point.rotation;
            bullet.GetComponent<Rigidbody2D>().velocity = point.right * 10;
            yield return new WaitForSeconds(0.2f);
        }
    }
    private void clearVelocity()
    {
        // Also zeroes the animator's Speed; move and patorl set it to 3 afterward.
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        ani.SetFloat("Speed", 0);
    }

    /// <summary>
    /// 阻挡碰撞
    /// </summary>
    /// <param name="collision"></param>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (!enabled) return;
        // A layer-9 contact replaces the velocity with a unit-length push away from the first
        // contact point.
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
        // Removes only the CapsuleCollider2D.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
