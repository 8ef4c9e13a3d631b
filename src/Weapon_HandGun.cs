/*
 * Holds the handgun's single player shot and a set of patterned volleys. CDFire fires one pooled
 * bullet. The other methods build rings, fans, bursts and slowing sprays of bullets around the
 * firing point (child 0), mostly loading them through LoadTool. Start caches the child transforms
 * by index, so it has to run before any firing method. RandomFire and the boss coroutines only run
 * when passed to StartCoroutine. BossAttack(num) chooses one of three boss patterns.
 */
using System;
using System.Collections;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Weapon_HandGun : WeaponBase {
    // Use this for initialization
    private void Start() {
        Weapon_Style = WeaponType.rangedAttack;
        point = transform.GetChild(0);

        point_01 = transform.GetChild(1);
        effect = transform.GetChild(2).gameObject;

        timer = Time.time;
        Weapon_FireRate = 0.4f;
        state = WeaponState.Normal;
    }

    public override void CDFire(float crit) {
        var bullet = ObjectPool.GetInstance().GetObj("bullet_fire_player");
        // Bullets keep their normal size in the main scene and are tripled in size in every other
        // scene.
        if (SceneManager.GetActiveScene().name == GlobalControll.Instance.mainScene) {
            bullet.transform.localScale = new Vector3(1, 1, 1);
        }
        else {
            bullet.transform.localScale = new Vector3(3, 3, 3);
        }

        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons307);
        bullet.transform.position = point.position;
        bullet.transform.rotation = transform.rotation;
        // The bullet faces the same way as the gun, but its velocity follows the firing point's
        // right axis at speed 12.
        bullet.GetComponent<Rigidbody2D>().velocity = point.right * 12f;
        GunRecover(0.1f);
    }

    private void EffectClose() {
        effect.SetActive(false);
    }

    public void CircleFire() {
        // Eight bullets are placed at 45° steps on a circle of radius 0.1, with x from sin and y
        // from cos, so i=0 sits straight above the point. For example, i=2 gives an offset of
        // (0.1, 0) and an outward force of (5, 0). Every bullet also gets the same forward push of
        // 30.
        for (int i = 0; i < 8; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Sin((45) * Mathf.Deg2Rad * i) * 0.1f,
                                            Mathf.Cos((45) * Mathf.Deg2Rad * i) * 0.1f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 50);
            bullet.GetComponent<Rigidbody2D>().AddForce(point.right * 30);
        }
    }

    public IEnumerator RandomFire() {
        // The integer Random.Range excludes its maximum, so 15 to 29 bullets fire, 0.1 seconds
        // apart. Each bullet's base speed of 3 gets a jitter of 0 to 0.2 added to its world x and
        // y.
        var value = UnityEngine.Random.Range(15, 30);
        for (int i = 0; i < value; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.position = point.position;
            bullet.GetComponent<Rigidbody2D>().velocity = point.right * 3f +
                                                          new Vector3(UnityEngine.Random.Range(0f, 0.2f),
                                                              UnityEngine.Random.Range(0f, 0.2f));
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void ShotGun() {
        // Gives 8 or 9 bullets, all spawned in the same frame. Each gets a non-negative jitter of
        // up to 2 on world x and y, added to speed 3 along point.right.
        var value = UnityEngine.Random.Range(8, 10);
        for (int i = 0; i < value; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.position = point.position;
            bullet.GetComponent<Rigidbody2D>().velocity = point.right * 3f +
                                                          new Vector3(UnityEngine.Random.Range(0f, 2f),
                                                              UnityEngine.Random.Range(0f, 2f));
        }
    }

    public void BalanceShotGun() {
        float angle;
        // Quaternion.Angle has no sign (0 to 180), so the angle is negated when the gun's z
        // rotation is past 180. This lets aims below the horizontal produce a negative radian
        // angle.
        if (transform.rotation.eulerAngles.z <= 180) {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad;
        }
        else {
            angle = Quaternion.Angle(point.transform.rotation, Quaternion.identity) * Mathf.Deg2Rad * -1;
        }

        // π/20 is 9°. The first loop places bullets at 0, -9, …, -45 degrees from the aim, and the
        // second loop at +9 to +45 degrees. The centre bullet is only made once, which gives 11 in
        // total. Each offset has radius 0.01, so the ×1500 force has magnitude 15 along that
        // offset.
        const float offset = (Mathf.PI / 20);
        for (int i = 0; i < 6; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Cos(angle - i * offset) * 0.01f,
                                            Mathf.Sin(angle - i * offset) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 1500);
        }

        for (int i = 1; i < 6; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Cos(angle + i * offset) * 0.01f,
                                            Mathf.Sin(angle + i * offset) * 0.01f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 1500);
        }
    }

    public void Trigon_Rotate_Fire() {
        var bullet = LoadTool.GetInstance().LoadGameObj("TrigonBullet");
        bullet.transform.position = point.position;
        bullet.GetComponent<Rigidbody2D>().AddForce(point.right * 30);
    }

    public void DoScaleFire() {
        var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
        bullet.transform.position = point.position;
        bullet.GetComponent<Rigidbody2D>().AddForce(transform.right * 30);
        // DOTween grows the bullet to five times its size over 3 seconds. This bullet is pushed
        // along the gun's own right axis rather than the firing point's.
        bullet.transform.DOScale(5 * Vector3.one, 3);
    }

    public void PathDiffusionFire() {
        var bullet = LoadTool.GetInstance().LoadGameObj("path_diffusion_bullet");
        bullet.transform.position = point.position;
        bullet.transform.rotation = point.rotation;
        bullet.GetComponent<Rigidbody2D>().AddForce(point.right * 50);
    }

    public void FlowerFire() {
        int value = UnityEngine.Random.Range(20, 30);
        for (int j = 0; j < value; j++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("bullet_fire_npc");
            bullet.transform.localScale = Vector3.one * 0.3f;
            // The x and y offsets each use their own random angle and radius (0.07 to 0.1), so
            // spawn points fill a small box-like area instead of lying on a circle. Velocity is
            // offset × 15, so bullets placed farther out move faster, up to about 2.1.
            bullet.transform.position = point.position + new Vector3(
                                            Mathf.Sin(UnityEngine.Random.Range(0, 360) * Mathf.Deg2Rad) *
                                            UnityEngine.Random.Range(0.07f, 0.1f),
                                            Mathf.Cos(UnityEngine.Random.Range(0, 360) * Mathf.Deg2Rad) *
                                            UnityEngine.Random.Range(0.07f, 0.1f));
            bullet.GetComponent<Rigidbody2D>().velocity = (bullet.transform.position - point.position) * 15;
            StartCoroutine(SlowBullet(bullet.transform));
        }
    }

    private IEnumerator SlowBullet(Transform bullet) {
        for (int i = 0; i < 30; i++) {
            // Over 30 steps of at least 0.01 seconds each, the velocity moves 15% of the way
            // toward zero each step. After 30 steps it is about 0.85^30 ≈ 0.8% of the starting
            // speed.
            bullet.GetComponent<Rigidbody2D>().velocity = Vector2.Lerp(
                bullet.GetComponent<Rigidbody2D>().velocity,
                Vector2.zero, 0.15f);
            yield return new WaitForSeconds(0.01f);
            if (bullet.GetComponent<Rigidbody2D>().velocity == Vector2.zero) {
                yield return 0;
            }
        }

        // The bullet is destroyed 5 seconds after the slowing loop ends.
        Destroy(bullet.gameObject, 5f);
        yield return 0;
    }

    public void TraceFire() {
        var bullet = LoadTool.GetInstance().LoadGameObj("path_finding_bullet");
        bullet.transform.position = point.position;
        bullet.transform.rotation = point.rotation;
    }

    public void BoomFire() {
        var bullet = LoadTool.GetInstance().LoadGameObj("Boom");
        bullet.transform.position = transform.position;
    }

    private IEnumerator BossAttatck_01() {
        // First ring: 16 CircleBullets at 22.5° steps with radius 0.1, pushed outward with a force
        // of magnitude 15. After 2 seconds a second ring is fired.
        for (int i = 0; i < 16; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("CircleBullet");
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Sin((45 / 2f) * Mathf.Deg2Rad * i) * 0.1f,
                                            Mathf.Cos((45 / 2f) * Mathf.Deg2Rad * i) * 0.1f);
            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 150);
        }

        yield return new WaitForSeconds(2);


        for (int i = 0; i < 16; i++) {
            var bullet = LoadTool.GetInstance().LoadGameObj("longBullet");
            bullet.transform.position = point.position +
                                        new Vector3(Mathf.Sin((45 / 2f) * Mathf.Deg2Rad * i + (11.25f) * Mathf.Deg2Rad) *
                                                    0.1f,
                                            Mathf.Cos((45 / 2f) * Mathf.Deg2Rad * i + (11.25f) * Mathf.Deg2Rad) * 0.1f);
            var pathDir = (Vector2) (bullet.transform.position - point.position);
            // Vector2.Angle has no sign, so the sign comes from the offset's y to point each
            // bullet outward. With angles of 11.25° + 22.5°·i, no bullet falls exactly on the
            // horizontal, where neither branch would set a rotation.
            var angle = Vector2.Angle(pathDir, Vector2.right);
            if (pathDir.y > 0) {
                bullet.transform.rotation = Quaternion.Euler(0, 0, angle);
            }
            else if (pathDir.y < 0) {
                bullet.transform.rotation = Quaternion.Euler(0, 0, -angle);
            }

            bullet.GetComponent<Rigidbody2D>().AddForce((bullet.transform.position - point.position) * 300);
        }
    }

    private IEnumerator BossAttack_02() {
        for (int j = 0; j < 24; j++) {
            var bullet = ObjectPool.GetInstance().GetObj("bullet_player_circle");
            bullet.transform.position = transform.position;
            // 24 bullets at 15° steps make one full 360° sweep over about 2.4 seconds, each moving
            // at speed 3 along its own right axis.
            bullet.transform.rotation = Quaternion.Euler(0, 0, j * 15);
            bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.right * 3;
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void BossAttack_03() {
        // Only places and rotates a pooled bullet. No velocity is set here.
        var bullet = ObjectPool.GetInstance().GetObj("bullet_player_blue");
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.ShotgunWeapons307);
        bullet.transform.rotation = point.rotation;
        bullet.transform.position = point.position;
    }

    private void BossAttack(int num) {
        // Values 0, 1 and 2 choose a pattern; any other number does nothing.
        switch (num) {
            case 0:
                StartCoroutine(BossAttatck_01());
                break;
            case 1:
                StartCoroutine(BossAttack_02());
                break;
            case 2:
                BossAttack_03();
                break;
            default:
                break;
        }
    }
}
