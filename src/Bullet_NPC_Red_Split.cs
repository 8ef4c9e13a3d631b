/*
 * A bullet that lives 2 s from each enable and then goes back to the pool. When it is disabled it
 * releases a ring of five CircleBullets, each dealing 2 and moving outward at 3.
 */
using System.Collections;
using UnityEngine;

public class Bullet_NPC_Red_Split : NPCBulletBase
{
    private int bulletCount;

    private void Awake()
    {
        bulletCount = 5;
    }

    private void OnEnable()
    {
        StartCoroutine(Recycle());
    }

    private void Split()
    {
        // Sin feeds x and Cos feeds y, so bullet 0 starts straight above the centre and the ring
        // runs clockwise.
        for (int i = 0; i < bulletCount; ++i)
        {
            GameObject bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
            // 360 / bulletCount is integer division. With bulletCount 5 that gives 72, so the bullets sit 72
            // degrees apart, 0.1 from the centre.
            bullet.transform.position = transform.position + new Vector3(Mathf.Sin(360 / bulletCount * i * Mathf.Deg2Rad) * 0.1f, Mathf.Cos(360 / bulletCount * i * Mathf.Deg2Rad) * 0.1f);
            bullet.GetComponent<BulletBase>().Damage = 2;
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - this.transform.position).normalized * 3;
        }
        
    }
    /// <summary>
    /// Split runs on every disable, so the ring appears on any deactivation, not only after the 2 s
    /// timer.
    /// </summary>
    private void OnDisable()
    {
        Split();
    }

    private IEnumerator Recycle()
    {
        yield return new WaitForSeconds(2);
        ObjectPool.GetInstance().RecycleObj(this.gameObject);
    }
}
