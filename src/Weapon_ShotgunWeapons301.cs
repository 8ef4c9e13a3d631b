/*
 * A shotgun that fires a five-pellet fan on every shot. Start sets its stats and finds child
 * points by index. CDFire plays its sound, works out the firing point's aim angle, spawns pellets
 * spread around it at speed 12, and then applies recoil.
 */
using UnityEngine;

public class Weapon_ShotgunWeapons301 : WeaponBase {
    private float angle;

    // Use this for initialization
    private void Start() {
        Weapon_Style = WeaponType.rangedAttack;
        Weapon_EnegyCon = 1;
        Weapon_Damage = 3;
        Weapon_CritRate = 15;
        point = transform.GetChild(0);
        effect = transform.GetChild(2).gameObject;
        timer = Time.time;
        Weapon_FireRate = 1;
        point_01 = transform.GetChild(1);
    }


    // Update is called once per frame
    private void Update() {
    }

    public override void CDFire(float crit) {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons301);

        // Quaternion.Angle has no sign (0 to 180), so the angle is negated when the weapon's z
        // rotation is past 180. This gives aims below the horizontal a negative angle.
        if (transform.rotation.eulerAngles.z <= 180) {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad;
        }
        else {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad * -1;
        }


        // π/18 is 10°. The first loop fires at the aim, -10° and -20°, and the second loop at +10°
        // and +20°, so the centre pellet is made only once.
        const float offset = (Mathf.PI / 18f);
        for (int i = 0; i < 3; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_player_circle");
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Cos(angle - i * offset) * 0.01f,
                                            Mathf.Sin(angle - i * offset) * 0.01f);
            // The tiny 0.01 offset only sets each pellet's direction; normalizing it gives every
            // pellet a speed of exactly 12.
            bullet.GetComponent<Rigidbody2D>().velocity =
                (bullet.transform.position - point.position).normalized*12;
        }

        for (int i = 1; i < 3; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_player_circle");
            bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
            bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Cos(angle + i * offset) * 0.01f,
                                            Mathf.Sin(angle + i * offset) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().velocity =
                (bullet.transform.position - point.position).normalized*12;
        }

        GunRecover(0.1f);
    }
}
