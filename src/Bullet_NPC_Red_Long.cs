/*
 * Adds no behaviour over NPCBulletBase; its Start and Update are empty.
 */
using UnityEngine;

public class Bullet_NPC_Red_Long : NPCBulletBase
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
