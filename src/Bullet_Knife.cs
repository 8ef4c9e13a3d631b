/*
 * A player knife hit. An NPC takes Damage and, if it has a Rigidbody2D, a push of 250 away from
 * the knife, while a Box is killed outright. Any collider on layer 11 is removed, through the pool
 * when possible.
 */
using UnityEngine;

public class Bullet_Knife : PlayerBulletBase
{
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "NPC")
        {
            c.transform.GetComponent<NPCBase>().RecvDamage(Damage);
            if (c.GetComponent<Rigidbody2D>())
            {
                c.GetComponent<Rigidbody2D>().AddForce((c.transform.position - this.transform.position).normalized * 250);
            }
        }
        else if (c.CompareTag("Box"))
        {
            c.transform.GetComponent<Box>().Dead();
        }

        if (c.gameObject.layer == 11)
        {
            // If the pool throws while taking the object back, the object is destroyed instead.
            try
            {
                ObjectPool.GetInstance().RecycleObj(c.gameObject);
            }
            catch (System.Exception)
            {
                Object.Destroy(c.gameObject);
            }

        }
    }

    private void Close()
    {
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }
}
