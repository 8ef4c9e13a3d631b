/*
 * Removes itself with Destroy five seconds after Awake, not through the pool.
 */
using UnityEngine;

public class Bullet_NPC_Red_Circle : NPCBulletBase
{
    private void Awake()
    {
        Destroy(this.gameObject, 5);
    }
}
