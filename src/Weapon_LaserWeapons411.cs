/*
 * Sets a ranged weapon's stats on Awake. On each shot it plays its sound and takes a pooled fish
 * bullet, handing it the caller's crit value and this weapon's damage. The bullet is launched from
 * the muzzle at speed 14, along a rotation that OffsetQua derives from the muzzle rotation and
 * Weapon_DeviationRate.
 */
using UnityEngine;
/// <summary>
/// 武器: 激光钻
/// </summary>
public class Weapon_LaserWeapons411 : WeaponBase
{
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 9;
        Weapon_EnegyCon = 2;
        Weapon_CritRate = 10;//暴击率
        Weapon_DeviationRate = 2;//旋转偏移量
        Weapon_FireRate = 0.55f;
        // Child order comes from the prefab: 0 is the muzzle, 1 the idle point and 2 the effect
        // object.
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons411,true, 1);

        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_fish");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.GetComponent<PlayerBulletBase>().Effect = "effect_bullet_fish";
        bullet.transform.position = point.position;
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 14;
        GunRecover(0.1f);
    }
}
