/*
 * An NPC bullet that adds nothing to NPCBulletBase; Awake is empty.
 */
using UnityEngine;

public class Bullet_NPC : NPCBulletBase {

    void Awake()
    {
    }
}
