/*
 * Handles contacts the same way as the bee bullet: the player takes Damage with a 250 push away
 * from the bullet, a Box takes Damage, and the bullet is left in place.
 */
using UnityEngine;

public class Bullet_NPC_Close : NPCBulletBase
{
    private void Awake()
    {
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (c.CompareTag("Player"))
        {
            c.GetComponent<PlayerBase>().RecvDamage(Damage, (c.transform.position - this.transform.position).normalized * 250);
        }
        else if (c.CompareTag("Box"))
        {
            c.GetComponent<Box>().RecvDam(Damage);
        }
    }
}
