/*
 * Fires a pooled rocket bullet with the boom effect at speed 14, spread by OffsetQua with
 * deviation 2.5, and Weapon_FireRate is set to 1.
 */
using UnityEngine;
/// <summary>
/// 茉莉
/// </summary>
public class Weapon_LaserWeapons416 : WeaponBase
{
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 16;
        Weapon_EnegyCon = 5;
        Weapon_CritRate = 15;//暴击率
        Weapon_DeviationRate = 2.5f;//旋转偏移量
        Weapon_FireRate = 1f; 
        // Child order comes from the prefab: 0 is the muzzle, 1 the idle point and 2 the effect
        // object.
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons416,true, 1);

        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_rocket");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = 0;
        bullet.GetComponent<PlayerBulletBase>().Effect="effect_bullet_boom";
        bullet.transform.position = point.position;
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        // Velocity runs along the offset rotation's x axis, so the spread also changes the flight
        // path.
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 14;
        GunRecover(0.1f);
    }
}
