/*
 * Sets stats in Start. On each shot it takes two pooled blue bullets at the muzzle, one turned 40°
 * counter-clockwise and one 40° clockwise from the muzzle's z angle.
 */
using UnityEngine;
/// <summary>
/// 飞鱼
/// 武器:小手枪//自身加两发
/// </summary>
public class Weapon_OneBombWeapons202 : WeaponBase
{
    void Start()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        point = transform.GetChild(0);
        Weapon_Damage = 4;
        Weapon_CritRate = 5;
        Weapon_EnegyCon = 1;
        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 0.2f;
        point_01 = transform.GetChild(1);//武器待机点

        
    }

    void Update()
    {
    }

    public override void CDFire(float crit)
    {
        GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_blue");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;

        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.OneBombWeapons202,true, 1);
        // A muzzle at 30° gives 70° for this bullet and -10° for the second; Quaternion.Euler
        // accepts the negative angle.
        bullet.transform.rotation = Quaternion.Euler(0, 0, point.rotation.eulerAngles.z + 40);
        bullet.transform.position = point.position;


        GameObject bullet02 = ObjectPool.GetInstance().GetObj("bullet_player_blue");
        bullet02.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet02.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet02.transform.rotation = Quaternion.Euler(0, 0, point.rotation.eulerAngles.z - 40);
        bullet02.transform.position = point.position;

        GunRecover(0.1f);
    }
}
