/*
 * A melee knife. CDFire starts a coroutine that places a pooled chop effect on the local player,
 * snaps the knife to a wind-up angle and swings it past its start over 0.2 seconds. It then
 * returns the knife to its starting rotation over 0.15 seconds. The player's closeAttack flag
 * stays true during the swing. Start caches the player's PlayerControll, so it must run before the
 * first attack.
 */
using System.Collections;
using UnityEngine;

public class Weapon_Knife : WeaponBase {
    private Quaternion targetQua;
    private Quaternion startQua;
    private Quaternion attackQua;
    private Quaternion offsetQua;
    private bool isAttack;
    private bool isRecover;

    private PlayerControll pro;

    // Use this for initialization
    private void Start() {
        Weapon_Damage = 8;
        Weapon_CritRate = 10;
        Weapon_Style = WeaponType.closeAttack;
        Weapon_FireRate = 0.5f;
        pro =GameManager.LocalPlayerTransform.GetComponent<PlayerControll>();
    }

    // Update is called once per frame
    private void Update() {
    }

    public override void CDFire(float crit) {
        StartCoroutine(WeaponAttack(crit));
    }

    IEnumerator WeaponAttack(float crit) {
        startQua = transform.localRotation;
        var bullet = ObjectPool.GetInstance().GetObj("chop_effect");
        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.transform.position = transform.position;
        bullet.transform.SetParent(pro.transform);
        // When the player sprite faces left the swing is mirrored. From a start of z=0 the knife
        // winds up to -85 and swings toward +90, and the effect sits at -10 with its y scale
        // flipped. Facing right, every sign is reversed.
        if (pro.GetComponent<SpriteRenderer>().flipX) {
            attackQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 90);
            offsetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 10);
            bullet.transform.localScale = new Vector3(1, -1, 1);
        }
        else {
            attackQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 85);
            targetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z - 90);
            offsetQua = Quaternion.Euler(0, 0, startQua.eulerAngles.z + 10);
            bullet.transform.localScale = Vector3.one;
        }

        transform.localRotation = attackQua;
        bullet.transform.rotation = offsetQua;
        pro.closeAttack = true;
        isAttack = true;
        // Chop and Recover run one after the other, and closeAttack is cleared only after both
        // have finished.
        yield return StartCoroutine(Chop(0.2f));
        yield return StartCoroutine(Recover(0.15f));
        pro.closeAttack = false;
        yield break;
    }

    IEnumerator Chop(float time) {
        float dur = 0;
        // The lerp factor dur/time grows each fixed step. On the step where dur reaches time the
        // factor is at least 1, which Quaternion.Lerp clamps, so the rotation lands on the target.
        // With a 0.02 fixed step a 0.2 second chop takes about ten steps.
        while (dur <= time) {
            dur += Time.fixedDeltaTime;
            transform.localRotation = Quaternion.Lerp(transform.localRotation, targetQua, dur / time);
            Debug.Log("Chop");
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator Recover(float time) {
        float dur = 0;
        while (dur <= time) {
            dur += Time.fixedDeltaTime;
            transform.localRotation = Quaternion.Lerp(transform.localRotation, startQua, dur / time);
            Debug.Log("Recover");
            yield return new WaitForFixedUpdate();
        }
    }
}
