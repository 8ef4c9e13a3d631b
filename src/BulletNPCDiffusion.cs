/*
 * Fires a pair of NPC fire bullets from its own position at most once every 0.2 s, one along its
 * up axis and one along the opposite axis. Each bullet deals 2 and is pushed with force 300 along
 * its own right axis.
 */
using UnityEngine;

public class BulletNPCDiffusion : NPCBulletBase
{
    private float timer;
    private Vector3 startPos;

    private void Start()
    {
        timer = Time.time;
        startPos = transform.position;
    }

    private void FixedUpdate()
    {
        // The wait is measured from Start or from the last pair, so the first pair comes no sooner
        // than 0.2 s after Start.
        if (Time.time - timer < 0.2)
        {
            return;
        }
        GameObject bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
        bullet.transform.position = transform.position;
        bullet.GetComponent<BulletBase>().Damage = 2;

        bullet.transform.rotation = ChangeGunRotation(transform.up, null, false, false);
        bullet.GetComponent<Rigidbody2D>().AddForce(bullet.transform.right * 300);

        GameObject bullet1 = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
        bullet1.GetComponent<BulletBase>().Damage = 2;
        bullet1.transform.position = transform.position;
        bullet1.transform.rotation = ChangeGunRotation(-transform.up, null, false, false);
        bullet1.GetComponent<Rigidbody2D>().AddForce(bullet1.transform.right * 300);
        timer = Time.time;
        startPos = transform.position;
    }
}
