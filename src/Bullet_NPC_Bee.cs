/*
 * An NPC bullet that damages the player with a knockback of 250 away from the bullet, or damages a
 * Box, and does not remove itself on contact.
 */
using UnityEngine;

public class Bullet_NPC_Bee : NPCBulletBase
{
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
