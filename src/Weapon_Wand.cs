/*
 * A wand whose attack is run by flags in Update. CDFire snaps it to attackQua and sets isAttack.
 * Fight then turns it toward -170° by up to 30° a frame while spawning bullets. Once it arrives,
 * RecoverWeapon turns it back to 0° by up to 100° a frame. The crit value passed to CDFire is not
 * used.
 */
using UnityEngine;

public class Weapon_Wand : WeaponBase {
    private Quaternion targetQua;
    private Quaternion startQua;
    private Quaternion attackQua;
    private bool isAttack;
    private bool isRecover;

    // Use this for initialization
    private void Start() {
        targetQua = Quaternion.Euler(0, 0, -170);
        startQua = Quaternion.Euler(0, 0, 0);
        attackQua = Quaternion.Euler(0, 0, 0);
        point = transform.GetChild(0);
    }

    // Update is called once per frame
    private void Update() {
        if (isAttack) {
            Fight();
        }

        if (isRecover) {
            RecoverWeapon();
        }
    }

    private void Fight() {
        // Turning 170° at 30° per frame takes six frames. Bullets still spawn on the frame it
        // arrives, so one attack places 6 × 9 = 54 pooled bullets.
        transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetQua, 30);
        if (transform.localRotation == targetQua) {
            isAttack = false;
            isRecover = true;
        }

        for (int i = 0; i < 9; i++) {
            var bullet = ObjectPool.GetInstance().GetObj("bullet_fire_npc");
            // The bullets are moved to the wand's parent and placed at the firing point. No
            // velocity is set here.
            bullet.transform.SetParent(transform.parent);
            bullet.transform.position = point.position;
        }
    }

    public override void CDFire(float crit) {
        transform.localRotation = attackQua;
        isAttack = true;
    }

    private void RecoverWeapon() {
        transform.localRotation = Quaternion.RotateTowards(transform.localRotation, startQua, 100);
        if (transform.localRotation == startQua) {
            isRecover = false;
        }
    }
}
