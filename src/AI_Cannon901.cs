/*
 * A stationary turret that re-aims its gun child at the local player every physics step. Once more
 * than 1.5 s have accumulated, it takes a pooled bullet, places it at the spawn point with the
 * gun's rotation, and launches it at speed 4. Dead removes only the BoxCollider2D.
 */
using UnityEngine;

public class AI_Cannon901 : NPCBase
{
    private float timer;
    private Transform point;
    private Transform gun;
    private Transform target;
    void Start()
    {
        target = GameManager.LocalPlayerTransform;
        gun = transform.GetChild(0);
        point = transform.GetChild(0).GetChild(0);
        ani = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        timer += Time.fixedDeltaTime;
        // The strict > fires on the first step past 1.5 s, and resetting to 0 drops the remainder,
        // so at 0.02 s steps shots come about 1.52 s apart.
        if (timer > 1.5f)
        {
            Fire();
            timer = 0;
        }
        ChangeGunRotation((Vector2)(target.position - gun.position), gun, true,false);
    }
    private void Fire()
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_npc_split_red");
        bullet.GetComponent<NPCBulletBase>().Damage = Damage;
        bullet.GetComponent<NPCBulletBase>().Effect = string.Empty;
        bullet.transform.position = point.position;
        bullet.transform.rotation = point.rotation;
        bullet.GetComponent<Rigidbody2D>().velocity = point.right.normalized * 4;
    }
    public override void Dead()
    {
        Destroy(gameObject.GetComponent<BoxCollider2D>());
    }
}
