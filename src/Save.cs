/*
 * Saves progress each time the map object carrying this component is enabled, unless the game was
 * just continued. OnEnable records the map name, then either calls reSaveData or clears the
 * continue flag that Get set. On any map other than the first one, reSaveData stores the map level
 * minus one, adds up play time and kills, and stores the player's stats and weapon type ids. On
 * the first map it instead restarts the timer and kill count and clears the archive flag.
 */
using UnityEngine;

public class Save : MonoBehaviour {

    void OnEnable()
    {
        GlobalControll.Instance.nowMap = transform.GetComponent<MapLevel>().mapName + string.Empty;
        // A flag value of 1 means this enable came from loading a save; that one save is skipped
        // and the flag reset to 0, so the next map saves normally.
        if (GlobalControll.Instance.getIsContinueGame() != 1)
        {
            reSaveData();
        }
        else {
            GlobalControll.Instance.setIsContinueGame(0);
        }
    }


    float playTimer;



    public void reSaveData() {

        // The name includes "(Clone)", so it matches only an instantiated first map.
        if (transform.name != "map1-1(Clone)")
        {
            GlobalControll.Instance.setArchive(true);
            //保存地图
            GlobalControll.Instance.saveMapData((transform.GetComponent<MapLevel>().mapLevel - 1) + string.Empty);

            

      
            //保存角色本身和武器
            PlayerBase playerBase = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>();
            // A startTimer of 0.1 or less counts as not started: the timer starts now and the
            // totals come from the saved values.
            if (GlobalControll.Instance.startTimer <= 0.1f)
            {
                GlobalControll.Instance.startTimer = Time.time;
                GlobalControll.Instance.endTimer = GlobalControll.Instance.getPlayTime();
                GlobalControll.Instance.kill_num = GlobalControll.Instance.getRoleKill();
            }
            else
            {

                // Otherwise the time since startTimer is added to the saved play time. With 100 s
                // saved, startTimer 20 and Time.time 50, endTimer is 130 and startTimer becomes
                // 50.
                GlobalControll.Instance.endTimer = GlobalControll.Instance.getPlayTime() + Time.time - GlobalControll.Instance.startTimer;
                GlobalControll.Instance.startTimer = Time.time;
                GlobalControll.Instance.kill_num += GlobalControll.Instance.getRoleKill();
            }

       


            GlobalControll.Instance.savePlayerData(GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_type, playerBase.Role_ID, playerBase.HP
                , playerBase.Role_HPMax, playerBase.Role_Shield, playerBase.Role_ShieldMax , playerBase.Role_Enegy
                , playerBase.Role_EnegyMax, GlobalControll.Instance.endTimer, GlobalControll.Instance.kill_num );

            // A spare weapon id of 0 is written when there is none; Get.loadData checks for that
            // 0.
            if (playerBase.role_unequiped_weapon == null)
            {
                GlobalControll.Instance.savePropData(playerBase.Role_Coins, playerBase.role_current_weapon.Weapon_TypeID, 0);
            }
            else {
                GlobalControll.Instance.savePropData(playerBase.Role_Coins, playerBase.role_current_weapon.Weapon_TypeID, playerBase.role_unequiped_weapon.Weapon_TypeID);
                Debug.Log(playerBase.role_current_weapon.Weapon_TypeID + "    "+ playerBase.role_unequiped_weapon.Weapon_TypeID);
            }
            
            // kill_num is reset to 0 only after it has been written with the player data.
            init();
        }
        else {
            GlobalControll.Instance.startTimer = Time.time;
            GlobalControll.Instance.kill_num = 0;
            GlobalControll.Instance.setArchive(false);
        }

    }


    public void init() {
        GlobalControll.Instance.kill_num = 0;
    }



}
