/*
 * Runs a think-then-act cycle against the local player. Its attack combines a ring of 16 bullets
 * drifting toward the player with a quick swing of the gun. While the swing coroutines run, isChop
 * suspends the per-step gun aiming so both do not write the gun's rotation at once. Moves and
 * patrols go through the cached rigidbody at Speed 6, and layer-9 collisions push it away from the
 * contact point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Protocol;

public class AI_Ghost1105 : NPCBase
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

    /// <summary>
    /// True while WeaponAttack runs, and FixedUpdate skips aiming during that time.
    /// </summary>
    bool isChop;

    Quaternion startQua;
    Quaternion attackQua;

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

        // With the default ranges, thinkTimer (0.1–0.5) is always below executeTimer (1.5–2.5), so
        // every cycle reaches its single decision before the reset.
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
        
        if(!isChop)
        {
            // Skipped during the swing so aiming does not overwrite the rotation that Chop and
            // Recover are animating.
            ChangeGunRotation(target.position-gun.position,gun,true,true);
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
        // After one second patorl sets a patrol velocity, even if the cycle has already reset.
        Invoke("patorl", 1);
    }

    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);
        // The heading is the target direction plus a random per-axis offset, normalized and scaled
        // by Speed.
        rig.velocity = direction.normalized*Speed;
    }

    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);
        rig.velocity = direction.normalized*Speed;
    }
    public void fire()
    {
        // Bullets spawn immediately while the swing runs as a coroutine, so fire returns before
        // the swing finishes.
        Attack();
        StartCoroutine(WeaponAttack());
    }

    private void Attack()
    {
        // Sixteen steps of 22.5 degrees cover the full circle once.
        for (int i = 0; i < 16; i++)
        {
            GameObject go = LoadTool.GetInstance().LoadGameObj("CircleBullet_purple");
            go.GetComponent<NPCBulletBase>().Damage = this.Damage;
            go.GetComponent<NPCBulletBase>().Effect = string.Empty;
            // Sin gives x and cos gives y, so i = 0 sits directly above the muzzle. For i = 4 the
            // offset is (0.1·sin 90°, 0.1·cos 90°) = (0.1, 0), to its right.
            go.transform.position = point.position+new Vector3(Mathf.Sin(Mathf.Deg2Rad * 22.5f*i)*0.1f,Mathf.Cos(Mathf.Deg2Rad * 22.5f*i)*0.1f);
            go.GetComponent<Rigidbody2D>().AddForce((go.transform.position-point.position).normalized*100);
            // Each bullet gets an outward push of 100 plus a shared push of 250 toward the target,
            // so the ring expands while its center drifts at the player.
            go.GetComponent<Rigidbody2D>().AddForce((target.position-transform.position).normalized*250);
        }
    }

    private IEnumerator WeaponAttack()
    {
        isChop = true;
        // Saved so Recover can return the gun to its pre-swing aim.
        startQua = gun.localRotation;
        // When the sprite is flipped, the gun snaps to 85° below its start and sweeps toward 90°
        // above. Otherwise it snaps above and sweeps below.
        if (transform.GetComponent<SpriteRenderer>().flipX)
        {
            attackQua = Quaternion.Euler(0,0,startQua.eulerAngles.z-85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 90);
        }
        else
        {
            attackQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z+85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 90);
        }
        gun.localRotation = attackQua;
        // Chop and Recover run one after the other, and isChop clears only after both finish.
        yield return StartCoroutine(Chop(0.2f));
        yield return StartCoroutine(Recover(0.15f));
        isChop = false;
    }
    private IEnumerator Chop(float time)
    {
        float dur = 0;
        while(dur<=time)
        {
            dur += Time.fixedDeltaTime;
            // Each step lerps from the current rotation with t = dur/time. On the last pass t is
            // at or past 1, and Quaternion.Lerp clamps t, so the gun lands exactly on targetQua.
            gun.localRotation=Quaternion.Lerp(gun.localRotation, targetQua, dur / time);
            yield return new WaitForFixedUpdate();
        }
    }
    private IEnumerator Recover(float time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            // Same scheme as Chop, ending exactly on startQua.
            gun.localRotation = Quaternion.Lerp(gun.localRotation, startQua, dur / time);
            yield return new WaitForFixedUpdate();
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
            // Pushes away from the first contact at speed 1 until the next stand or action changes
            // it.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;
        }

    }
    public override void Dead()
    {
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
