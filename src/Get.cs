/*
 * Continues a saved game. The first click starts loadScene, which marks the game as continued and
 * starts loading the saved level scene in the background. While it loads, loadData rebuilds the
 * player and then the map index is set from the saved level. loadData reads the player, prop and
 * source records from GlobalControll and creates the role prefab named in the Excel role table. It
 * sets up the main and handle UI panels, restores the saved stats, recreates the spare weapon if
 * there is one, then recreates the current weapon, and hands each weapon to PickUpWeapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Get : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this field, so it holds whichever instance woke last.
    /// </summary>
    public static Get Instance;
    public bool isLoad = new bool();
    /// <summary>
    /// Guards onCLickLoad, so repeated taps start the load coroutine only once.
    /// </summary>
    private bool click = false;
    private Vector3 pos = new Vector3(0, 0, 0);


    void Awake()
    {
        Instance = this;
    }




    public void onCLickLoad() {
        if (!click) {
            StartCoroutine(loadScene());
            click = true;
        }
    }




    IEnumerator loadScene()
    {

        GlobalControll.saveData getMap = GlobalControll.Instance.getMapData();

        // Save.OnEnable reads flag value 1 to skip one save of the map it enters and then resets
        // the flag to 0.
        GlobalControll.Instance.setIsContinueGame(1);
        // The scene load starts at once; the player and weapons are built while it runs, before
        // async is awaited.
        AsyncOperation async = SceneManager.LoadSceneAsync(GlobalControll.Instance.level1);
        yield return StartCoroutine(loadData());
        // int.Parse throws FormatException on a non-numeric level string, which ends the coroutine
        // before it waits on the scene.
        GameManager.GetInstance().mapIndex = int.Parse(getMap.map_level);
        yield return async;
    }

    IEnumerator loadData()
    {
        GlobalControll.saveData getPlayer = GlobalControll.Instance.getPlayerData();
        GlobalControll.saveData getProp = GlobalControll.Instance.getPropData();
        GlobalControll.saveData getSource = GlobalControll.Instance.getSourceAndRoleData();

        // The saved role type selects a row of the role table; the prefab path is built from that
        // row's prefab name.
        RoleInfo objInfo = ExcelReader.getExcelReader().GetInfo(getPlayer.role_type);
        GameObject roleObj = Resources.Load<GameObject>("Prefab/" + objInfo.role_info_name_prefab);
        GameObject role = Instantiate(roleObj, pos, Quaternion.identity);
        PlayerBase pro = role.GetComponent<PlayerBase>();
        // The role gets a new id from GameManager, and the GameObject is named after that id.
        pro.Role_ID = GameManager.GetInstance().GetGuid();
        role.name = pro.Role_ID.ToString();
        pro.role_type = objInfo.role_info_type;
        // The weapon steps below reach PlayerControll through LocalPlayerTransform, so it must be
        // set before them.
        GameManager.LocalPlayerTransform = role.transform;

        //ui显示状态
        UIMainPanel ui = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIMainPanel>();
        ui.Init(null);
        ui.Appear();
        ui.HPPanelShow();
        // The panel is shown and bound here, and hidden again once the stats have been copied.
        ui.Binding();
        UIHandlePanel ui_handle = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIHandlePanel>();
        ui_handle.Init(null);

        //属性初始化
        pro.Role_HPMax = getPlayer.role_hpMax;
        pro.Role_ShieldMax = getPlayer.role_shieldMax;
        pro.Role_EnegyMax = getPlayer.role_enegyMax;
        pro.HP = getPlayer.role_hp;
        pro.Role_Shield = getPlayer.role_shield;
        pro.Role_Enegy = getPlayer.role_enegy;
        pro.Role_Attack = objInfo.role_info_attack;
        pro.Role_Speed = objInfo.role_info_speed;
        pro.Role_CD = objInfo.role_info_skillCD;
        pro.Role_Sources = getSource.role_sources;
        pro.Role_Coins = getProp.role_coins;

        ui.DisAppear();

        // A saved spare weapon id of 0 means no spare. Save.reSaveData writes 0 when the player
        // has no unequiped weapon.
        if (getProp.role_unequiped_weapon != 0) {
            WeaponInfo weapon_unEquiped = ExcelReader.getExcelReader().GetWeaponInfo(getProp.role_unequiped_weapon);
            Debug.Log(weapon_unEquiped.weapon_info_name_prefab);
            GameObject unequipedWeaponLoad = Instantiate(Resources.Load<GameObject>("Prefabs/" + weapon_unEquiped.weapon_info_name_prefab));
            WeaponBase weaponPro = unequipedWeaponLoad.GetComponent<WeaponBase>();
            weaponPro.Weapon_ID = GameManager.GetInstance().GetGuid();
            weaponPro.Weapon_TypeID = getProp.role_unequiped_weapon;
            unequipedWeaponLoad.name = weaponPro.Weapon_ID.ToString();
            weaponPro.Weapon_Style = weapon_unEquiped.weapon_info_style;
            weaponPro.Weapon_FireRate = weapon_unEquiped.weapon_info_cd;
            weaponPro.Weapon_EnegyCon = weapon_unEquiped.weapon_info_consume;
            weaponPro.Weapon_Damage = weapon_unEquiped.weapon_info_attack;
            // The spare weapon is handed to PickUpWeapon before the current weapon, so the current
            // weapon is picked up last.
            GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PickUpWeapon(weaponPro);
        }
         
            Debug.Log(getProp.role_current_weapon);
            WeaponInfo weapon = ExcelReader.getExcelReader().GetWeaponInfo(getProp.role_current_weapon);
            Debug.Log(weapon.weapon_info_name_prefab);
            GameObject weaponLoad = Instantiate(Resources.Load<GameObject>("Prefabs/" + weapon.weapon_info_name_prefab));
            // Only the current weapon is halved in scale; the spare keeps its prefab scale.
            weaponLoad.transform.localScale *= 0.5f;
            WeaponBase weaPro = weaponLoad.GetComponent<WeaponBase>();
            weaPro.Weapon_ID = GameManager.GetInstance().GetGuid();
            weaPro.Weapon_TypeID = getProp.role_current_weapon;
            weaponLoad.name = weaPro.Weapon_ID.ToString();
            weaPro.Weapon_Style = weapon.weapon_info_style;
            weaPro.Weapon_FireRate = weapon.weapon_info_cd;
            weaPro.Weapon_EnegyCon = weapon.weapon_info_consume;
            weaPro.Weapon_Damage = weapon.weapon_info_attack;
            Debug.Log(weaponLoad.transform.localScale);
            GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PickUpWeapon(weaPro);
            // Yielding null makes loadData last one frame; loadScene waits for it before setting
            // mapIndex.
            yield return null;
    }
}
