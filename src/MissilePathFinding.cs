/*
 * Drives a pooled homing missile. Each physics step it flies at speed 12 along its local right
 * axis. Until it has a target, it scans a 10-unit circle for Player-tagged colliders, sorts them
 * by distance and locks onto the first one within 60 degrees of its heading that a 5-unit raycast
 * reaches. After locking, it turns at most 1 degree per step toward the target, but only within 3
 * s of being enabled. Any trigger contact detonates it: a pooled BoomEffect is placed, Players and
 * Boxes within 1 unit take 2 damage, and the missile returns to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissilePathFinding : NPCBulletBase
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
    /// <summary>
    /// Start runs once per object, while OnEnable runs again on every reuse from the pool.
    /// </summary>
    private void Start()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        timer = Time.time;
    }

    private void OnEnable()
    {
        // Clears the previous flight's lock and restarts the 3 s steering window, so a reused
        // missile searches from scratch.
        Target = null;
        timer = Time.time;
    }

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
        // Velocity is reassigned each step, so rotating the transform bends the path.
        rig.velocity = transform.right * 12;
        if (Target)
        {
            if (Time.time - timer <= 3)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, ChangeGunRotation(Target.position - transform.position), 1f);
            }
        }
        else
        {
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
        // Nearest candidates are tried first; if none passes, Target stays null and the scan
        // repeats on the next step.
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
        // Quaternion.Angle is already 0 to 180, so this accepts targets up to 60 degrees either
        // side of the heading.
        if ((Mathf.Abs(angleToTran) <= 60) && CanAttack(finded))
        {
            return true;
        }
        return false;
    }
    private bool CanAttack(Transform findTarget)
    {
        // The ray reaches only 5 units, half the scan radius, and its first hit on layer must be
        // tagged Player.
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

    private void OnTriggerEnter2D(Collider2D c)
    {
        // Fires on any trigger contact, not only on contact with the target.
        ObjectPool.GetInstance().GetObj("BoomEffect").transform.position = transform.position;
        enemys = Physics2D.OverlapCircleAll(transform.position, 1);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.boom803, true, 1);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("Player"))
            {
               // Knockback is the unit direction from the blast centre times 800; a Player exactly
               // at the centre gets a zero vector.
               enemys[i].GetComponent<PlayerBase>().RecvDamage(2, (enemys[i].transform.position - transform.position).normalized*800);
               
            }
            else if(enemys[i].CompareTag("Box"))
            {
                enemys[i].GetComponent<Box>().RecvDam(2);
            }
        }
        // The missile is recycled rather than destroyed, which is why OnEnable resets its state.
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }
}
