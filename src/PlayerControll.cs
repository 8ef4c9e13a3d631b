/*
 * Drives the local player, which persists across scenes. PlayerMove sets velocity and facing from
 * input, FixedUpdate aims the gun at the nearest NPC in line of sight, and Fire picks between a
 * shot gated by energy and a melee swing at close range. A state machine built in Start gets state
 * 0 when still, 1 when moving and 2 after 10 s without a change. Dead turns off collisions and the
 * script, and Resurgence undoes that at the death spot. Weapon pickup and swapping keep
 * role_weapon slot 0 as the held weapon and as child 0, which Gun caches as the aiming pivot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using X.UI;
using System.Collections.Generic;
using X.Tools;
using System;
using UnityEngine.SceneManagement;

public class PlayerControll : MonoBehaviour
{
    /// <summary>
    /// Scratch array for the OverlapCircleAll result in FindTarget; each call overwrites it.
    /// </summary>
    private Collider2D[] enemys;
    private FSMManagaer playerManager;
    private Rigidbody2D rig;
    private Transform point;
    private Transform gun;
    private Quaternion target;
    private RaycastHit2D hit;
    /// <summary>
    /// Result of FindTarget, refreshed every FixedUpdate; while it is set, movement no longer turns
    /// the gun and Fire can choose a melee swing.
    /// </summary>
    private Transform findedTarget;
    private Vector2 towards;

    private List<Transform> targetEnemy = new List<Transform>();
    /// <summary>
    /// Mask for the line-of-sight raycast in CanAttack; serLayer filters the 10 unit search in
    /// FindTarget.
    /// </summary>
    public LayerMask layer;
    public LayerMask serLayer;
    public Vector3 offset;
    private PlayerBase demoPro;
    private Animator ani;
    private SpriteRenderer render;
    private GameObject left;
    private GameObject right;
    public int curRoom = -1;

    /// <summary>
    /// Shared clock: Dead stores the death time here, and CloseAttack stores the last swing time
    /// for its 0.4 s cooldown.
    /// </summary>
    private float timer;
    /// <summary>
    /// Time of the last state change or shot; FixedUpdate plays state 2 once the player has stayed
    /// in state 0 for over 10 s.
    /// </summary>
    private float ani_timer;
    /// <summary>
    /// Position recorded by Dead; ReBirth moves the player back to it.
    /// </summary>
    private Vector2 pos_dead;
    /// <summary>
    /// When true, Fire does nothing.
    /// </summary>
    public bool isClose = false;
    /// <summary>
    /// Unsigned angle, 0 to 180 degrees, between the last aim direction and transform.right.
    /// </summary>
    private float angle;
    /// <summary>
    /// When true, neither PlayerMove nor FixedUpdate turns the gun.
    /// </summary>
    public bool closeAttack = false;
    private string energytext = "能量不足";
    private List<Transform> skillList = new List<Transform>();
    /// <summary>
    /// When false, PlayerMove ignores input and leaves the velocity as it was.
    /// </summary>
    public bool canMove = true;

    private void Awake()
    {
        // The player survives scene loads, which is why PlayerMove and PickUpWeapon check the
        // active scene name.
        DontDestroyOnLoad(this.gameObject);
        this.demoPro = this.gameObject.GetComponent<PlayerBase>();
        rig = this.gameObject.GetComponent<Rigidbody2D>();
        render = this.gameObject.GetComponent<SpriteRenderer>();
        left = transform.Find("left").gameObject;
        right = transform.Find("right").gameObject;
        // point is the Transform at child index 1 when Awake runs; later sibling reordering by the
        // weapon methods does not change which Transform stays cached.
        point = transform.GetChild(1);

    }
    //角色死亡
    public void Dead()
    {
        // Hides both side children, records the death place and time, untags the player and puts
        // it on layer 0, the values ReBirth reverses. It uses ani, which Start assigns, so it must
        // not run before Start.
        if (left.activeSelf)
            left.SetActive(false);
        if (right.activeSelf)
            right.SetActive(false);
        pos_dead = this.transform.position;
        timer = Time.time;
        ani_timer = Time.time;
        ani.SetBool("isAlive", false);

        this.gameObject.tag = "Untagged";
        this.gameObject.layer = 0;
        //角色死亡后关闭碰撞
        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;

        // Without this the body would keep sliding, since the disabled script no longer sets
        // velocity.
        this.rig.velocity = Vector2.zero;

        //角色死亡后停止脚本
        this.enabled = false;
    }

    /// <summary>
    /// Runs only while IS_Rebirth is false, so further calls are ignored until the flag is reset
    /// elsewhere; isCostSource charges 500 from Role_Sources. The coroutine runs up to its first
    /// wait before the flag is set, so the stats are already restored by then.
    /// </summary>
    public void Resurgence(bool isCostSource)
    {
        if (demoPro.IS_Rebirth) return;
        StartCoroutine(ReBirth());
        demoPro.IS_Rebirth = true;
        if (isCostSource)
            demoPro.Role_Sources -= 500;
    }

    private IEnumerator ReBirth()
    {
        transform.position = pos_dead;
        ObjectPool.GetInstance().GetObj("effect_rebirth").transform.position = transform.position;
        // Every NPC-tagged collider with a Rigidbody2D within 5 units is pushed straight away from
        // the revive point with a force of 100000.
        Collider2D[] npcs = Physics2D.OverlapCircleAll(transform.position, 5f);
        for (int i = 0; i < npcs.Length; i++)
        {
            if (npcs[i].CompareTag("NPC") && npcs[i].gameObject.GetComponent<Rigidbody2D>())
            {
                npcs[i].gameObject.GetComponent<Rigidbody2D>().AddForce((npcs[i].transform.position - transform.position).normalized * 100000);
                Debug.Log("Force");
            }
        }
        // Reverses each step of Dead: tag Player, layer 8, collider on and script enabled, with
        // HP, energy and shield refilled to their maximums.
        ani.SetBool("isAlive", true);
        gameObject.tag = "Player";
        gameObject.layer = 8;
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        demoPro.HP = demoPro.Role_HPMax;
        demoPro.Role_Enegy = demoPro.Role_EnegyMax;
        demoPro.Role_Shield = demoPro.Role_ShieldMax;
        // Skill stays true for the first 2 s after revival and is then cleared.
        demoPro.Skill = true;
        enabled = true;
        yield return new WaitForSeconds(2f);
        demoPro.Skill = false;
    }

    /// <summary>
    /// Puts the player at rest at the origin in state 0 and activates it; playerManager must
    /// already have been built by Start.
    /// </summary>
    public void PlayBornAni()
    {
        rig.velocity = Vector2.zero;
        transform.position = Vector3.zero;
        ChangeState(0);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.born, true);
        gameObject.SetActive(true);
    }

    void Start()
    {
        // Slot 0 and the held weapon start as the WeaponBase on child 0, which Gun also uses as
        // the aiming pivot.
        demoPro.role_weapon[0] = transform.GetChild(0).GetComponent<WeaponBase>();
        demoPro.role_current_weapon = demoPro.role_weapon[0];
        // States are added in the order Idle, Run, Ani, Death; this class calls ChangeState with 0
        // when still, 1 when moving and 2 after a long idle.
        this.playerManager = new FSMManagaer(4);

        this.ani = this.gameObject.GetComponent<Animator>();

        Player_Idle pIdle = new Player_Idle(ani);
        this.playerManager.AddState(pIdle);

        Player_Run pRun = new Player_Run(ani);
        this.playerManager.AddState(pRun);

        Player_Ani pAni = new Player_Ani(ani, transform);
        this.playerManager.AddState(pAni);

        Player_Death pDeath = new Player_Death(ani);
        this.playerManager.AddState(pDeath);

        Gun();
        ChangeState(0);
    }

    /// <summary>
    /// Caches child 0 as the gun; the weapon methods move the held weapon to sibling index 0 and
    /// call this again, so aiming follows the new weapon.
    /// </summary>
    public void Gun()
    {
        gun = transform.GetChild(0);
    }
    /// <summary>
    /// Shows the energy panel with the given text; Fire passes energytext.
    /// </summary>
    private void showEnergyLack(string s)
    {
        UIEnergyLackPanel ui = XSingleton<XUIManager>.Instance.GetUI<UIEnergyLackPanel>();
        ui.setText(s);
        ui.Appear();
    }
    /// <summary>
    /// Returns at once when isClose is set or the script is disabled, as after Dead. Energy weapons
    /// fire only when Role_Enegy covers Weapon_EnegyCon. Other weapons swing in melee when the
    /// found target is within 1.5 units, with no energy check, and otherwise fire under the same
    /// energy rule. For example, a target 1.2 units away gets CloseAttack, and one 3 units away
    /// gets a shot.
    /// </summary>
    public void Fire(float x, float y)//开火
    {
        if (isClose) {  return; }
        if (!this.enabled) return;
        if (demoPro.role_current_weapon.Weapon_Style == Weapon_Type.EnergyWeapon)
        {
            if (demoPro.Role_Enegy >= demoPro.role_current_weapon.Weapon_EnegyCon)
            {
                // For energy weapons ani_timer is reset only when a shot goes out; in the other
                // branch every call resets it.
                ani_timer = Time.time;
                //角色发射子弹
                demoPro.role_current_weapon.Fire();
            }
            else
            {
                showEnergyLack(energytext);
            }
        }
        else
        {
            ani_timer = Time.time;
            //角色开火有瞄准
            if (findedTarget != null)
            {
                if (Vector3.Distance(findedTarget.transform.position, this.transform.position) <= 1.5f)
                {
                    CloseAttack();
                }
                else
                {
                    if (demoPro.Role_Enegy >= demoPro.role_current_weapon.Weapon_EnegyCon)
                    {
                        demoPro.role_current_weapon.Fire();
                    }
                    else
                    {
                        showEnergyLack(energytext);
                    }
                }
            }
            //角色开火无瞄准
            else
            {
                if (demoPro.Role_Enegy >= demoPro.role_current_weapon.Weapon_EnegyCon)
                {
                    demoPro.role_current_weapon.Fire();
                }
                else
                {
                    showEnergyLack(energytext);
                }
            }
        }
    }

    private void CloseAttack()
    {
        // Allows at most one swing every 0.4 s; for example, calls at 1.0 s and 1.3 s give one
        // swing, and the next is allowed from 1.4 s. The pooled hit object is parented to the
        // player so it moves with it, carries Role_Attack as damage and takes the gun's local
        // rotation as its facing.
        if (Time.time - timer >= 0.4f)
        {
            GameObject bullet = ObjectPool.GetInstance().GetObj("CloseAttack");
            bullet.transform.SetParent(transform);
            bullet.GetComponent<BulletBase>().Damage = demoPro.Role_Attack;
            bullet.transform.position = transform.position;
            bullet.transform.localRotation = gun.localRotation;
            timer = Time.time;
        }
    }

    public void SoldierSkillAction()
    {
        // Loads a fresh projectile rather than a pooled one, with fixed damage 10, placed at the
        // player and moving 10 units per second along the gun's right axis.
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.skill_soldier, true);

        GameObject skill = LoadTool.GetInstance().LoadGameObj("SoliderSkill");
        skill.GetComponent<PlayerBulletBase>().Damage = 10;
        skill.transform.position = transform.position;
        skill.transform.rotation = gun.rotation;
        skill.GetComponent<Rigidbody2D>().velocity = gun.right * 10;
        // angle is the last value set by ChangeGunRotation, unsigned from the right; the sprite is
        // flipped when it is over 90, aiming left.
        if (angle <= 90)
            skill.GetComponent<SpriteRenderer>().flipY = false;
        else
            skill.GetComponent<SpriteRenderer>().flipY = true;
    }

    private IEnumerator CloseLoliSkill()
    {
        // The effect follows the player for 5 s; then its Animator gets trigger "1", and the Skill
        // flag is cleared on the PlayerBase found through GameManager, not through demoPro.
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.skill_loli,true);
        GameObject skill = LoadTool.GetInstance().LoadGameObj("effect_skill_loli");
        skill.transform.position = transform.position;
        skill.transform.SetParent(transform);
        yield return new WaitForSeconds(5);
        skill.GetComponent<Animator>().SetTrigger("1");
        GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Skill = false;
    }

    private IEnumerator RabbitSkillAction()
    {
        // After a 0.2 s delay, one pooled skill_star is sent toward each object in the current
        // room's fightDic; three entries give three stars, and no room or an empty collection
        // gives none.
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.skill_rabbit, true);
        GameObject skill = ObjectPool.GetInstance().GetObj("effect_skill_rabbit");
        skill.transform.position = transform.position;
        yield return new WaitForSeconds(0.2f);
        if (GameManager.current_room != null && GameManager.current_room.fightDic.Count > 0)
        {
            foreach (var enemy in GameManager.current_room.fightDic)
            {
                GameObject bullet = ObjectPool.GetInstance().GetObj("skill_star");
                bullet.GetComponent<RabbitSkill>().Target = enemy.transform;
                bullet.transform.position = transform.position;
            }
        }
    }

    /// <summary>
    /// Chooses the skill by role_type: NormalSoldier only sets the Animator's Skill trigger, the
    /// other three listed roles start their coroutines, and any other role does nothing.
    /// </summary>
    public void Skill()
    {
        switch (demoPro.role_type)
        {
            case (Role_type.NormalSoldier):
                ani.SetTrigger("Skill");
                break;
            case (Role_type.Rabbit):
                StartCoroutine(RabbitSkillAction());
                break;
            case Role_type.Idiot:
                StartCoroutine(IdiotSkilllAction());
                break;
            case Role_type.CloseLoli:
                StartCoroutine(CloseLoliSkill());
                break;
            default:
                break;
        }
    }

    public IEnumerator IdiotSkilllAction()
    {
        // The whole action takes 1 s: the effect appears at the player, a box appears at the
        // target after 0.5 s, and one of three results follows after another 0.5 s.
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Player.skill_idiot, true);

        ObjectPool.GetInstance().GetObj("Idiot_Skill_Effect").transform.position = transform.position;
        yield return new WaitForSeconds(0.5f);
        // The target is checked again after the 0.5 second wait because it may have died or
        // changed.
        if (findedTarget != null && GameManager.current_room != null && GameManager.current_room.fightDic.Contains(findedTarget.gameObject))
        {
            GameObject box = ObjectPool.GetInstance().GetObj("Idiot_skill_box");
            box.transform.position = findedTarget.transform.position;
            yield return new WaitForSeconds(0.5f);
            // Range with int bounds excludes 3, so 0, 1 and 2 are equally likely; the robot is
            // loaded fresh, while poison and bomb come from the pool.
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    LoadTool.GetInstance().LoadGameObj("Idiot_skill_robot").transform.position = box.transform.position;
                    break;
                case 1:
                    ObjectPool.GetInstance().GetObj("Idiot_skill_poison").transform.position = box.transform.position;
                    break;
                case 2:
                    ObjectPool.GetInstance().GetObj("Idiot_skill_bomb").transform.position = box.transform.position;
                    break;
            }
        }
    }

    /// <summary>
    /// Does nothing unless both slots are filled. Both role_current_weapon and
    /// role_unequiped_weapon must be entries of role_weapon, or IndexOf returns -1 and the indexer
    /// throws.
    /// </summary>
    public void ExchangeWeapon()
    {
        if (demoPro.role_weapon[0] != null && demoPro.role_weapon[1] != null)
        {
            // The current weapon is saved first so that slot 0 can take the unequipped one; the
            // saved weapon then goes to slot 1.
            WeaponBase weapon_Temp = demoPro.role_weapon[System.Array.IndexOf(demoPro.role_weapon, demoPro.role_current_weapon)];
            demoPro.role_weapon[0] = demoPro.role_weapon[System.Array.IndexOf(demoPro.role_weapon, demoPro.role_unequiped_weapon)];
            demoPro.role_weapon[1] = weapon_Temp;
            demoPro.role_current_weapon = demoPro.role_weapon[0];
            demoPro.role_unequiped_weapon = demoPro.role_weapon[1];
            // Sibling index 0 makes the new current weapon child 0, which Gun caches. Sorting
            // order 5 over 1 draws it in front of the stowed weapon, which is tilted 30 degrees.
            demoPro.role_current_weapon.transform.SetSiblingIndex(0);
            demoPro.role_current_weapon.GetComponent<SpriteRenderer>().sortingOrder = 5;
            demoPro.role_unequiped_weapon.GetComponent<SpriteRenderer>().sortingOrder = 1;
            demoPro.role_unequiped_weapon.transform.localRotation = Quaternion.Euler(0, 0, 30);
            Gun();
            //角色换枪音效
            AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.cut, true, 1);
            UIManager.instance.setHandleControlGunPic(demoPro.role_current_weapon.gameObject.GetComponent<SpriteRenderer>().sprite);
        }
    }

    public void PickUpWeapon(WeaponBase weapon)
    {
        // The picked weapon is taken out of GameManager's world list before it is equipped.
        if (GameManager.GetInstance().weapon_list.Contains(weapon))
        {
            GameManager.GetInstance().weapon_list.Remove(weapon);
        }
        // With only one weapon held, the old one becomes the unequipped slot 1 and the new one
        // takes slot 0. Sibling index 0 for the new weapon shifts the old one to child 1, which
        // gets sorting order 1 to draw behind. The new weapon's collider is turned off so it
        // cannot be picked up again.
        if (demoPro.role_weapon[1] == null)
        {
            demoPro.role_weapon[1] = demoPro.role_weapon[0];
            demoPro.role_unequiped_weapon = demoPro.role_weapon[1];
            demoPro.role_weapon[0] = weapon;
            weapon.timer = Time.time;
            weapon.transform.position = point.position;
            weapon.transform.SetParent(transform);
            weapon.transform.SetSiblingIndex(0);
            Gun();
            transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 1;
            weapon.GetComponent<BoxCollider2D>().enabled = false;
            demoPro.role_current_weapon = weapon;
        }
        else
        {
            // With both slots full, the held weapon is dropped in the new weapon's place. It is
            // unparented, its rotation and flips are reset, its collider is turned on, it is
            // scaled to 5, it gets the new weapon's Subroon_ID and it is added to the world list.
            // Slot 1 stays as it was.
            GameObject weapon_temp = demoPro.role_current_weapon.gameObject;
            weapon_temp.transform.SetParent(null);
            weapon_temp.transform.rotation = Quaternion.identity;
            weapon.timer = Time.time;
            weapon_temp.GetComponent<BoxCollider2D>().enabled = true;
            weapon_temp.GetComponent<WeaponBase>().Subroon_ID = weapon.Subroon_ID;
            weapon_temp.transform.rotation = Quaternion.identity;
            weapon_temp.transform.GetComponent<SpriteRenderer>().flipY = false;
            weapon_temp.transform.GetComponent<SpriteRenderer>().flipX = false;
            GameManager.GetInstance().weapon_list.Add(weapon_temp.GetComponent<WeaponBase>());
            weapon_temp.transform.localScale = 5f * Vector3.one;
            demoPro.role_weapon[0] = weapon;
            demoPro.role_current_weapon = weapon;
            weapon.transform.SetParent(transform);
            weapon.transform.SetSiblingIndex(0);
            weapon.transform.position = point.position;
            Gun();
            weapon.GetComponent<BoxCollider2D>().enabled = false;
        }
        // The gun picture is updated only in the level1 scene.
        if (SceneManager.GetActiveScene().name == GlobalControll.Instance.level1)
            UIManager.instance.setHandleControlGunPic(weapon.gameObject.GetComponent<SpriteRenderer>().sprite);
    }

    /// <summary>
    /// Ignored while the script is disabled or canMove is false; towards keeps the last input.
    /// </summary>
    public void PlayerMove(Vector2 data)
    {
        if (!this.enabled) return;
        if (!canMove) return;
        towards = data;
        // The speed multiplier is 1 in the main scene and 2.25 elsewhere; for example, Role_Speed
        // 4 and input (1, 0) give velocity (9, 0) outside it.
        if (SceneManager.GetActiveScene().name == GlobalControll.Instance.mainScene)
            rig.velocity = data * demoPro.Role_Speed * 1f;
        else
            rig.velocity = data * demoPro.Role_Speed * 2.25f;

        if (data != Vector2.zero)
        {
            // Movement turns the gun only when no target is found and closeAttack is off.
            if (!findedTarget && !closeAttack) ChangeGunRotation(data);
            ChangeState(1);
            // Moving left shows the right child and hides the left one; moving right, or straight
            // up or down, does the reverse.
            if (data.x < 0)
            {
                if (!right.activeSelf)
                    right.SetActive(true);
                if (left.activeSelf)
                    left.SetActive(false);
            }
            else
            {
                if (!left.activeSelf)
                    left.SetActive(true);
                if (right.activeSelf)
                    right.SetActive(false);
            }
        }
        else
        {
            // Zero input returns to state 0 and hides both side children.
            ChangeState(0);
            if (!render.flipX)
                render.flipX = false;
            if (left.activeSelf)
                left.SetActive(false);
            if (right.activeSelf)
                right.SetActive(false);
        }
    }


    /// <summary>
    /// Every state change restarts ani_timer, so the 10 s idle count in FixedUpdate starts over.
    /// </summary>
    public void ChangeState(int index)
    {
        ani_timer = Time.time;
        playerManager.ChangeState(index);
    }

    /// <summary>
    /// Vector2.Angle is unsigned, so the sign comes from y; for example, (-1, -1) gives 135
    /// degrees, and y below 0 makes z = -135. Negative x mirrors the gun with y scale -1 and flips
    /// the body sprite; x of exactly 0 keeps the previous mirroring.
    /// </summary>
    private void ChangeGunRotation(Vector2 moveTarget)
    {
        angle = Vector2.Angle(moveTarget, transform.right);
        if (moveTarget.y > 0)
        {
            target = Quaternion.Euler(0, 0, angle);
        }
        else if (moveTarget.y <= 0)
        {
            target = Quaternion.Euler(0, 0, -angle);
        }
        gun.rotation = target;
        if (moveTarget.x < 0)
        {
            gun.transform.localScale = new Vector3(1, -1, 1);
            render.flipX = true;
        }
        else if (moveTarget.x > 0)
        {
            gun.transform.localScale = Vector3.one;
            render.flipX = false;
        }
    }

    /// <summary>
    /// Collects NPC-tagged colliders on serLayer within 10 units, sorts them nearest first and
    /// returns the first for which CanAttack passes, or null if none passes.
    /// </summary>
    public Transform FindTarget()
    {
        if (targetEnemy.Count > 0)
        {
            targetEnemy.Clear();
        }
        enemys = Physics2D.OverlapCircleAll(transform.position, 10, serLayer);
        for (int i = 0; i < enemys.Length; i++)
        {
            if (enemys[i].CompareTag("NPC"))
            {
                targetEnemy.Add(enemys[i].transform);
            }
        }
        targetEnemy.Sort((x, y) =>
        {
            if (Vector2.Distance(transform.position, x.position) < Vector2.Distance(transform.position, y.position))
                return -1;
            else if (Vector2.Distance(transform.position, x.position) > Vector2.Distance(transform.position, y.position))
                return 1;
            else
                return 0;
        });

        for (int i = 0; i < targetEnemy.Count; i++)
        {
            if (CanAttack(targetEnemy[i].transform))
                return targetEnemy[i].transform;
        }

        return null;
    }

    /// <summary>
    /// Casts 10 units from point toward the target on layer; returns true when the first collider
    /// hit is tagged NPC, whichever NPC that is.
    /// </summary>
    public bool CanAttack(Transform findTarget)
    {
        hit = Physics2D.Raycast(point.position, findTarget.position - point.position, 10, layer);

        if (hit && hit.transform.CompareTag("NPC"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The search runs every physics step, so aiming tracks moving targets; while closeAttack is
    /// on, the gun keeps its rotation.
    /// </summary>
    void FixedUpdate()
    {
        findedTarget = FindTarget();
        if (!closeAttack && findedTarget != null) ChangeGunRotation(findedTarget.position - gun.position);
        // In state 0 with no change for over 10 s, state 2 plays; for example, stopping at 20 s
        // triggers it just after 30 s.
        if (playerManager.curState == 0)
        {
            if (Time.time - ani_timer > 10)
            {
                ChangeState(2);
                ani_timer = Time.time;
            }
        }
    }
    private void FixState()
    {
        ChangeState(0);
    }
}
