/*
 * Runs a wandering enemy on a repeating fixed-step cycle. It stands still for a short think time,
 * then once per cycle measures its distance to the local player and either attacks, chases with a
 * small random heading error, or patrols with a large one. It holds that velocity until a random
 * execute time runs out. Attacking hides the gun and plays an animation, and Attack spawns one
 * bullet at the muzzle and shows the gun again. The sprite is mirrored to face the player every
 * step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Protocol;

public class AI_Ghost1104 : NPCBase
{
    public GameObject[] player;
    private List<Transform> players;

    [Header("每次思考的时间的最大值"), SerializeField]
    public float thinkTimerMax = 0.5f;

    [Header("每次思考的时间的最小值"), SerializeField]
    public float thinkTimerMin = 0.1f;

    [Header("每次执行的时间的MAX值"), SerializeField]
    public float executeTimerMax = 2.5f;

    [Header("每次执行的时间MIn值"), SerializeField]
    public float executeTimerMin = 1.5f;

    [Header("触发距离"), SerializeField]
    public float triggerDistance = 15;

    [Header("攻击距离"),SerializeField]
    public float attactDistance = 10;

    [Header("移动偏移量"), SerializeField]
    public float maxMoveOffset = 15;

    [Header("巡逻偏移量"), SerializeField]
    public float maxPatrolOffset = 120;

    [Header("巡逻射击偏移量"), SerializeField]
    public float patrolShotProbility = 0.2f;

    [Header("走动射击偏移量"), SerializeField]
    public float moveShotProbility = 0.3f;

    float thinkTimer;//思考计时，每有变化就会产生
    float executeTimer;//执行计时，每次成功执行都会刷新
    Transform point;

    Transform gun;

    Vector3 direction;

    float doTimer;
    float disToTarget;

    bool isChop;

    Quaternion startQua;
    Quaternion attackQua;

    Transform target;
    /// <summary>
    /// Set once this cycle's action is chosen. It blocks both standing and a second decision until
    /// the reset branch clears it.
    /// </summary>
    bool moveLock;

    protected void Awake()
    {
        msgs = new int[] { (int)ProtoCode.SyncXplayerAnimatorParam, (int)ProtoCode.SyncXobjectIdlePosition };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
        // Requires the gun (first child) to have a child of its own, or GetChild throws.
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        // Set in Start, so it replaces any inspector or base value. It scales move and patrol
        // velocities.
        Speed = 6;
        RegistObj();
        rig = gameObject.GetComponent<Rigidbody2D>();
        thinkTimer = 0.1f;
        executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);
    }

    protected void RegistObj()
    {
        target = GameManager.LocalPlayerTransform;
    }

    private void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;

        // Example with thinkTimer 0.3 and executeTimer 2.0. While doTimer is below 0.3 it stands,
        // and at the first step at or past 0.3 it decides once. It then coasts until 2.0, when the
        // last branch resets doTimer to 0 and the following step stands again.
        if (doTimer < thinkTimer && !moveLock) //一开始思考
        {
            stand();
        }
        else if (doTimer < executeTimer) //思考结束执行
        {
            if (!moveLock)
            {
                // The new think time takes effect only from the next cycle, because standing waits
                // for moveLock to clear.
                thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                // With the defaults: under 10 it attacks, from 10 up to 15 it moves, and beyond
                // that it patrols.
                disToTarget = Vector2.Distance(target.position, transform.position);

                if(disToTarget<attactDistance)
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
            // The reset step neither stands nor acts. It only draws the execute time for the next
            // cycle.
            moveLock = false;
            doTimer = 0;
            executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);
        }
        AimRotation(target.position-transform.position);
    }
    /// <summary>
    /// Only the sign of x matters, and when x is exactly 0 the previous facing is kept.
    /// </summary>
    protected void AimRotation(Vector2 moveTarget)
    {
        if (moveTarget.x < 0)
        {
            transform.GetComponent<SpriteRenderer>().flipX = true;
            gun.transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (moveTarget.x > 0)
        {
            transform.GetComponent<SpriteRenderer>().flipX = false;
            gun.transform.localScale = Vector3.one * 1;
        }
    }
    private void stand()
    {
        clearVelocity();
        rig.velocity = Vector3.zero;
    }

    private void attact()
    {
        clearVelocity();
        fire();
        // One second later patorl replaces the zero velocity with a patrol heading, whatever phase
        // the cycle is in by then.
        Invoke("patorl", 1);
    }

    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        // Offsets are added per axis before normalizing. With the target 12 units right and
        // offsets +3 and -9, direction (15, -9) normalizes to about (0.86, -0.51), giving velocity
        // (5.1, -3.1) at Speed 6.
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized*Speed;
    }

    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        // At ±120 per axis the offset can outweigh the target direction unless the target is far
        // away, so patrol headings vary widely.
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized*Speed;
    }
    public void fire()
    {
        // The gun stays hidden until Attack runs and reactivates it.
        gun.gameObject.SetActive(false);
        ani.SetTrigger("attack");
    }
    private void Attack()
    {
        GameObject go = LoadTool.GetInstance().LoadGameObj("bullet_npc_ghost");
        go.GetComponent<NPCBulletBase>().Damage = this.Damage;
        go.GetComponent<NPCBulletBase>().Effect = string.Empty;
        go.transform.position = point.position;
        go.transform.rotation = ChangeGunRotation(target.position - transform.position, null, false, false);
        gun.gameObject.SetActive(true);
    }
    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
        ani.SetFloat("Speed",0);
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Unity still delivers collision callbacks to disabled components, so this check keeps a
        // disabled AI from reacting.
        if (!this.enabled) return;
        if (collision.gameObject.layer == 9)
        {
            clearVelocity();
            direction = transform.position - (Vector3)collision.contacts[0].point;
            // Pushes straight away from the first contact at speed 1 until stand or the next
            // action overwrites the velocity.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }

    }
    public override void Dead()
    {
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
