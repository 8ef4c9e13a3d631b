/*
 * Fires a single pooled long bullet per shot at speed 20, spread by OffsetQua with deviation 2.5.
 * It uses the caller's crit and damage 5, then makes a 0.05 recoil call.
 */
using UnityEngine;
/// <summary>
/// 飞蛙
/// 
/// 武器:射速加
/// </summary>
public class Weapon_ShotgunWeapons307 : WeaponBase
{
    void Start()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        point = transform.GetChild(0);

        effect = transform.GetChild(2).gameObject; 
        timer = Time.time;
        Weapon_Damage = 5;
        Weapon_EnegyCon = 2;
        Weapon_CritRate = 20;
        Weapon_DeviationRate = 2.5f;
        Weapon_FireRate = 0.2f;
        point_01 = transform.GetChild(1);//武器待机点



        Weapon_CritRate = 20;
    }

    void Update()
    {
    }

    public override void CDFire(float crit)
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_long");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;

        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons307,true, 1);
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        bullet.transform.position = point.position;
        // The speed is applied along the rotated x axis, so the deviation set just above shapes
        // the flight direction.
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 20;
        GunRecover(0.05f);
    }
}
