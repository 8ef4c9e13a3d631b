/*
 * Runs character selection in the hall, whose first four children are the selectable role figures.
 * While check is on, a left click raycasts from the main camera into 3D physics and records the
 * hit figure's role type, position and object. It then plays a select sound and opens the role
 * message UI. LoadRole later replaces the chosen figure with a player built from the role table,
 * fits a starting weapon from a fixed weapon id and shows the main and handle panels. It also
 * switches the other figures to 2D capsule colliders. openCheck toggles click handling, and
 * LoadRole turns it off again.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using X.Tools;
using X.UI;

public class MainHallManager : MonoBehaviour
{

    GameObject Soldier;
    GameObject Loli;
    GameObject Idiot;
    GameObject Rabbit;
    int typeID;
    GameObject choObj;
    private List<GameObject> all_player = new List<GameObject>();
    /// <summary>
    /// Assigned in Start, so it is null before then and holds the last started instance.
    /// </summary>
    public static MainHallManager Instance;



    private void Start()
    {
        Instance = this;
        // Children 0 to 3 are taken as the four figures; a hierarchy with fewer children throws
        // here.
        Soldier = transform.GetChild(0).gameObject;
        Loli = transform.GetChild(1).gameObject;
        Idiot = transform.GetChild(2).gameObject;
        Rabbit = transform.GetChild(3).gameObject;

        all_player.Add(Soldier);
        all_player.Add(Loli);
        all_player.Add(Idiot);
        all_player.Add(Rabbit);
    }

    RaycastHit hit;
    Ray ray;
    Vector3 hitPos;
    GameObject hitObj;
    string hitName;
    public bool check = false;

    public void openCheck(bool Check)
    {
        check = Check;
    }

    private void Update()
    {
        if (check)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
 
                // This is a 3D raycast, so the figures must have 3D colliders until LoadRole swaps
                // them.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == "soldier")
                    {
                        typeID = Role_type.NormalSoldier;
                        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.select_role, true);
                    }
                    else if (hit.transform.name == "loli")
                    {
                        typeID = Role_type.CloseLoli;
                        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.select_role, true);
                    }
                    else if (hit.transform.name == "idiot")
                    {
                        typeID = Role_type.Idiot;
                        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.select_role, true);
                    }
                    else if (hit.transform.name == "rabbit")
                    {
                        typeID = Role_type.Rabbit;
                        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.select_role, true);
                    }

                    // These are stored for any hit object, even one whose name matches no role;
                    // typeID then keeps its previous value, 0 at first.
                    hitPos = hit.transform.position;
                    hitObj = hit.transform.gameObject;
                    hitName = hit.transform.name;
                    choObj = hit.transform.gameObject;

                    showRoleMessage();
                }
            }
        }
    }

    public void LoadRole()
    {
        // choObj and hitObj are the same object; removing it from the list first keeps the loop
        // below from touching it after DestroyImmediate.
        all_player.Remove(choObj);
        // hitPos converts to Vector2 here, so the player spawns at the figure's x and y and z is
        // dropped.
        LoadRole(hitPos);
        DestroyImmediate(hitObj);
        for (int i = 0; i < all_player.Count; i++)
        {
            // Each remaining figure trades its BoxCollider for a 2D capsule of 0.15 by 0.16 with
            // zero offset, so 2D physics sees it once play begins.
            DestroyImmediate(all_player[i].GetComponent<BoxCollider>());
            all_player[i].AddComponent<CapsuleCollider2D>().size = new Vector2(0.15f, 0.16f);
            all_player[i].GetComponent<CapsuleCollider2D>().offset = Vector2.zero;
        }

    }

    void showRoleMessage()
    {

        UIRoleMessage ui = XSingleton<XUIManager>.Instance.GetUI<UIRoleMessage>();
        ui.Init(new object[] { hitName });
        ui.Appear();
    }

    void LoadRole(Vector2 pos)
    {
        UIMainPanel ui = XSingleton<XUIManager>.Instance.GetUI<UIMainPanel>();
        ui.Appear();
        ui.HPPanelShow();
        // typeID selects the role row, whose prefab name is loaded from Resources under Prefab.
        RoleInfo info = ExcelReader.getExcelReader().GetInfo(typeID);
        GameObject role = Resources.Load<GameObject>("Prefab/" + info.role_info_name_prefab);
        GameObject player;

        player = Instantiate(role, pos, Quaternion.identity);

        PlayerBase playerBase = player.GetComponent<PlayerBase>();

        // One new GUID serves as both Role_ID and the player object's name.
        playerBase.Role_ID = GameManager.GetInstance().GetGuid();
        player.name = playerBase.Role_ID.ToString();
        playerBase.role_type = info.role_info_type;

        GameManager.LocalPlayerTransform = player.transform;

        ui.Binding();

        // Max and current HP, shield and energy take the same table values, so the player starts
        // full.
        playerBase.Role_HPMax = info.role_info_hp;
        playerBase.Role_ShieldMax = info.role_info_shield;
        playerBase.Role_EnegyMax = info.role_info_enegy;
        playerBase.HP = info.role_info_hp;
        playerBase.Role_Shield = info.role_info_shield;
        playerBase.Role_Enegy = info.role_info_enegy;
        playerBase.Role_Attack = info.role_info_attack;
        playerBase.Role_Speed = info.role_info_speed;
        playerBase.Role_CD = info.role_info_skillCD;
        playerBase.Role_Sources = GlobalControll.Instance.getSource();
        // The weapon stats come from one fixed weapon id whatever role was picked, and are written
        // to the WeaponBase on the player's first child.
        WeaponInfo  infos = ExcelReader.getExcelReader().GetWeaponInfo(67108882);
        GameObject weapon = player.transform.GetChild(0).gameObject;
        WeaponBase weaponBase = weapon.GetComponent<WeaponBase>();

        weaponBase.Weapon_Style = infos.weapon_info_style;
        weaponBase.Weapon_ID = GameManager.GetInstance().GetGuid();
        weaponBase.Weapon_Damage = infos.weapon_info_attack;
        weaponBase.Weapon_TypeID = infos.weapon_info_type;
        weaponBase.Weapon_EnegyCon = infos.weapon_info_consume;
        weaponBase.Weapon_FireRate = infos.weapon_info_excursion;

        UIHandlePanel uihandlePanel = XSingleton<XUIManager>.Instance.GetUI<UIHandlePanel>();
        uihandlePanel.Init(null);
        
        uihandlePanel.Appear();
        // Clearing check stops further clicks from reselecting once the player exists.
        check = false;
    }
}
