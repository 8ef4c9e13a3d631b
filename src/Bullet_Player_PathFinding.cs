/*
 * A homing player bullet that deals 6. Each enable clears the target and restarts the clock. Every
 * fixed step it moves at speed along its right axis. Without a target it looks for the nearest NPC
 * within 10 units that lies within 60 degrees of its heading and is the first thing hit by a
 * raycast on the layer mask. With a target it turns up to 5 degrees per step toward it for 3 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Player_PathFinding : PlayerBulletBase
{
    private Quaternion target;
    public LayerMask layer;
    public float speed = 12;
    private Transform Target;

    private float angle;
    private float angleToTran;
    private Collider2D[] enemys;

    private List<Transform> targetEnemy = new List<Transform>();

    private Rigidbody2D rig;
    private RaycastHit2D hit;
    private float timer;

    private void Awake()
    {
        rig = base.gameObject.GetComponent<Rigidbody2D>();
        timer = Time.time;
        Damage = 6;
    }

    private void OnEnable()
    {
        timer = Time.time;
        // Clearing Target makes a reused bullet search again instead of chasing its last target.
        Target = null;
    }

    private Quaternion ChangeGunRotation(Vector2 moveTarget)
    {
        angle = Vector2.Angle(moveTarget, Vector2.right);

        if (moveTarget.y > 0)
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
        rig.velocity = transform.right.normalized * speed;
        if (Target)
        {
            if (Time.time - timer <= 3)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, ChangeGunRotation(Target.position - transform.position), 5);
            }
            else
            {
            }
        }
        else
        {
            // This is called every fixed step until a target is found.
            FindTarget();
        }
    }

    public void FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            targetEnemy.Clear();
        }
        enemys = Physics2D.OverlapCircleAll(transform.position, 10);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("NPC"))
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
        // The first valid entry after the nearest-first sort is kept, which is the nearest NPC.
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
        // Compares the current heading with the heading toward the candidate, so an NPC directly
        // to the side, 90 degrees off, is rejected.
        angleToTran = Quaternion.Angle(transform.rotation, ChangeGunRotation(finded.position - transform.position));
        if (Mathf.Abs(angleToTran) <= 60 && CanAttack(finded))
        {
            return true;
        }
        return false;
    }

    private bool CanAttack(Transform findTarget)
    {
        // The ray stops at the first collider on the layer mask within 10 units, so anything on
        // that mask standing in between blocks the target.
        hit = Physics2D.Raycast(transform.position, findTarget.position - transform.position, 10, layer);
        if (hit && hit.transform.CompareTag("NPC"))
        {
            return true;
        }
        return false;
    }
}
