/*
 * Drives an enemy that, once per timed cycle, either attacks, walks roughly toward the local
 * player or walks in a mostly random direction, choosing by distance. Its attack fires a
 * five-bullet fan from the spawn point. At the same moment it swings the gun child through a fixed
 * arc using two chained coroutines. isChop is shared between the swing coroutine and FixedUpdate;
 * while it is set, FixedUpdate stops re-aiming the gun so the swing is not overwritten. Blocking
 * collisions push the body away from the contact point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class AI_Bone1003 : NPCBase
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
    private Quaternion startQua;
    private bool isChop;
    private Quaternion attackQua;

    /// <summary>
    /// The gun must be the first child and the spawn point the gun's first child, or GetChild
    /// throws.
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
    /// The first think time is a fixed 0.1 s. Each execute time is drawn between executeTimerMin
    /// and executeTimerMax, 1.5 to 2.5 s by default.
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
        // FixedUpdate uses target on every step, so it must be non-null once Start has run.
        target = GameManager.LocalPlayerTransform;
    }
    //事件驱动
    private bool moveLock; //位移状态锁
    /// <summary>
    /// The body stands until doTimer reaches thinkTimer. It then picks one action under moveLock
    /// and holds it until doTimer reaches executeTimer, when the lock, timer and execute time
    /// reset. A thinkTimer drawn during selection applies only to the next cycle.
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
                // Example with the defaults: a distance of 9 attacks, 14 moves and 30 patrols.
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
        // Without this check, the per-step aim would overwrite the gun's localRotation that Chop
        // and Recover are lerping.
        if (!isChop)
        {
            ChangeGunRotation((Vector2)(target.position - gun.position), gun, true,true);
        }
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
        // Invoke by name: patorl runs one second later, even while moveLock still holds this
        // cycle.
        Invoke("patorl", 1);
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        // Each axis gets up to ±15 of noise. After normalizing, the speed is always Speed (6)
        // unless the sum is zero.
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
        // With ±120 of noise the heading is mostly random.
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;

    }
    /// <summary>
    /// Attack runs first, so the fan is centred on the gun's aim before WeaponAttack snaps it to
    /// the swing start.
    /// </summary>
    public void fire()
    {
        Attack();
        StartCoroutine(WeaponAttack());
    }
    private void Attack()
    {
        float aimAngle;
        // Quaternion.Angle is unsigned (0 to 180°), so the sign comes from the gun's z angle.
        // Example: if the point shares the gun's rotation and the gun's z is 330, the angle is 30
        // and is negated to -30°.
        if (gun.rotation.eulerAngles.z <= 180)
        {
            aimAngle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad;
        }
        else
        {
            aimAngle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad * (-1);
        }
        // The first loop (i = 0, 1, 2) covers aim, aim-15 and aim-30; the second (i = 1, 2) adds
        // aim+15 and aim+30, so five bullets with no duplicate at aim. Example with aim 20°: -10,
        // 5, 20, 35, 50.
        float deltaAngle = 15 * Mathf.Deg2Rad;
        for (int i = 0; i < 3; i++)
        {
            GameObject fireBullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            // The bullet is offset 0.01 units along its fan angle. Rotation and velocity are both
            // taken from that offset, so each bullet flies outward along its own angle at speed
            // 10.
            fireBullet.transform.position = point.position + new Vector3(Mathf.Cos(aimAngle - i * deltaAngle) * 0.01f, Mathf.Sin(aimAngle - i * deltaAngle) * 0.01f);
            fireBullet.transform.rotation = ChangeGunRotation((Vector2)(fireBullet.transform.position - point.transform.position));
            fireBullet.GetComponent<Rigidbody2D>().velocity = ((fireBullet.transform.position - (point.position)).normalized) * 10;
            fireBullet.GetComponent<NPCBulletBase>().Damage = Damage;
            fireBullet.GetComponent<NPCBulletBase>().Effect = String.Empty;
        }
        for (int i = 1; i < 3; i++)
        {
            GameObject fireBullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            fireBullet.transform.position = point.position + new Vector3(Mathf.Cos(aimAngle + i * deltaAngle) * 0.01f, Mathf.Sin(aimAngle + i * deltaAngle) * 0.01f);
            fireBullet.transform.rotation = ChangeGunRotation((Vector2)(fireBullet.transform.position - point.transform.position));
            fireBullet.GetComponent<Rigidbody2D>().velocity = ((fireBullet.transform.position - (point.position)).normalized) * 10;
            fireBullet.GetComponent<NPCBulletBase>().Damage = Damage;
            fireBullet.GetComponent<NPCBulletBase>().Effect = String.Empty;
        }
    }
    /// <summary>
    /// flipX picks which way the gun sweeps. Example, not flipped, with a start z of 10: the gun
    /// snaps to 95, sweeps toward -80 over 0.2 s, then returns to 10 over 0.15 s. isChop clears
    /// after about 0.35 s, shorter than the default minimum cycle of 1.5 s, so swings do not
    /// overlap.
    /// </summary>
    private IEnumerator WeaponAttack()
    {
        isChop = true;
        startQua = gun.localRotation;
        if (transform.GetComponent<SpriteRenderer>().flipX)
        {
            attackQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 90);
        }
        else
        {
            attackQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 90);
        }
        gun.localRotation = attackQua;
        // Yielding on StartCoroutine waits for Chop to finish before Recover begins.
        yield return StartCoroutine(Chop(0.2f));
        yield return StartCoroutine(Recover(0.15f));
        isChop = false;
    }
    private IEnumerator Chop(float time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            // Each step lerps from the current rotation with a growing t, so the motion eases in.
            // Once dur reaches time, t is at least 1 and Quaternion.Lerp clamps it, landing
            // exactly on targetQua; at 0.02 s steps that takes about ten steps.
            gun.localRotation = Quaternion.Lerp(gun.localRotation, targetQua, dur / time);
            yield return new WaitForFixedUpdate();
        }
    }
    private IEnumerator Recover(float time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            // Same easing as Chop, but toward the rotation saved before the swing.
            gun.localRotation = Quaternion.Lerp(gun.localRotation, startQua, dur / time);
            yield return new WaitForFixedUpdate();
        }
    }
    private void clearVelocity()
    {
        // Also zeroes the animator's Speed. move and patorl then set it to 3 again.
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
        // Removes only the CapsuleCollider2D; the base Dead is not called.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
