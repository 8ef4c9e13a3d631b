/*
 * A three-stage splitting NPC bullet keyed on its GameObject name. A bullet named "big" deals 3
 * and, after about one second of fixed steps, becomes five "mid" pieces. A "mid" deals 2 and, when
 * it hits anything but the player, bursts into twelve "lit" pieces that deal 1. Each hit spawns an
 * effect, damages a player or Box and recycles the bullet.
 */
using System.Collections;
using UnityEngine;

public class Bullet_NPC_Split : NPCBulletBase
{
    private float timer;

    // Use this for initialization
    private void Start()
    {
        // The name is read once in Start, after the spawner renames it. Pooled objects renamed
        // later keep their first damage value and do not restart the timer.
        switch (name)
        {
            case "big":
                this.Damage = 3;
                StartCoroutine(Split());
                break;

            case "mid":
                this.Damage = 2;
                break;

            case "lit":
                this.Damage = 1;
                break;
        }
    }

    private IEnumerator Split()
    {
        // timer counts fixed time up from 0. With a 0.02 s fixed step it passes 1 after about 50
        // steps.
        while (timer <= 1)
        {
            timer += Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate();
        }
        // The reset lets a reused big bullet count its second again.
        timer = 0;
        Split_01();
    }

    private void Split_01()
    {
        for (int i = 0; i < 5; ++i)
        {
            GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_npc_split_red");

            {
                bullet.transform.name = "mid";
                bullet.transform.localScale = Vector2.one * 3;
                // The pieces get the mid stage's damage.
                bullet.GetComponent<NPCBulletBase>().Damage = 2;
                bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
                // Five pieces sit 72 degrees apart, 0.1 from the centre, at scale 3 and speed 4
                // outward. Cos drives x, so piece 0 heads along +X.
                bullet.transform.position = this.transform.position + new Vector3(Mathf.Cos(72 * i * Mathf.Deg2Rad) * 0.1f, Mathf.Sin(72 * i * Mathf.Deg2Rad) * 0.1f);
                bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - this.transform.position).normalized * 4;
            }
        }
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }

    private void Split_02()
    {
        for (int i = 0; i < 12; ++i)
        {
            GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_npc_split_red");
            {
                bullet.transform.name = "lit";

                bullet.transform.localScale = Vector2.one * 2;
                bullet.GetComponent<NPCBulletBase>().Damage = 1;
                bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
                // Twelve pieces sit 30 degrees apart, 0.01 from the centre, at scale 2 and speed 9
                // outward.
                bullet.transform.position = this.transform.position + new Vector3(Mathf.Cos(30 * i * Mathf.Deg2Rad) * 0.01f, Mathf.Sin(30 * i * Mathf.Deg2Rad) * 0.01f);
                bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - this.transform.position).normalized * 9;
            }
        }
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        // Pieces are spawned with an empty Effect, so they fall back to this default hit effect.
        if (Effect == string.Empty || Effect == null)
        {
            Effect = "MonsterBulletPar";
        }
        ObjectPool.GetInstance().GetObj(Effect).transform.position = transform.position;

        if (c.CompareTag("Player"))
        {
            c.GetComponent<PlayerBase>().RecvDamage(Damage, (c.transform.position - this.transform.position).normalized * 500);
        }
        else if (c.CompareTag("Box"))
        {
            c.GetComponent<Box>().RecvDam(Damage);
        }
        // Stops a pending split, so a big bullet that hits before its second is up does not split
        // afterwards.
        StopAllCoroutines();
        if (this.name == "mid" && !c.CompareTag("Player"))
        {
            Split_02();
        }
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }
}
