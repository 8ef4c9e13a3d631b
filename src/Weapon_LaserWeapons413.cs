/*
 * Fires a single pooled shark bullet per shot, copying the muzzle position and rotation exactly.
 * It passes on the caller's crit and this weapon's damage of 7, and clears the Effect name.
 */
using UnityEngine;
/// <summary>
/// group:13
/// 主题:鲨鱼
/// 武器:左轮
/// 
/// 加攻击力
///暴击
/// 正常子弹
/// 透明子弹
/// </summary>
public class Weapon_LaserWeapons413 : WeaponBase
{
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage =7;
        Weapon_EnegyCon = 2;
        Weapon_CritRate = 20;//暴击率
        Weapon_DeviationRate = 0;//旋转偏移量
        Weapon_FireRate = 0.25f; 
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons413,true, 1);

        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_shark");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.GetComponent<PlayerBulletBase>().Effect = string.Empty;
        bullet.transform.position = point.position;
        // The muzzle rotation is copied directly, without OffsetQua, so every shot points exactly
        // where the weapon aims.
        bullet.transform.rotation = point.rotation;
        GunRecover(0.1f);
    }
}
