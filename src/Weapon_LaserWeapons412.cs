/*
 * Follows the same fire pattern as the other pooled ranged weapons. A darts bullet from the pool
 * gets the passed crit and Weapon_Damage, starts at the muzzle with an OffsetQua rotation using
 * deviation 5, and flies at speed 17.
 */
using UnityEngine;
/// <summary>
/// 武器:飞镖//明显的散射，藏气
/// </summary>
public class Weapon_LaserWeapons412 : WeaponBase
{
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 6;
        Weapon_EnegyCon = 2;
        Weapon_CritRate = 15;//暴击率
        Weapon_DeviationRate = 5;//旋转偏移量
        Weapon_FireRate = 0.2f;
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons412,true, 1);

        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_darts");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.transform.position = point.position;
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        // transform.right is the bullet's local x axis after the offset rotation, so the shot
        // follows the deviated aim.
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 17;
        GunRecover(0.1f);
    }
}
