/*
 * Acts as the persistent hub for saves and scene flow. A static constructor builds one undestroyed
 * "Global Control" object that carries this component and the other managers, and Awake fixes the
 * four JSON file names. Progress is kept as CryptoPrefs flags for archive and continue state, a
 * source-and-role file holding currency and an unlock bitmask, and separate player, prop and map
 * files. deleteDataAndSaveSource removes those last three files together. Unlock state flows from
 * getRoleNum through isUnlock into initHall, which toggles the lobby's lock displays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class GlobalControll : MonoBehaviour
{
    public static GlobalControll Instance;

    public string playerPath;
    public string propPath;
    public string mapPath;
    public string sourceAndRolePath;
    public double startTimer;
    public double endTimer;
    public int kill_num;
    public string nowMap;
    public int continueTime;

    public int role1 = 16888;
    public int role2 = 8888;
    public int role3 = 18888;

    public string mainScene = "MainScene";
    public string level1 = "Desert";
    public string level2 = "Cemetery";

    public string loading = "Loading";
    public int initSource=0;

    private int isContinueGame;
    private int roleID;
    private int roleCost;

    private GameObject hall;
    private AsyncOperation async;

    /// <summary>
    /// Runs once, before the type is first used. AddComponent&lt;GlobalControll&gt; triggers Awake
    /// immediately on the active object, so Instance already has its file names when this
    /// constructor finishes.
    /// </summary>
    static GlobalControll()
    {
        GameObject go = new GameObject("Global Control");
        DontDestroyOnLoad(go);
        Instance = go.AddComponent<GlobalControll>();
        go.AddComponent<CharaterManager>();
        go.AddComponent<NPCManager>();
        go.AddComponent<MessageCenter>();

        go.AddComponent<UIManager>();
        go.AddComponent<Global>();
        go.AddComponent<NetworkBehaviour>();
        go.AddComponent<GameManager>();
        go.AddComponent<GameQuit>();
        go.AddComponent<admobdemo>();
    }

    /// <summary>
    /// Every save, load and delete method below goes through these four names.
    /// </summary>
    void Awake()
    {
        playerPath = "playerData.json";
        propPath = "propData.json";
        mapPath = "mapData.json";
        sourceAndRolePath = "saveSourceAndRoleData.json";
    }


    /// <summary>
    /// Writes isTrue whether or not the key already exists.
    /// </summary>
    public void setIsContinueGame(int isTrue)
    {
        if (!CryptoPrefs.HasKey("isContinueGame"))
        {
            CryptoPrefs.SetInt("isContinueGame", isTrue);
        }
        else
        {
            CryptoPrefs.SetInt("isContinueGame", isTrue);
        }
    }

    /// <summary>
    /// Returns 0 when the key was never written.
    /// </summary>
    public int getIsContinueGame()
    {
        if (!CryptoPrefs.HasKey("isContinueGame"))
        {
            return 0;
        }
        else
        {
            return CryptoPrefs.GetInt("isContinueGame", 0);
        }
    }


    //保存同时添加获取角色数
    public void saveSourceAndRoleData(int source, int num)
    {
        // Overwrites the whole file. source replaces the stored currency, and num is added
        // arithmetically to role_num, which isUnlock reads as a bitmask; passing 0 keeps the
        // unlocks as they are. All other saveData fields are written at their defaults.
        saveData dataSave = new saveData();
        dataSave.role_sources = source;
        dataSave.role_num = getRoleNum() + num;
        IOHelper.SetData(sourceAndRolePath, dataSave);
    }

    //获取配置文件里的游戏币和角色数
    public saveData getSourceAndRoleData()
    {
        // Creates a zeroed file on first access so the read below has something to load. The
        // recursion through saveSourceAndRoleData ends because getRoleNum returns 0 without
        // reading while the file is missing.
        if (!IOHelper.IsFileExists(sourceAndRolePath))
        {
            saveSourceAndRoleData(0, 0);
        }

        return (saveData)IOHelper.GetData(sourceAndRolePath, typeof(saveData));
    }


    //获取角色ID
    public int getRoleID(string roleName)
    {
        // Besides returning the ID, this sets the roleCost field, which getRoleCost reads right
        // afterward. "soldier" and unknown names map to ID 0 and leave roleCost as it was (0 on a
        // fresh instance).
        switch (roleName)
        {
            case "soldier":
                roleID = 0;
                break;
            case "loli":
                roleID = 1;
                roleCost = GlobalControll.Instance.role1;
                break;
            case "idiot":
                roleID = 2;
                roleCost = GlobalControll.Instance.role2;
                break;
            case "rabbit":
                roleID = 3;
                roleCost = GlobalControll.Instance.role3;
                break;
            default:
                roleID = 0;
                break;
        }
        return roleID;
    }

    public int getRoleCost(string roleName)
    {
        // Called only for its side effect on roleCost.
        getRoleID(roleName);
        return roleCost;
    }


    public void saveSource(int source)
    {
        saveSourceAndRoleData(source, 0);
    }

    public bool isUnlock(int roleNum)
    {
        // Bit n-1 of role_num marks role n. For role_num 5 ("101"), role 1 reads s[2] = 1
        // (unlocked), role 2 reads s[1] = 0 (locked), role 3 reads s[0] = 1, and role 4 fails the
        // length check. Role 0 is always unlocked.
        string s = Convert.ToString(getRoleNum(), 2);
        if (roleNum == 0 || ((roleNum <= s.Length) && s[s.Length - roleNum].ToString() == "1"))
        {
            return true;
        }
        return false;
    }

    private string toBinary(int i)
    {
        return Convert.ToString(i, 2);
    }

    public void decode(int i)
    {
        string s = toBinary(i);
        for (int a = 0; a < s.Length; a++)
        {
            if (s[a].ToString() == "1")
            {

            }
        }
    }


    public int getRoleNum()
    {
        // Checked before getSourceAndRoleData so this call never creates the file, which lets
        // saveSourceAndRoleData call it while the file is missing.
        if (!IOHelper.IsFileExists(sourceAndRolePath))
        {
            return 0;
        }
        saveData dataSave = getSourceAndRoleData();
        return dataSave.role_num;
    }

    public void initHall()
    {
        // Expects the lobby instance named MainHall(Clone) with role entries as children 1 to 3.
        // Each child's name must match a case in getRoleID, otherwise it counts as role 0 and
        // shows as unlocked.
        hall = GameObject.Find("MainHall(Clone)");
        for (int i = 1; i < 4; i++)
        {
            if (isUnlock(getRoleID(hall.transform.GetChild(i).name)))
            {
                initHall(i, false);
            }
            else
            {
                initHall(i, true);
            }
        }
    }
    private void initHall(int num, bool isTrue)
    {
        // isTrue means locked; child 0 (the locked view) and child 1 (the unlocked view) are
        // always set opposite to each other.
        hall.transform.GetChild(num).GetChild(0).gameObject.SetActive(isTrue);
        hall.transform.GetChild(num).GetChild(1).gameObject.SetActive(!isTrue);
    }

    public int getSource()
    {
        // Creates a zeroed file first if none exists, so a new install reads 0.
        saveData dataSave = getSourceAndRoleData();
        return dataSave.role_sources;

    }


    public void setArchive(bool set)
    {
        // Passing false does more than clear the flag: it also deletes the run's player, prop and
        // map files.
        if (set)
        {
            CryptoPrefs.SetInt("archive", 1);
        }
        else
        {
            deleteDataAndSaveSource();
        }

    }

    public bool getArchive()
    {
        // A missing key, or any value other than 1, means no saved run.
        if (CryptoPrefs.HasKey("archive"))
        {
            if (CryptoPrefs.GetInt("archive", 0) == 1)
                return true;
            else return false;
        }
        else
        {
            return false;
        }
    }

    public void getSettleData()
    {
        // Saved kills and play time are added to this session's values, so a continued game
        // reports totals. For example, 100 s saved plus a session started at Time.time 40 and
        // settled at 70 gives endTimer 130. The sources shown are those earned this run:
        // Role_Sources minus the stored amount.
        kill_num += getRoleKill();
        endTimer = (Time.time - startTimer) + getPlayTime();
        UIFightSettlePanel ui = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIFightSettlePanel>();
        ui.Init(nowMap, endTimer, kill_num, GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Sources - getSource(), GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_Coins);
        ui.Appear();

        // The saved files are read above, before this coroutine deletes them 0.05 s later through
        // setArchive(false). The wait uses scaled time, so if gamePause is active the deletion
        // waits until time resumes.
        StartCoroutine(invokeSetArchive());
    }

    private IEnumerator invokeSetArchive()
    {
        yield return new WaitForSeconds(0.05f);
        setArchive(false);
    }

    public void savePlayerData(int type, int id, int hp, int hp_max, int shield, int shield_max, int enegy, int enegy_max, double playTime, int kill)
    {
        // Writes a fresh saveData, so the player file holds defaults for currency, unlocks,
        // weapons and map.
        saveData playerSave = new saveData();
        playerSave.role_type = type;
        playerSave.role_ID = id;
        playerSave.role_hp = hp;
        playerSave.role_hpMax = hp_max;
        playerSave.role_shield = shield;
        playerSave.role_shieldMax = shield_max;
        playerSave.role_enegy = enegy;
        playerSave.role_enegyMax = enegy_max;
        playerSave.role_time = playTime;
        playerSave.role_kill = kill;


        IOHelper.SetData(playerPath, playerSave);
    }

    public saveData getPlayerData()
    {
        // Any read failure quits the application and returns null, so callers must handle null.
        // Application.Quit does nothing in the editor, where null is returned and play continues.
        try
        {
            return (saveData)IOHelper.GetData(playerPath, typeof(saveData));
        }
        catch (Exception)
        {
            Application.Quit();
            return null;
        }
    }

    public double getPlayTime()
    {
        // Returns 0 when no run is saved, so a new game counts its time from zero.
        if (IOHelper.IsFileExists(playerPath))
        {
            saveData playerSave = (saveData)IOHelper.GetData(playerPath, typeof(saveData));
            return playerSave.role_time;
        }
        return 0;
    }

    public int getRoleKill()
    {
        // Same fallback as getPlayTime: no saved run means 0 prior kills.
        if (IOHelper.IsFileExists(playerPath))
        {
            saveData playerSave = (saveData)IOHelper.GetData(playerPath, typeof(saveData));
            return playerSave.role_kill;
        }
        return 0;
    }


    public void savePropData(int coin, int CurrentWeaponId, int UnEquipedWeaponId)
    {
        saveData propSave = new saveData();
        propSave.role_coins = coin;
        propSave.role_current_weapon = CurrentWeaponId;
        propSave.role_unequiped_weapon = UnEquipedWeaponId;
        IOHelper.SetData(propPath, propSave);
    }
    public saveData getPropData()
    {
        try
        {
            return (saveData)IOHelper.GetData(propPath, typeof(saveData));
        }
        catch (Exception)
        {
            Application.Quit();
            return null;
        }
    }

    public void saveMapData(string level)
    {
        saveData mapSave = new saveData();
        mapSave.map_level = level;
        IOHelper.SetData(mapPath, mapSave);
    }
    public saveData getMapData()
    {
        try
        {
            return (saveData)IOHelper.GetData(mapPath, typeof(saveData));
        }
        catch (Exception)
        {
            Application.Quit();
            return null;
        }
    }

    public void deleteDataAndSaveSource()
    {
        // Clears the archive flag first, then saves the local player's current sources before
        // removing the run files. Unlock bits are kept because num is 0. With no local player, the
        // stored currency is left as it was.
        CryptoPrefs.SetInt("archive", 0);
        if (GameManager.LocalPlayerTransform != null)
        {
            PlayerBase player = GameManager.LocalPlayerTransform.GetComponent<PlayerBase>();
            saveSourceAndRoleData(player.Role_Sources, 0);
        }

        IOHelper.DeleteFile(playerPath);
        IOHelper.DeleteFile(propPath);
        IOHelper.DeleteFile(mapPath);
    }

    public void onClickBackhome()
    {
        // The player object is destroyed 0.02 s later by Invoke on scaled time. If timeScale is
        // still 0 from gamePause, destruction waits until time resumes. Invoke looks the method up
        // by name, so renaming destroyRole breaks this.
        SceneManager.LoadScene(mainScene);
        Invoke("destroyRole", 0.02f);
    }

    private void destroyRole()
    {
        Destroy(GameManager.LocalPlayerTransform.gameObject);
    }
    private IEnumerator backHome()
    {
        async = SceneManager.LoadSceneAsync(mainScene);
        yield return async;
    }

    public void gamePause()
    {
        // Stops scaled time, FixedUpdate, and every WaitForSeconds and Invoke delay in these
        // scripts until gameResume.
        Time.timeScale = 0f;
    }
    public void gameResume()
    {
        Time.timeScale = 1f;
    }

    public void setFirstMusic()
    {
        // Applies stored settings only when both the mute flag and the volume exist. A set mute
        // flag wins and forces volume 0; otherwise the stored volume is used.
        if (CryptoPrefs.HasKey("bgMute") && CryptoPrefs.HasKey("bgVolume"))
        {
            if (CryptoPrefs.GetInt("bgMute", 0) == 1)
            {
                AudioSingleton<MusicMgr>.Instance.BgVolume = 0;
            }
            else
            {
                AudioSingleton<MusicMgr>.Instance.BgVolume = CryptoPrefs.GetFloat("bgVolume", 0);
            }
        }

        if (CryptoPrefs.HasKey("effectMute") && CryptoPrefs.HasKey("effectVolume"))
        {
            if (CryptoPrefs.GetInt("effectMute", 0) == 1)
            {
                AudioSingleton<MusicMgr>.Instance.EffectVolmue = 0;
            }
            else
            {
                AudioSingleton<MusicMgr>.Instance.EffectVolmue = CryptoPrefs.GetFloat("effectVolume", 0);
            }
        }
    }






    /// <summary>
    /// One shape serves all three save files; each save method fills only its own group of fields
    /// and leaves the rest at defaults.
    /// </summary>
    public class saveData
    {
        public int role_sources;
        public int role_num;

        public int role_type;
        public int role_ID;
        public int role_hp;
        public int role_hpMax;
        public int role_shield;
        public int role_shieldMax;
        public int role_enegy;
        public int role_enegyMax;
        public double role_CD;
        public double role_skillTime;
        public double role_time;
        public int role_kill;

        public int role_coins;
        public int role_current_weapon;
        public int role_unequiped_weapon;

        public string map_level;
    }
}
