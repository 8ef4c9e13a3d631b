/*
 * Runs the think-then-act movement cycle for a basic enemy that targets the first Player-tagged
 * object found at start. Each cycle it stands, then once chases or patrols at unit speed, or calls
 * the overridable fire and patrols a second later. The chosen action is written to the debug log.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class AI_Level1 : NPCBase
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
    Vector3 direction;

    float doTimer;
    float disToTarget;
    /// <summary>
    /// Assigned in Start and used by stand.
    /// </summary>
    Rigidbody2D rig;

    Transform target;
    bool moveLock;

    protected void Awake()
    {
        msgs = new int[] { (int)ProtoCode.SyncXplayerAnimatorParam, (int)ProtoCode.SyncXobjectIdlePosition };
        RegistSelf(this, msgs);
        ani = gameObject.GetComponent<Animator>();
    }
    protected void Start()
    {
        // Must find at least one Player-tagged object, since RegistObj reads players[0] and throws
        // on an empty list.
        player = GameObject.FindGameObjectsWithTag("Player");
        players = new List<Transform>();
        // players must be created first, because RegistObj appends to it.
        RegistObj();
        rig = gameObject.GetComponent<Rigidbody2D>();
        // The first think time is random too, and it is logged along with the object's name.
        thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
        executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);
        Debug.Log(this.transform.name+ " "+thinkTimer);
    }

    protected void RegistObj()
    {
        for (int i = 0; i < player.Length; i++)
        {
            players.Add(player[i].transform);
        }
        // The target stays whichever object FindGameObjectsWithTag returned first, and it is never
        // re-chosen.
        target = players[0];
    }

    private void FixedUpdate()
    {
        doTimer += Time.fixedDeltaTime;

        // Example with thinkTimer 0.2 and executeTimer 2.0. It stands below 0.2 and decides once
        // at the first step past it. It then coasts until 2.0, and the reset starts the next
        // cycle.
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
                    Debug.Log(Vector2.Angle(transform.up, target.position - transform.position));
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
        Invoke("patorl", 1);
        Debug.Log("attact");
    }

    private void move()
    {
        clearVelocity();
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        // Only the normalized direction is applied, so it moves at speed 1 with no Speed factor.
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        Debug.Log("move");
    }

    private void patorl()
    {
        clearVelocity();
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        Debug.Log("patorl");
    }

    /// <summary>
    /// Empty here, so an attack only stops the body until the delayed patorl. A subclass override
    /// supplies the actual attack.
    /// </summary>
    public virtual void fire()
    {
    }

    private void clearVelocity()
    {
        // Only velocity is cleared, and no animator parameter is set.
        transform.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Without an enabled check, this push also runs while the component is disabled, since
        // Unity still delivers collision callbacks then.
        if(collision.gameObject.layer==9)
        {
            clearVelocity();
            direction = transform.position - (Vector3)collision.contacts[0].point;
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
            Debug.Log("collision");
        }

    }
}
