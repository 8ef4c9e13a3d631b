/*
 * Sets this laser gun's stats and child references once in Awake, then each CDFire call plays its
 * sound, takes a pooled green bullet, passes it the crit value, damage and hit effect name,
 * launches it from the muzzle, and calls GunRecover.
 */
using UnityEngine;

public class Weapon_LaserWeapons410 : WeaponBase
{
    private void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;
        Weapon_Damage = 4;
        Weapon_EnegyCon = 1;
        Weapon_CritRate = 25;
        Weapon_DeviationRate = 2.5f;
        Weapon_FireRate = 0.25f;
        // Depends on child order: child 0 is the bullet spawn point, so reordering the prefab's
        // children moves where shots start.
        point = transform.GetChild(0);
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);
        // 记录时间,后期用于冷却
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons410, true, 1f);
        // 从 对象池(抽屉) 里,获取对象
        var bullet = ObjectPool.GetInstance().GetObj("bullet_player_green01");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit; //暴击率
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage; //子弹伤害倍率
        bullet.GetComponent<PlayerBulletBase>().Effect = "effect_bullet_green01"; //子弹剩余的组件名
        bullet.transform.position = point.position;
        bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
        // Speed stays 15 because the direction is normalized, so the deviation above turns shots
        // without changing their speed.
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 15;
        //发射后询问后坐力
        GunRecover(0.1f);
    }
}
