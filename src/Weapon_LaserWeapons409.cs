/*
 * Ranged weapon whose Awake sets fixed stats: damage 8, crit rate 35, energy cost 2, no deviation
 * and fire rate 0.75. It also caches children 0, 1 and 2 as point, point_01 and effect. Each
 * CDFire plays the laser sound and takes a pooled bullet, giving it the crit value, damage and a
 * hit effect name. It places the bullet at point with point's rotation, launches it and calls
 * GunRecover(0.2).
 */
using UnityEngine;

public class Weapon_LaserWeapons409 : WeaponBase
{

    float angle;
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;
        Weapon_Damage = 8;
        Weapon_CritRate = 35;
        Weapon_EnegyCon = 2;
        Weapon_DeviationRate = 0;
        point = transform.GetChild(0);
        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 0.75f;
        point_01 = transform.GetChild(1);
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons409, true);
        GameObject bulletProjectile = ObjectPool.GetInstance().GetObj("bullet_player_skull");
        bulletProjectile.GetComponent<PlayerBulletBase>().CritRate = crit;
        bulletProjectile.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bulletProjectile.GetComponent<PlayerBulletBase>().Effect = "par_lieshazhe";
        bulletProjectile.transform.position = point.position;
        bulletProjectile.transform.rotation = point.rotation;
        // eulerAngles.z is in the range 0-360. Aiming right (up to 90 either side of 0) leaves the
        // sprite unflipped, and aiming left flips it on Y.
        angle = Mathf.Abs(transform.rotation.eulerAngles.z);
        if (angle <= 90 || angle >= 270)
        {
            bulletProjectile.GetComponent<SpriteRenderer>().flipY = false;
        }
        else
        {
            bulletProjectile.GetComponent<SpriteRenderer>().flipY = true;
        }
        // The bullet travels at 13 along its own right axis, which the rotation copied from point
        // sets.
        bulletProjectile.GetComponent<Rigidbody2D>().velocity = bulletProjectile.transform.right.normalized * 13f;
        GunRecover(0.2f);
    }
}
