/*
 * Fans five freshly instantiated bullets around the muzzle direction on each shot. It derives a
 * signed aim angle in radians, spawns each bullet a tiny step out along its own angle, and sets
 * the bullet's velocity along that spawn offset at speed 16.
 */
using UnityEngine;
/// <summary>
///猛犸象
/// 武器:蜂机枪//散射
/// </summary>
public class Weapon_LaserWeapons414 : WeaponBase
{
    private float angle;
    void Awake()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 3;
        Weapon_EnegyCon = 1;
        Weapon_CritRate = 25;//暴击率
        Weapon_DeviationRate = 0;//旋转偏移量
        Weapon_FireRate = 0.65f;
        point = transform.GetChild(0);//武器孔位
        effect = transform.GetChild(2).gameObject;
        point_01 = transform.GetChild(1);//武器待机点 
        timer = Time.time;
    }
    public override void CDFire(float crit)
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.LaserWeapons414,true, 1);

        // Quaternion.Angle is unsigned (0 to 180°), so the sign comes from the weapon's z euler.
        // For example, z 300 gives 60° from identity, which is negated to about -1.047 rad.
        if (transform.rotation.eulerAngles.z <= 180) {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad;
        } else {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad * (-1);
        }

        // 0.17951958 rad is about 10.3°, the gap between neighbouring bullets.
        float angleStep = 0.17951958f; //角度偏移量
        //左边
        for (int i = 0; i < 3; i++) {
            GameObject Obj = Resources.Load<GameObject>("Prefabs/Bullets/" + "bullet_player_green03");
            // The 0.01 offset only sets the direction: velocity is the normalised difference from
            // the muzzle times 16.
            Obj.transform.position = point.position + new Vector3(Mathf.Cos(angle - angleStep * i) * 0.01f, Mathf.Sin(angle - angleStep * i) * 0.01f);
            GameObject bullet = GameObject.Instantiate(Obj);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 16;
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.GetComponent<PlayerBulletBase>().Effect="effect_bullet_green01";

        }
        //右边
        for (int i = 1; i < 3; i++) {
            GameObject Obj = Resources.Load<GameObject>("Prefabs/Bullets/" + "bullet_player_green03");
            Obj.transform.position = point.position + new Vector3(Mathf.Cos(angle + i * angleStep) * 0.01f, Mathf.Sin(angle + i * angleStep) * 0.01f);
            GameObject bullet = GameObject.Instantiate(Obj);
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position).normalized * 16;
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.GetComponent<PlayerBulletBase>().Effect="effect_bullet_green01";
        }

        GunRecover(0.1f);
    }
}
