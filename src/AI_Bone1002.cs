/*
 * Drives a ranged enemy on a timed think/act cycle run in physics steps. It stands still for a
 * short think time, then measures the distance to the local player's transform once per cycle. At
 * short range it fires one bullet prefab, at middle range it walks roughly toward the player, and
 * beyond that it walks in a mostly random direction. The chosen velocity is kept until the execute
 * time runs out, when the timer and lock reset and a new cycle starts. The gun child is re-aimed
 * at the player every step, and blocking collisions push the body away from the contact.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AI_Bone1002 : NPCBase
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
    /// Registers for message ids 9002 and 9003 and caches the gun and spawn point. The hierarchy
    /// must have a first child (the gun) that has its own first child (the spawn point), or
    /// GetChild throws.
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
    /// The first think time is fixed at 0.1 s so the first cycle stands only briefly. executeTimer
    /// is drawn from 1.5 to 2.5 s with the default inspector values.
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
        // FixedUpdate dereferences target on every step, so LocalPlayerTransform must already be
        // set when Start runs.
        target = GameManager.LocalPlayerTransform;
    }
    //事件驱动
    private bool moveLock; //位移状态锁
    /// <summary>
    /// moveLock stays true from the moment an action is chosen until the reset branch, so each
    /// cycle picks at most one action. Example with thinkTimer 0.3 and executeTimer 2.0: the body
    /// stands while doTimer &lt; 0.3, picks an action on the first step at or past 0.3, keeps it
    /// until 2.0, then resets. The thinkTimer drawn at selection time applies only to the next
    /// cycle. If inspector values let thinkTimer reach executeTimer, the cycle resets without
    /// acting.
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
                // Example with the defaults: a distance of 8 attacks, 12 moves and 20 patrols. A
                // distance of exactly 10 falls to move.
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
        // Runs on every step whatever branch ran, so the gun tracks the target even while standing
        // or walking.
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
        // Invoke looks patorl up by its string name, so renaming the method silently stops the
        // call. One second later it starts a patrol walk even though moveLock is still set for
        // this cycle.
        clearVelocity();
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
        // Example with the target at (12,0) and offsets of (-14,5): direction becomes (-2,5), so
        // the enemy walks partly away. Normalizing keeps the speed at 6 whatever the offset, and a
        // zero vector gives zero velocity.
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
        // Offsets of up to ±120 per axis dwarf distances near 15, so the heading is mostly random
        // with only a slight pull toward the target.
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

    }
    public void fire()
    {
        // The position is set on the loaded prefab before Instantiate, so the copy starts at
        // point. The rotation copied from point is then replaced by the aim toward the target from
        // the gun, and the bullet flies at speed 6 along its right axis.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Bullets/bullet_npc_missile");
        prefab.transform.position = point.position;
        GameObject bullet = Instantiate(prefab);
        bullet.GetComponent<NPCBulletBase>().Damage = Damage;
        bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
        bullet.transform.rotation = point.rotation;
        bullet.transform.rotation = ChangeGunRotation((Vector2)(target.position - gun.transform.position));
        bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.right).normalized * 6;
    }
    private void clearVelocity()
    {
        // Also sets the animator's Speed to 0. move and patorl set it back to 3 after calling
        // this, so that order matters.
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
        // contact point. The push lasts until the next stand or patorl call overwrites it.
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
        // Removes only the CapsuleCollider2D and does not call the base Dead.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
