/*
 * Fires a rapid pooled short bullet at speed 25, spread by OffsetQua with deviation 10, the widest
 * deviation among these weapons. It calls GunRecover with 0.05 before placing the bullet.
 */
using UnityEngine;
/// <summary>
///猛犸象
/// 武器：偏移量加
/// </summary>
public class Weapon_OneBombWeapons210 : WeaponBase
{
    void Start()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_EnegyCon = 2;
        Weapon_Damage = 5;
        Weapon_CritRate =20;
        Weapon_DeviationRate = 10;
        point = transform.GetChild(0);

        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 0.25f;
        point_01 = transform.GetChild(1);//武器待机点
    }

    void Update()
    {
    }

    public override void CDFire(float crit)
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_short");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;

        GunRecover(0.05f);

        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.OneBombWeapons210,true, 1);
        // The rotation is set before velocity because velocity is read from the rotated
        // transform.right.
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        bullet.transform.position = point.position;
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 25;
      
    }
}
