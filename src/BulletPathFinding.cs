/*
 * Steers a bullet toward the nearest reachable Player. Each physics step it flies at a fixed speed
 * along its local right axis. Until it has a target, it scans a 10-unit circle, sorts
 * Player-tagged hits by distance and takes the first one that lies within 60 degrees of its
 * heading and that a 5-unit raycast reaches. Once locked, it turns at most 2 degrees per step
 * toward the target, but only during the first 3 s after Awake. It destroys itself after 8 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPathFinding : NPCBulletBase
{
    Quaternion target;
    public LayerMask layer;
    private Transform Target;

    
    private float angle;//角度
    private float angleToTran;//角度差
    private Collider2D[] enemys;
    private Rigidbody2D rig;
    private float timer;
    private List<Transform> targetEnemy = new List<Transform>();
    private RaycastHit2D hit;
    private void Awake()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        Destroy(gameObject, 8);
        timer = Time.time;
    }
    /// <summary>
    /// Vector2.Angle returns 0 to 180 with no sign, so the sign comes from y; e.g. (1, -1) gives 45
    /// and becomes -45 degrees. The result is also written into the shared target and angle fields.
    /// </summary>
    private Quaternion ChangeGunRotation(Vector2 moveTarget)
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
        // Velocity is reassigned every step, so rotating the transform also bends the flight path.
        rig.velocity = transform.right * 8;
        if (Target)
        {
            // timer is set only in Awake, so a target acquired after 3 s is never steered toward.
            if (Time.time - timer <= 3)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, ChangeGunRotation(Target.position - transform.position), 2f);
            }
        }
        else
        {
            // Target reads false once the tracked object is destroyed, so the search resumes on
            // the next step.
            FindTarget();
        }
    }
    /// <summary>
    /// 寻找目标
    /// </summary>
    public void FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            targetEnemy.Clear();
        }
        // All layers are queried and only the tag filters the hits.
        enemys = Physics2D.OverlapCircleAll(transform.position, 10);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }


        targetEnemy.Sort(delegate (Transform x, Transform y) {
            if (Vector2.Distance(transform.position, x.position) < Vector2.Distance(transform.position, y.position))
            {
                return -1;
            }
            else if (Vector2.Distance(transform.position, x.position) > Vector2.Distance(transform.position, y.position))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
        // If no candidate passes, Target stays null and the whole scan repeats on the next step.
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
        if ((Mathf.Abs(angleToTran) <= 60) && CanAttack(finded))
        {
            return true;
        }
        return false;
    }
    private bool CanAttack(Transform findTarget)
    {
        // The ray is only 5 units long and its first hit on layer must be tagged Player. A Player
        // 7 units away is found by the 10-unit scan but rejected here.
        hit = Physics2D.Raycast(transform.position, findTarget.position - transform.position, 5f, (int)layer);

        if (hit && hit.transform.CompareTag("Player"))
        {

            return true;
        }
        else
        {

            return false;
        }
    }
}
