/*
 * Runs a stationary enemy that fires its "attack" animator trigger on a two-second fixed-step
 * timer and can scatter a burst of round bullets outward from its position. A coroutine helper
 * slows one given bullet to near rest and destroys it five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AI_Flower : NPCBase
{
    float timer = 0;
    void Start()
    {
        ani = gameObject.GetComponent<Animator>();
    }
    void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        if(timer>2)
        {
            timer = 0;
            ani.SetTrigger("attack");
        }
    }
    private void Fire()
    {
        // Integer Random.Range excludes the upper bound, so each burst has 15 to 19 bullets.
        int num = UnityEngine.Random.Range(15, 20);
        for (int i = 0; i < num; i++)
        {
            GameObject go = LoadTool.GetInstance().LoadGameObj("bullet_npc_circle");
            go.GetComponent<NPCBulletBase>().Damage = this.Damage;
            go.GetComponent<NPCBulletBase>().Effect = string.Empty;
            go.transform.localScale=Vector3.one * 3;
            // X and y draw separate random angles and radii, so each offset stays within 0.1 of
            // the center on each axis. The velocity below points along this offset at 1 to 4 units
            // per second.
            go.transform.position = transform.position + new Vector3(Mathf.Sin(UnityEngine.Random.Range(0,360)*Mathf.Deg2Rad) * UnityEngine.Random.Range(0.07f,0.1f), Mathf.Cos(UnityEngine.Random.Range(0, 360) * Mathf.Deg2Rad) * UnityEngine.Random.Range(0.07f, 0.1f));
            go.GetComponent<Rigidbody2D>().velocity=(go.transform.position-transform.position).normalized*UnityEngine.Random.Range(1f,4f);
        }
    }
    IEnumerator SlowBullet(Transform bullet)
    {
        for (int i=0; i<30; i++)
        {
            bullet.GetComponent<NPCBulletBase>().Damage = this.Damage;
            bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
            // Each step moves the velocity 15% toward zero, so after 30 steps about 0.85^30 ≈ 0.8%
            // of the starting speed remains.
            bullet.GetComponent<Rigidbody2D>().velocity=Vector2.Lerp(bullet.GetComponent<Rigidbody2D>().velocity,Vector2.zero,0.15f);
            yield return new WaitForSeconds(0.01f);
            if (bullet.GetComponent<Rigidbody2D>().velocity == Vector2.zero)
            {
                yield return 0;
            }
        }
        Destroy(bullet.gameObject,5);
        yield return 0;
    }
    public override void Dead()
    {
        Destroy(gameObject.GetComponent<CapsuleCollider2D>());
    }
}
