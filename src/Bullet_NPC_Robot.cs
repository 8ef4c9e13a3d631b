/*
 * A thrown robot that acts as an NPC with 10 HP. It brakes after launch, and while it is still
 * moving, running into the player deals 2 damage. Once stopped it moves to layer 9, waits 0.5 s
 * and fires two rings of twelve CircleBullets one second apart. It then leaves a pooled effect and
 * destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Bullet_NPC_Robot : NPCBase
{
    // Use this for initialization
    private void Start()
    {
        rig = gameObject.GetComponent<Rigidbody2D>();
        StartCoroutine(SlowDown());
        HP = 10;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private Vector2 staVec;
    private bool isfly;

    private IEnumerator SlowDown()
    {
        staVec = rig.velocity.normalized;
        isfly = true;
        while (rig.velocity.magnitude > 0.4f)
        {
            // Brakes the same way as the mine: 0.8 comes off per fixed step along the launch
            // direction until speed is 0.4 or less, then velocity is zeroed.
            rig.velocity -= staVec * 0.8f;
            yield return new WaitForFixedUpdate();
        }
        rig.velocity = Vector2.zero;
        isfly = false;
        this.gameObject.layer = 9;
        yield return new WaitForSeconds(0.5f);
        for(int i=0; i<2;i++)
        {
            for (int j = 0; j < 12; j++)
            {
                GameObject bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
                bullet.GetComponent<NPCBulletBase>().Damage = Damage;
                bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
                // Twelve bullets sit 30 degrees apart, and since Sin drives x, bullet 0 starts
                // straight above. Each gets the robot's Damage, no hit effect and a speed of 10
                // outward.
                bullet.transform.position = this.transform.position + new Vector3(Mathf.Sin(30 * j * Mathf.Deg2Rad) * 0.1f, Mathf.Cos(30 * j * Mathf.Deg2Rad) * 0.1f);
                bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - this.transform.position).normalized * 10;
            }
            yield return new WaitForSeconds(1);
        }
        ObjectPool.GetInstance().GetObj("effect_npc_robot").transform.position = this.transform.position;
        Destroy(this.gameObject);
    }

    // 摔落伤害判定
    private void OnCollisionEnter2D(Collision2D c)
    {
        if (isfly)
        {
            if (c.gameObject.CompareTag("Player"))
            {
                c.gameObject.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// Dying only destroys the robot and spawns no effect.
    /// </summary>
    public override void Dead()
    {
        Destroy(gameObject);
    }
}
