/*
 * A revolver lying in the world that the local player can pick up. Entering its trigger rebinds
 * the joystick button to PickUpWeapon, and leaving the trigger restores the normal binding.
 * PickUpWeapon places it in the player's two-slot role_weapon array. CDFire fires a pooled bullet
 * of the type set in Start, parented to the revolver, at speed 6.
 */
using UnityEngine;
using UnityEngine.Events;

public class Weapon_Revolver : WeaponBase {
    private PlayerBase demoPro;
    private JoyStick joy;


    // Use this for initialization
    private void Start() {
        joy = JoyStick.GetInstance();
        point = transform.GetChild(0);
        effect = transform.GetChild(2).gameObject;
        weapon_ownBul = "bullet_player_fire";
    }

    public override void CDFire(float crit) {
        var bullet =
            ObjectPool.GetInstance()
                .GetObj(weapon_ownBul);

        bullet.GetComponent<PlayerBulletBase>().CritRate = crit;
        bullet.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        bullet.transform.SetParent(transform, false);
        bullet.transform.position = point.position;
        bullet.GetComponent<Rigidbody2D>().velocity = point.right * 6;
    }

    private void OnTriggerEnter2D(Collider2D c) {
        if (c.transform == GameManager.LocalPlayerTransform) {
            // PickUpWeapon reads demoPro, so it only works after the local player has entered this
            // trigger.
            demoPro = c.GetComponent<PlayerBase>();

            joy.RemoveBinding();
            Debug.Log("Remove");
            JoyStick.GetInstance().easyButton.onDown.AddListener(PickUpWeapon);
        }
    }

    private void OnTriggerExit2D(Collider2D c) {
        if (c.transform == GameManager.LocalPlayerTransform) {
            joy.easyButton.onDown.RemoveAllListeners();
            joy.Binding();
            Debug.Log("Leave");
        }
    }

    public override void PickUpWeapon() {
        var selected_weapon = this;
        // With a free slot the revolver goes into it (slot 1 first) and the other slot is
        // remembered as unequipped.
        if (demoPro.role_weapon[1] == null || demoPro.role_weapon[0] == null) {
            // If slot 1 is empty the revolver takes slot 1 and role_weapon[0] is recorded as
            // unequipped. If only slot 0 is empty it takes slot 0 and role_weapon[1] is recorded.
            int slot = demoPro.role_weapon[1] == null ? 1 : 0;
            demoPro.role_unequiped_weapon = demoPro.role_weapon[1 - slot];
            demoPro.role_weapon[slot] = selected_weapon;
            selected_weapon.transform.position = demoPro.current_weapon_position.position;
            selected_weapon.transform.SetParent(GameManager.LocalPlayerTransform);
            // Makes the revolver the player's first child. The next line then sets the sorting
            // order of whichever child now sits at index 1.
            transform.SetSiblingIndex(0);
            GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().Gun();
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 1;
            Destroy(selected_weapon.GetComponent<BoxCollider2D>());
            demoPro.role_current_weapon = selected_weapon;
            Debug.Log(demoPro.role_weapon[0]);
            Debug.Log(demoPro.role_weapon[1]);
        }
        else {
            Debug.Log("222");
            // When both slots are full, the current weapon is unparented, dropped at the
            // revolver's position with a new trigger collider so it can be picked up again, and
            // its slot is cleared. The method then calls itself, and this time the empty slot
            // sends it into the first branch.
            var weapon_gameobj =
                demoPro.role_weapon[System.Array.IndexOf(demoPro.role_weapon, demoPro.role_current_weapon)]
                    .gameObject;
            weapon_gameobj.transform.parent = null;
            weapon_gameobj.transform.position = transform.position;
            weapon_gameobj.transform.rotation = Quaternion.identity;
            weapon_gameobj.AddComponent<BoxCollider2D>().isTrigger = true;
            demoPro.role_weapon[System.Array.IndexOf(demoPro.role_weapon, demoPro.role_current_weapon)] = null;
            Debug.Log("递归");
            PickUpWeapon();
        }
    }
}
