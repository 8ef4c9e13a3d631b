/*
 * An automatic rifle. Start sets its stats and finds child transforms by index: child 0 is the
 * firing point, child 1 is point_01 and child 2 is the effect object. CDFire plays a sound and
 * starts a coroutine that fires a two-round burst of pooled bullets.
 */
using System.Collections;
using UnityEngine;

public class Weapon_AK : WeaponBase {
    // Use this for initialization
    private void Start() {
        Weapon_Style = WeaponType.rangedAttack;
        Weapon_EnegyCon = 2;
        Weapon_Damage = 3;
        Weapon_CritRate = 20;
        Weapon_DeviationRate = 5;
        point = transform.GetChild(0);
        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 0.3f;
        point_01 = transform.GetChild(1);
    }


    // Update is called once per frame
    private void Update() {
    }

    public override void CDFire(float crit) {
        StartCoroutine(QuickShoot(crit));
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons306);
    }

    private IEnumerator QuickShoot(float crit) {
        // Two bullets are fired 0.1 seconds apart. Each is rotated by OffsetQua using deviation 5,
        // moves at speed 20 along its own right axis, and calls GunRecover(0.03f) once.
        for (int i = 0; i < 2; i++) {
            var bullet = ObjectPool.GetInstance().GetObj("bullet_player_short");
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.transform.position = point.position;
            bullet.transform.rotation = OffsetQua(point.rotation, Weapon_DeviationRate);
            bullet.GetComponent<Rigidbody2D>().velocity =
                bullet.transform.right.normalized * 20;
            GunRecover(0.03f);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
