/*
 * A homing moon aimed at the player. Each time it is enabled it notes the time and schedules its
 * own recycle after 8 s. Every fixed step it moves at a constant speed of 4 along its right axis.
 * With no target it searches for the nearest player within 10 units, and with a target it turns up
 * to 2 degrees per step toward it for the first 3 s. Any trigger contact leaves an effect, deals
 * damage and recycles the moon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_NPC_Moon : NPCBulletBase
{
    Rigidbody2D rig;
    private Quaternion target;
    public LayerMask layer;
    Transform Target;

    float angle;
    float angleToTran;
    Collider2D[] enemys;
    List<Transform> targetEnemy = new List<Transform>();
    RaycastHit2D hit;
    float timer;
    void Awake()
    {
        // Effect names the pooled hit effect that OnTriggerEnter2D spawns.
        rig = gameObject.GetComponent<Rigidbody2D>();
        Effect = "effect_moon";
    }

    private void OnEnable()
    {
        // Each take from the pool steers afresh and goes back to the pool after 8 seconds.
        timer = Time.time;
        StartCoroutine(Recycle());
    }

    private IEnumerator Recycle()
    {
        yield return new WaitForSeconds(8);
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        GameObject go = ObjectPool.GetInstance().GetObj(Effect);
         go.transform.position = transform.position;
        // Scale is reset to 1 because BulletBossTrap enlarges the same pooled effect to 4.
        go.transform.localScale = Vector3.one;
        if (c.CompareTag("Player"))
        {
            // The player is knocked back 200 away from the moon.
            c.GetComponent<PlayerBase>().RecvDamage(Damage, (c.transform.position - this.transform.position).normalized * 200);
        }
        else if (c.CompareTag("Box"))
        {
            c.GetComponent<NPCBase>().Death();

        }
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    Quaternion ChangeGunRotation(Vector2 moveTarget)
    {
        // Vector2.Angle gives 0 to 180 without a sign, so the sign is taken from y. A direction of
        // (0, -1) gives 90, which becomes -90, and a y of exactly 0 counts as upward.
        angle = Vector2.Angle(moveTarget, Vector2.right);
        if (moveTarget.y >= 0)
        {
            target = Quaternion.Euler(0, 0, angle);
        }
        else if (moveTarget.y < 0)
        {
            target = Quaternion.Euler(0, 0, -angle);
        }
        return target;
    }
    private void FixedUpdate()
    {
        // Speed is reapplied every step, so steering changes only the direction.
        rig.velocity = transform.right.normalized * 4;
        if (Target)
        {
            // timer is set in OnEnable, so steering ends 3 s after each reuse and the moon then
            // flies straight.
            if (Time.time - timer <= 3)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, ChangeGunRotation(Target.position - transform.position), 2);
            }
            else
            {

            }
        }
        else
        {
            // The search repeats every fixed step until a player is found within range.
            FindTarget();
        }
    }

    public void FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            // The list is reused between searches, so old entries are dropped first.
            targetEnemy.Clear();
        }
        
        enemys = Physics2D.OverlapCircleAll(transform.position, 10);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }
        targetEnemy.Sort(delegate (Transform x, Transform y)
        {
            if (Vector2.Distance(transform.position, x.position) < Vector2.Distance(transform.position, y.position)) return -1;
            if (Vector2.Distance(transform.position, x.position) > Vector2.Distance(transform.position, y.position)) return 1;
            return 0;
        });
        // No angle or line-of-sight check is made here. The nearest player after the sort is taken.
        for (int i = 0; i < targetEnemy.Count; i++)
        {
            Target = targetEnemy[i];
            break;
        }
    }

    private bool CanAttack(Transform findTarget)
    {
        hit = Physics2D.Raycast(transform.position, findTarget.position - transform.position, 5, layer);
        if (hit && hit.transform.CompareTag("Player"))
        {
            return true;
        }
        return false;
    }
}
