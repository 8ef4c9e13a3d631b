/*
 * A boss trap shot. When it touches the player it deals its Damage with no knockback and stays
 * alive. When it touches anything else it leaves an enlarged moon effect, throws a fan of five
 * small moons back the way it came, and returns itself to the pool. BrokeEffect builds the fan
 * from the trap's current Z rotation, so that rotation must still be set when the trigger fires.
 */
using UnityEngine;

public class BulletBossTrap : NPCBulletBase
{
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            c.GetComponent<PlayerBase>().RecvDamage(Damage, Vector2.zero);
        }
        else
        {
            GameObject boom = ObjectPool.GetInstance().GetObj("effect_moon");
            boom.transform.position = this.transform.position;
            // The pooled effect is scaled to 4 here, and Bullet_NPC_Moon resets the same effect to
            // scale 1 when it uses it.
            boom.transform.localScale = Vector3.one * 4;
            BrokeEffect(this.transform.position);
            ObjectPool.GetInstance().RecycleObj(this.gameObject);
        }
    }


    void BrokeEffect(Vector3 pos)
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("skill_moon_small");
        // The first moon flies straight back from the trap's heading, placed 2 units that way.
        float angle = transform.eulerAngles.z + 180;
        bullet.transform.position = pos + new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad) * 2, Mathf.Sin(angle * Mathf.Deg2Rad) * 2, 0);
        bullet.transform.rotation = Quaternion.Euler(0, 0, angle);
        bullet.GetComponent<BulletBase>().Damage = 1;
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 12;
        // The other four moons sit 30 and 60 degrees either side of the first. With the trap
        // heading 0 degrees, the fan points at 120, 150, 180, 210 and 240 degrees, each moon 2
        // units out, moving at 12 and dealing 1.
        float angle1 = angle;
        for (int i = 1; i <= 2; i++)
        {
            GameObject bullet_01 = ObjectPool.GetInstance().GetObj("skill_moon_small");
            bullet_01.transform.position = pos + new Vector3(Mathf.Cos((angle1 + 30 * i) * Mathf.Deg2Rad) * 2, Mathf.Sin((angle1 + 30 * i) * Mathf.Deg2Rad) * 2, 0);
            bullet_01.transform.rotation = Quaternion.Euler(0, 0, angle1 + 30 * i);
            bullet_01.GetComponent<BulletBase>().Damage = 1;
            bullet_01.GetComponent<Rigidbody2D>().velocity = bullet_01.transform.right.normalized * 12;
        }
        for (int j = 1; j <= 2; j++)
        {
            GameObject bullet_02 = ObjectPool.GetInstance().GetObj("skill_moon_small");
            bullet_02.transform.position = pos + new Vector3(Mathf.Cos((angle1 - 30 * j) * Mathf.Deg2Rad) * 2, Mathf.Sin((angle1 - 30 * j) * Mathf.Deg2Rad) * 2, 0);
            bullet_02.transform.rotation = Quaternion.Euler(0, 0, angle1 - 30 * j);
            bullet_02.GetComponent<BulletBase>().Damage = 1;
            bullet_02.GetComponent<Rigidbody2D>().velocity = bullet_02.transform.right.normalized * 12;
        }
    }
}
