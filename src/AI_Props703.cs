/*
 * A stationary enemy that triggers its attack animation every 4 to 6 seconds and draws a new
 * interval after each trigger. Attack, which this class never calls, spawns a ring of 16 bullets.
 */
using UnityEngine;

public class AI_Props703 : NPCBase
{
    private float timer = 0;
    private Transform target;
    private GameObject bullet;
    /// <summary>
    /// Seconds until the next trigger. Start and each trigger replace it.
    /// </summary>
    private float AttackTimer = 5;

    private void Start()
    {
        ani = gameObject.GetComponent<Animator>();
        target = GameManager.LocalPlayerTransform;
        AttackTimer = Random.Range(4f, 6f);
    }

    private void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        if (timer >= AttackTimer)
        {
            ani.SetTrigger("attack");
            timer = 0;
            AttackTimer = Random.Range(4f, 6f);
        }
    }

    private void Attack()
    {
        // The 16 bullets sit 22.5° apart and cover the full circle. Sin gives x and Cos gives y,
        // so bullet 0 starts straight above the body. The offset is normalized, so every bullet
        // gets the same force of 600.
        for (int i = 0; i < 16; i++)
        {
            bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
            bullet.transform.position = transform.position + new Vector3(Mathf.Sin(22.5f * Mathf.Deg2Rad * i) * 0.1f,
                                                                         Mathf.Cos(22.5f * Mathf.Deg2Rad * i) * 0.1f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - transform.position).normalized * 600);
        }
    }

    //敌人死亡
    public override void Dead()
    {
        // Only the circle collider is removed.
        Destroy(gameObject.GetComponent<CircleCollider2D>());
    }
}
