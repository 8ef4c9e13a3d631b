/*
 * On any trigger contact it bursts into twelve CircleBullets that carry its own Damage. They are
 * placed 0.5 from its centre, 30 degrees apart starting straight above, and each is pushed outward
 * with force 200. It then leaves an effect and returns to the pool.
 */
using UnityEngine;

public class Bullet_NPC_Spread : NPCBulletBase
{
    private void OnTriggerEnter2D(Collider2D c)
    {
        for (int i = 0; i < 12; i++)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
            bullet.GetComponent<NPCBulletBase>().Damage = Damage;
            bullet.transform.position = transform.position + new Vector3(Mathf.Sin(i * 30 * Mathf.Deg2Rad) * 0.5f, Mathf.Cos(i * 30 * Mathf.Deg2Rad) * 0.5f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - transform.position).normalized * 200);
        }
        ObjectPool.GetInstance().GetObj("MonsterBulletPar").transform.position = transform.position;
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }
}
