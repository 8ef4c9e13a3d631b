/*
 * Fires one bullet instantiated from the hunter prefab rather than taken from the pool. It gets
 * the caller's crit, damage 20, strength 2 and the par_yeshen effect, is aimed by OffsetQua with
 * zero deviation, and launches at speed 22.
 */
using UnityEngine;
/// <summary>
/// 猎鲨
/// 
/// 武器:特殊子弹
///（自己攻击力由护盾转化 所以去掉护盾的攻击力增益）
///初始武器
/// </summary>
public class Weapon_LaserWeapons415 : WeaponBase
{
    
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 20;
        Weapon_EnegyCon = 3;
        Weapon_CritRate = 35;//暴击率
        Weapon_DeviationRate = 0;//旋转偏移量
        Weapon_FireRate = 0.75f;  
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }

    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons415,true, 1);

        GameObject obj = Resources.Load<GameObject>("Prefabs/Bullets/" + "bullet_player_hunter");
        // The position is set on the loaded object before Instantiate, so the copy is created
        // already at the muzzle.
        obj.transform.position = point.position;
        GameObject bullet = Instantiate(obj);
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.GetComponent<PlayerBulletBase>().strength = 2f;
        bullet.GetComponent<PlayerBulletBase>().Effect = "par_yeshen";
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 22;
        // Passes a recoil amount of 0.2, larger than the other weapons here, which pass 0.1 or
        // less.
        GunRecover(0.2f);
    }
}
