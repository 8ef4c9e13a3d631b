/*
 * A melee hit object: NPC or Box colliders take damage through CritDamage, and enemy bullets it
 * touches go back to the pool, or are destroyed if recycling throws.
 */
using UnityEngine;

public class bullet_close : PlayerBulletBase
{
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "NPC" || c.tag == "Box")
        {
            CritDamage(c.gameObject);
        }

        if (c.tag == "NPCBullet")
        {
            try
            {
                ObjectPool.GetInstance().RecycleObj(c.gameObject);
            }
            catch (System.Exception)
            {
                Destroy(c.gameObject);
            }
        }
    }
    void Close()
    {
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }
}
