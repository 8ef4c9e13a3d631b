/*
 * Drives a flying enemy that repeats a cycle of a short idle, one chosen action and a reset, all
 * timed inside FixedUpdate. The target is the local player's transform, read in Start, and its
 * distance decides whether the enemy fires, drifts toward it with small random error or wanders
 * with large random error. fire() only sets an animator trigger, while Fire spawns a pooled bullet
 * at the first child and aims it at the target. The enemy turns toward the target on every physics
 * step, and a collision with layer 9 pushes it away from the contact point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AI_Bee802 : NPCBase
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
    /// <summary>
    /// Muzzle: the first child, cached in Awake; bullets spawn at its position.
    /// </summary>
    Transform point;
    Vector3 direction;

    /// <summary>
    /// Seconds since the current cycle started; set back to zero once it passes executeTimer.
    /// </summary>
    float doTimer;
    float disToTarget;

    public float triggerDistance = 15f;
    public float attactDistance = 10;
    public float maxMoveOffset = 15;
    public float maxPatrolOffset = 120;

    public float patrolShotProbility = 0.2f;
    public float moveShotProbility = 0.3f;

    private Transform target;

    /// <summary>
    /// Set when an action is chosen, so each cycle starts only one action; cleared at the cycle
    /// reset, which also lets stand() run again.
    /// </summary>
    private bool moveLock;

    protected void Awake()
    {

        // Event ids this enemy registers for through RegistSelf.
        msgs = new int[] { (int)EventEnum.MonsterDeade,(int)EventEnum.ChangeRolled};

        RegistSelf(this, msgs);

        ani = gameObject.GetComponent<Animator>();

        point = transform.GetChild(0);
    }

    protected void Start()
    {
        player = GameObject.FindGameObjectsWithTag("Player");

        players = new List<Transform>();
       
            // This is integer division, so Speed becomes 7 units per second.
            Speed = 700 / 100;


        RegistObj();

        rig = gameObject.GetComponent<Rigidbody2D>();

        // The first cycle idles for 0.1 s before its first decision; later cycles draw a value
        // from thinkTimerMin..thinkTimerMax.
        thinkTimer = 0.1f;

        executeTimer = UnityEngine.Random.Range(executeTimerMin, executeTimerMax);
    }
    protected void RegistObj()
    {
        target = GameManager.LocalPlayerTransform;
    }

    private void FixedUpdate()
    {
        // Cycle example: with thinkTimer 0.1 and executeTimer 2.0 the enemy stands for 0.1 s,
        // decides once at about 0.1 s, keeps that action until 2.0 s, then resets with a new
        // random executeTimer.
        doTimer += Time.fixedDeltaTime;

        if (doTimer < thinkTimer && !moveLock)
        {
            stand();

        }

        else if (doTimer < executeTimer)
        {

            if (!moveLock)
            {
                // The new think time only takes effect next cycle, because standing waits for
                // moveLock to clear. Keep thinkTimerMax below executeTimerMin (0.5 < 1.5) or the action window
                // disappears.
                thinkTimer = UnityEngine.Random.Range(thinkTimerMin, thinkTimerMax);
                moveLock = true;
                // With the default thresholds, a distance of 8 attacks, 12 moves, and 15 or more
                // patrols.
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

        // Runs on every physics step in every phase, using the offset from this enemy to the
        // target.
        ChangeGunRotation(target.position - transform.position, null, false, true);
    }

    private void stand()
    {

        clearVelocity();

        rig.velocity = Vector2.zero;
        ani.SetFloat("Speed", 0);
    }

    private void attact()
    {
        clearVelocity();
        ani.SetFloat("Speed", 0);
        fire();

        // Invoked by name after one second, so renaming patorl breaks this call without a compile
        // error; the enemy then wanders for the rest of the action phase.
        Invoke("patorl", 1f);

    }

    private void move()
    {
        clearVelocity();
        ani.SetFloat("Speed", 3);
        direction = target.position - transform.position;

        // Up to ±15 is added on each axis before normalizing, so the heading strays further from
        // the target when the target is close.
        direction.x += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);

        direction.y += UnityEngine.Random.Range(-maxMoveOffset, maxMoveOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }

    private void patorl()
    {
        ani.SetFloat("Speed", 3);
        clearVelocity();

        direction = target.position - transform.position;

        // ±120 per axis usually outweighs the real offset, so the patrol heading is mostly random.
        direction.x += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);

        direction.y += UnityEngine.Random.Range(-maxPatrolOffset, maxPatrolOffset);

        transform.GetComponent<Rigidbody2D>().velocity = direction.normalized * Speed;
    }



    public void fire()
    {
        ani.SetTrigger("attack");
    }

    private void Fire()
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bee_bullet_effect");

        // Damage is copied from this enemy; the rotation is the return value of ChangeGunRotation
        // for the vector from muzzle to target.
        bullet.GetComponent<NPCBulletBase>().Damage = Damage;

        bullet.transform.position = point.position;

        bullet.transform.rotation = ChangeGunRotation(target.position - point.position, null, false, false);

        
    }

    private void clearVelocity()
    {
        transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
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

            // The push is the unit vector away from the first contact point, so its speed is 1,
            // not Speed.
            direction = (Vector2)transform.position - collision.contacts[0].point;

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
