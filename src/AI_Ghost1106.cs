/*
 * Runs a think-then-act cycle against the local player and aims its gun at the player on every
 * fixed step. Its attack fires three arrows at once in a fan around the muzzle's facing, and one
 * second later it switches to a patrol heading. Pressing Space also triggers an attack
 * immediately, outside the timed cycle. Layer-9 collisions push it away from the contact point.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Protocol;

public class AI_Ghost1106 : NPCBase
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
    /// <summary>
    /// Muzzle point, the first child of the gun. Arrows spawn here and take its rotation.
    /// </summary>
    Transform point;

    Transform gun;

    Vector3 direction;

    float doTimer;
    float disToTarget;

    Transform target;
    bool moveLock;

    protected void Awake()
    {
        msgs = new int[] { (int)ProtoCode.SyncXplayerAnimatorParam, (int)ProtoCode.SyncXobjectIdlePosition };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
        point = transform.GetChild(0).GetChild(0);
        gun = transform.GetChild(0);
    }
    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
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

        // If executeTimer is 1.8, the reset branch runs on the first step where doTimer reaches
        // 1.8. After that doTimer restarts from 0 and standing resumes.
        if (doTimer < thinkTimer && !moveLock) //一开始思考
        {
            stand();
        }
        else if (doTimer < executeTimer) //思考结束执行
        {
            if (!moveLock)
            {
                thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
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
            moveLock = false;
            doTimer = 0;
            executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);
        }
        
        // Aim is refreshed every step, including during attacks, so arrows always leave along the
        // muzzle's current rotation.
        ChangeGunRotation(target.position-gun.position,gun,true,true);

        // Independent of the timers and moveLock, so a press attacks even mid-move and also
        // schedules another delayed patorl.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            attact();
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
        // The patrol heading replaces the zero velocity one second later, regardless of the cycle.
        Invoke("patorl", 1);
    }

    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        // The target direction plus a random per-axis offset of up to 15, normalized and scaled by
        // Speed 6.
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized*Speed;
    }

    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized*Speed;
    }
    public void fire()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject go = LoadTool.GetInstance().LoadGameObj("bullet_fire_arrow_purple");
            go.GetComponent<NPCBulletBase>().Damage = this.Damage;
            go.GetComponent<NPCBulletBase>().Effect = string.Empty;
            go.transform.position = point.position;
            // i - 1 runs -1, 0, 1, so the arrows leave at -12°, 0° and +12° from the muzzle. A
            // muzzle at 30° gives 18°, 30° and 42°.
            go.transform.rotation = Quaternion.Euler(0,0,point.rotation.eulerAngles.z + 12 * (i - 1));
            // transform.right follows the rotation just set, so each arrow flies along its own
            // heading at speed 10.
            go.GetComponent<Rigidbody2D>().velocity=go.transform.right.normalized*10;
        }
    }
    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
        ani.SetFloat("Speed",0);
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (!this.enabled) return;
        if(collision.gameObject.layer==9)
        {
            clearVelocity();
            direction = transform.position - (Vector3)collision.contacts[0].point;
            // Speed 1 away from the first contact point.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }

    }
    public override void Dead()
    {
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
} 
