/*
 * Instantiates one shate bullet from Resources per shot. It gets damage 25, strength 2, the
 * par_shateT effect and the caller's crit value, and flies at speed 20, with zero deviation passed
 * to OffsetQua.
 */
using UnityEngine;
/// <summary>
/// 沙特
/// 武器:纯暴击子弹  //自己加一层词缀buffer
/// </summary>
public class Weapon_LaserWeapons417 : WeaponBase
{
   
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 25;
        Weapon_EnegyCon =6;
        Weapon_CritRate = 35;//暴击率
        Weapon_DeviationRate = 0;//旋转偏移量
        Weapon_FireRate = 1f; 
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons417,true, 1);

        GameObject obj = Resources.Load<GameObject>("Prefabs/Bullets/" + "bullet_player_shate");
        // The position is set before Instantiate, so the new copy starts at the muzzle.
        obj.transform.position = point.position;
        GameObject bullet = Instantiate(obj);
        // The crit value comes from the caller, not from Weapon_CritRate directly.
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.GetComponent<PlayerBulletBase>().strength = 2f;
        bullet.GetComponent<PlayerBulletBase>().Effect = "par_shateT";
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 20;
        GunRecover(0.1f);
    }
}
