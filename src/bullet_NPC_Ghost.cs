using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Homing enemy shot. It flies at 5 units per second and steers toward a player for 3 seconds after
/// spawning.
/// </summary>
public class bullet_npc_ghost : NPCBulletBase
{

    private Quaternion target;
    public LayerMask layer;
    Transform Target;

    float angle;
    float angleToTran;
    Collider2D[] enemys;
    List<Transform> targetEnemy = new List<Transform>();

    Rigidbody2D rig;
    RaycastHit2D hit;
    float timer;
    float attack_timer;
    void Start()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        // This timed destroy removes the object after 8 seconds even if it was taken from a pool.
        Destroy(gameObject, 8);
        timer = Time.time;
        attack_timer = Time.time;
        // An effect is spawned at birth, where the shooter placed the shot, and FixedUpdate then
        // repeats it every 0.3 s to leave a trail.
        ObjectPool.GetInstance().GetObj("effect_ghost1104_skill").transform.position = transform.position;
    }
    /// <summary>
    /// Turns a direction into a Z rotation measured from +X. Vector2.Angle is unsigned, so the sign
    /// comes from y; y of 0 counts as up.
    /// </summary>
    Quaternion ChangeGunRotation(Vector2 moveTarget)
    {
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
        // Speed is set again every physics step along the current facing, so turning changes the
        // flight path directly.
        rig.velocity = transform.right * 5;
        if (Target)
        {
            // Steering stops 3 s after Start. After that the locked target is kept, but the shot
            // flies straight.
            if (Time.time - timer <= 3)
            {
                // The shot turns at most 2 degrees per physics step.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, ChangeGunRotation(Target.position - transform.position), 2);
            }
            else
            {
      
            }
           
        }
        else
        {
            // The search repeats every physics step until a target is found.
            FindTarget();
        }
        if (Time.time - attack_timer > 0.3f)
        {
            ObjectPool.GetInstance().GetObj("effect_ghost1104_skill").transform.position = transform.position;
            attack_timer = Time.time;
        }
    }
    public void FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            targetEnemy.Clear();
        }

        // Every collider within 10 units is checked, not only those on the layer mask.
        enemys = Physics2D.OverlapCircleAll(transform.position, 10);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }
        // Sorts the candidates nearest first.
        targetEnemy.Sort(delegate (Transform x, Transform y)
        {
            if (Vector2.Distance(transform.position, x.position) < Vector2.Distance(transform.position, y.position)) return -1;
            if (Vector2.Distance(transform.position, x.position) > Vector2.Distance(transform.position, y.position)) return 1;
            return 0;
        });
        // The loop stops at the first qualifying entry, the nearest valid player.
        for (int i = 0; i < targetEnemy.Count; i++)
        {
            if (IsTarget(targetEnemy[i]))
            {
                Target = targetEnemy[i];
                break;
            }
        }
    }

    private bool IsTarget(Transform finded)
    {
        angleToTran = Quaternion.Angle(transform.rotation, ChangeGunRotation(finded.position - transform.position));
        // A target counts only if it lies within 60 degrees of the current heading and has a clear
        // line of sight.
        if (Mathf.Abs(angleToTran) <= 60 && CanAttack(finded))
        {
            return true;
        }
        return false;
    }

    private bool CanAttack(Transform findTarget)
    {
        // The ray is only 5 long, so a player found 5 to 10 units away cannot pass this check.
        hit = Physics2D.Raycast(transform.position, findTarget.position - transform.position, 5, layer);
        if (hit && hit.transform.CompareTag("Player"))
        {
            return true;
        }
        return false;
    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        // Any trigger contact destroys the shot, and it deals no damage itself.
        Object.Destroy(gameObject);
    }
}
