/*
 * Monster bullet that, on any trigger contact, returns itself to the pool, spawns its impact
 * effect, and damages a Player or Box it hit.
 */
using UnityEngine;

public class NPCBulletBase : BulletBase
{
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (Effect == string.Empty || Effect == null)
        {
            Effect = "MonsterBulletPar";
        }
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
        ObjectPool.GetInstance().GetObj(Effect).transform.position = this.transform.position;
        if (c.CompareTag("Player"))
        {//碰到玩家
            // Knockback points from the bullet toward the player, with length 250.
            c.GetComponent<PlayerBase>().RecvDamage(Damage, (Vector2)(c.transform.position - this.transform.position).normalized * 250);
        }
        else if (c.CompareTag("Box"))
        {//碰到宝箱
            c.GetComponent<Box>().RecvDam(Damage);
        }
    }
}
