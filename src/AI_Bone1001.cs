/*
 * Drives a melee enemy through the same idle, decide and reset cycle in FixedUpdate, choosing by
 * distance to the local player between a weapon swing, a near-direct approach and a wide random
 * wander. The weapon is the first child transform and is aimed at the target on every physics step
 * except during a swing. A swing is a coroutine chain: WeaponAttack spawns a pooled hit object
 * parented to the enemy and snaps the weapon to a wind-up angle, then Chop and Recover turn it
 * through the strike and back. isChop is the shared flag that stops FixedUpdate's aiming from
 * overwriting the swing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Bone1001 : NPCBase
{

    public GameObject[] player;
    List<Transform> players;

    // think
    public float thinkTimerMax = 0.5f;
    public float thinkTimerMin = 0.1f;
    public float executeTimerMax=2.5f;
    public float executeTimerMin=1.5f;

    float thinkTimer;
    float executeTimer;
    Transform point;
    /// <summary>
    /// Weapon pivot, the first child; it is rotated both by aiming and by the swing coroutines.
    /// </summary>
    Transform gun;
    Vector3 direction;

    float doTimer;
    float disToTarget;

    public float triggerDistance = 15f;
    public float attactDistance = 10;
    public float maxMoveOffset = 15;
    public float maxPatrolOffset = 120;

    public float patrolShotProbility = 0.2f;
    public float moveShotProbility = 0.3f;

    private Transform target;

    private bool moveLock;

    /// <summary>
    /// True from the start of WeaponAttack until Recover finishes.
    /// </summary>
    private bool isChop;

    /// <summary>
    /// The weapon's local rotation when a swing begins; Recover turns back to it.
    /// </summary>
    private Quaternion startQua;
    private Quaternion attackQua;


    protected void Awake()
    {

        msgs = new int[] { (int)EventEnum.MonsterDeade, (int)EventEnum.ChangeRolled };

        RegistSelf(this, msgs);

        ani = gameObject.GetComponent<Animator>();

        gun = transform.GetChild(0);
    }

    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");

        players = new List<Transform>();

        // Float division, so Speed is 6 units per second.
        Speed = 600f / 100f;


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

        if (doTimer < thinkTimer && !moveLock)
        {
            stand();

        }
            
        else if(doTimer < executeTimer)
        {
            
            if (!moveLock)
            {
                thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                // With the defaults, a distance under 10 swings, under 15 approaches, and anything
                // farther wanders.
                disToTarget = Vector2.Distance(target.position, transform.position);
                if (disToTarget < attactDistance)
                {
                    
                    attact();
                }
                else if (disToTarget < triggerDistance)
                {
                    move();
                    
                } else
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

        // Skipped during a swing so the angles set by the coroutines are not overwritten.
        if (!isChop)
        {
            ChangeGunRotation(target.position - gun.position, gun, true, true);
        }

    }

    private void stand()
    {

        clearVelocity();

        rig.velocity = Vector2.zero;
    }

    private void attact()
    {
        clearVelocity();
        fire();

        // patorl is called by name one second later; the swing takes about 0.35 s, so it has
        // already finished by then.
        Invoke("patorl", 1f);
        
    }

    private void move()
    {
        clearVelocity();
        // Must come after clearVelocity, which resets the Speed parameter to 0.
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;

        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);

        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }

    private void patorl()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;

        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);

        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;


    }



    public void fire()
    {
        // Runs the swing as a coroutine, so fire returns at once and attact goes on to schedule
        // patorl.
        StartCoroutine( WeaponAttack());
    }

    IEnumerator WeaponAttack()
    {
        isChop = true;

        startQua = gun.localRotation;

        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_npc_chop");

        bullet.GetComponent<NPCBulletBase>().Damage = Damage;

        bullet.transform.position = this.transform.position;
        // Parented so the hit object moves with the enemy during the swing.
        bullet.transform.SetParent(this.transform);


        // Example with startQua z = 10 and no flip: the wind-up is 95 and the target is -80; with
        // flipX the wind-up is -75 and the target 100, and the hit object is mirrored on y.
        if (this.transform.GetComponent<SpriteRenderer>().flipX)
        {
            attackQua = Quaternion.Euler(0f, 0f, startQua.eulerAngles.z - 85);
            targetQua = Quaternion.Euler(0f, 0f, startQua.eulerAngles.z + 90);

            bullet.transform.localScale = new Vector3(1f, -1f, 1);
        }
        else
        {
            attackQua = Quaternion.Euler(0f, 0f, startQua.eulerAngles.z + 85);
            targetQua = Quaternion.Euler(0f, 0f, startQua.eulerAngles.z - 90);

            bullet.transform.localScale = Vector3.one;
        }

        gun.localRotation = attackQua;
        bullet.transform.localRotation = startQua;

        // Strikes for 0.2 s, then returns for 0.15 s; each yield waits for the nested coroutine to
        // finish.
        yield return StartCoroutine(Chop(0.2f));

        yield return StartCoroutine(Recover(0.15f));


        isChop = false;


    }

    IEnumerator Chop(float time)
    {
        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;

            // t = dur/time grows by fixedDeltaTime/time each step (0.1 with 0.02 s steps over 0.2
            // s), and Lerp clamps it at 1. Each step starts from the current rotation, so most of
            // the turn happens early, and the final step, where dur passes time, lands exactly on
            // targetQua.
            gun.localRotation = Quaternion.Lerp(gun.localRotation, targetQua, dur / time);

            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator Recover(float time)
    {

        float dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;

            
            // Same easing back toward startQua, ending exactly on it.
            gun.localRotation = Quaternion.Lerp(gun.localRotation, startQua, dur / time);

            yield return new WaitForFixedUpdate();
        }

    }

    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Also zeroes the animator Speed, so callers that want the walking animation must set it
        // after this call.
        ani.SetFloat("Speed", 0);
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {

        if (!this.enabled)
        {
            return;
        }

        if (collision.gameObject.layer == 9)
        {
            clearVelocity();

            direction = (Vector2)transform.position - collision.contacts[0].point;

            // A unit-speed push away from the first contact point, replacing whatever velocity the
            // current action set.
            transform.GetComponent<Rigidbody2D>().velocity = direction.normalized;

        } 

        if (collision.gameObject.tag == "Player")
        {
        }
    }


    public override void Dead()
    {

        // Only the CapsuleCollider2D is destroyed here.
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
