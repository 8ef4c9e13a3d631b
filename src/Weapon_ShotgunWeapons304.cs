/*
 * Each shot starts a coroutine that fires a three-round burst of pooled long bullets 0.15 s apart;
 * the sound plays once, when the burst starts.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 武器:飞狐//连发加少
/// </summary>
public class Weapon_ShotgunWeapons304 : WeaponBase
{
    void Start()
    {
        Weapon_Style = WeaponType.rangedAttack;//武器类型
        Weapon_Damage = 3;
        Weapon_CritRate = 20;
        Weapon_EnegyCon = 1;
        Weapon_DeviationRate = 5;
        point = transform.GetChild(0);

        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 0.7f;
        point_01 = transform.GetChild(1);//武器待机点
    }

    void Update()
    {
    }

    public override void CDFire(float crit)
    {
        StartCoroutine(QuickShoot(crit));
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons304,true, 1);
    }

    private IEnumerator QuickShoot(float crit)
    {
        for (int i = 0; i < 3; i++)
        {
            // Position and rotation are read from the muzzle at each round, so later rounds follow
            // any aim change during the burst. Each round gets its own OffsetQua spread with
            // deviation 5 and flies at speed 17.
            GameObject bullet = ObjectPool.GetInstance().GetObj("bullet_player_long");
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.transform.position = point.position;
            bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
            bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right.normalized * 17;
            GunRecover(0.04f);
            // The wait follows every round, including the last, so the coroutine ends about 0.45 s
            // after it starts.
            yield return new WaitForSeconds(0.15f);
        }
    }
}
