/*
 * Builds and runs dungeon maps: it reads a map's JSON into Map and Room objects, places the map
 * prefab, and spawns each room's enemies in waves until the room is cleared, then drops a reward
 * and opens a door. NextMap drives a level change: it destroys the current map's objects, MapNext
 * loads the next JSON by mapIndex, the new prefab goes under MapPos, and First runs Mob once per
 * room and adds fixed extras. ConvertTidToPrefab builds every spawned object from a type ID and
 * stamps it with a unique ID from GetGuid. The static current_map and current_room are shared with
 * other scripts. The instance flag isFirst blocks reward logic while a map is being built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{

    private List<Map> AllMap = new List<Map>();
    /// <summary>
    /// The map built by the latest MapNext. NextMap reads it first to tear down the old map and
    /// then replaces it through MapNext.
    /// </summary>
    public static Map current_map;
    /// <summary>
    /// The room the player is in. MobMap spawns into it, and RewardLoad opens its door whichever
    /// room it was given.
    /// </summary>
    public static Room current_room;
    /// <summary>
    /// Parent of the loaded map prefab. NextMap and OpenDoor both treat its child 0 as the current
    /// map.
    /// </summary>
    public static GameObject MapParent;
    public static Transform LocalPlayerTransform;

    /// <summary>
    /// Starts true, so Mob cannot start rewards before the first call to First has finished.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Scratch value for ToSubMapList: how many candidates of the room being parsed go into its
    /// wave queue. It is overwritten for each room.
    /// </summary>
    private int standByCount;
    private int randomtest;
    /// <summary>
    /// Spawn count shared by Mob and ToSubMapList. The setter logs any negative value it is given.
    /// </summary>
    private int randomIndex
    {
        get { return randomtest; }
        set
        {
            randomtest = value;
            if (randomtest < 0)
            {
                Debug.LogError(randomtest);
            }
        }
    }

    /// <summary>
    /// Every ID handed out by GetGuid, so later calls can reject repeats. Nothing in this class
    /// removes entries.
    /// </summary>
    private List<int> IDList = new List<int>();

    /// <summary>
    /// Weapons tracked across the level. NextMap destroys each one immediately and then clears the
    /// list.
    /// </summary>
    public List<WeaponBase> weapon_list = new List<WeaponBase>();

    /// <summary>
    /// Names of map JSON assets under Resources/Json. ReadMap accepts indices 0 to 9, one per
    /// entry.
    /// </summary>
    private readonly string[] maps =
    {
        "map1-1",
        "map1-2",
        "map1-3",
        "map1-4",
        "map1-5"
        ,
        "map2-1",
        "map2-2",
        "map2-3",
        "map2-4",
        "map2-5"
    };

    /// <summary>
    /// Index of the next entry of maps to load. MapNext reads it and then increments it, so after
    /// maps[2] is loaded it holds 3.
    /// </summary>
    public int mapIndex;
    /// <summary>
    /// Set in Awake. GetInstance returns null until that Awake has run.
    /// </summary>
    public static GameManager instance;

    private GameManager()
    {
    }

    public static GameManager GetInstance()
    {
        return instance;
    }

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Caches the MapPos object. If this leaves it null, OpenDoor looks it up again.
    /// </summary>
    private void Awake()
    {
        instance = this;
        MapParent = GameObject.Find("MapPos");
    }

    /// <summary>
    /// Runs one spawn step for current_room.
    /// </summary>
    public void MobMap()
    {
        Mob(current_room, 1);
    }

    /// <summary>
    /// Spawns the next group of queued enemies for a room or, once its queue is empty, finishes the
    /// room. It does nothing while fightDic still lists objects, so a new wave waits until fightDic
    /// is emptied. Each spawned entry moves from standByList to fightDic, and waves goes up by one
    /// after any spawn pass.
    /// </summary>
    public void Mob(Room room, int wave)
    {
        if (room.fightDic.Count > 0)
        {
            return;
        }
        // A room whose isFirst is still false gets a fresh spawn count here. The end of Mob sets the
        // flag to true after the first call, so later calls take the wave-based branch below.
        if (!room.isFirst)
        {
            room.waves = 1;
            // Type A with 7 or more queued spawns 3 to 7, because the int Random.Range excludes
            // its upper bound. A queue of 4 to 6 spawns in full. Fewer than 4 gives 1 up to one
            // less than the queue, so 3 queued gives 1 or 2.
            if (room.type == "A")
            {
                if (room.standByList.Count >= 7)
                {
                    randomIndex = UnityEngine.Random.Range(3, 8);
                }
                else if (room.standByList.Count < 4)
                {
                    randomIndex = UnityEngine.Random.Range(1, room.standByList.Count);
                }
                else
                {
                    randomIndex = room.standByList.Count;
                }                                        
            }
            else if (room.type == "B")
            {
                // Type B works the same way, with a floor of 4 for large queues: 7 or more queued
                // gives 4 to 7 spawns.
                if (room.standByList.Count >= 7)
                {
                    randomIndex = UnityEngine.Random.Range(4, 8);
                }
                else if (room.standByList.Count < 4)
                {
                    randomIndex = UnityEngine.Random.Range(1, room.standByList.Count);
                }
                else
                {
                    randomIndex = room.standByList.Count;
                }                
            }
            else
            {
                // Any other room type spawns a single enemy on its first pass.
                randomIndex = 1;
            }
        }
        else
        {
            // Later waves: Random.Range(waves, 5) draws from waves up to 4, so it equals waves
            // with a chance of 1 in (5 - waves). For waves 2 that chance is 1 in 3, and when it
            // hits, the whole remaining queue spawns at once.
            if (room.waves == UnityEngine.Random.Range(room.waves, 5))
            {
                randomIndex = room.standByList.Count;
            }
            else
            {
                // Otherwise a large queue spawns 1 up to count - 6 + waves. For example, waves 2
                // with 6 queued gives Range(1, 3), so 1 or 2 enemies, and the rest wait for later
                // waves. A queue of at most 4 - waves spawns in full.
                if (room.standByList.Count > 4 - room.waves)
                {
                    randomIndex = UnityEngine.Random.Range(1, room.standByList.Count - 5 + room.waves);
                }
                else
                {
                    randomIndex = room.standByList.Count;
                }
            }
        }
        if (room.standByList.Count > 0)
        {
            // Each iteration draws a fresh random queue index, so spawn order is shuffled. An
            // entry leaves the queue only once its object was created, so a null result keeps it
            // queued and logs its type ID.
            for (int i = 0; i < randomIndex; i++)
            {
                int index = UnityEngine.Random.Range(0, room.standByList.Count);
                try
                {
                    GameObject obj = ConvertTidToPrefab(room.standByList[index], room.subroomID);
                    if (obj != null)
                    {
                        room.fightDic.Add(obj);
                        room.standByList.Remove(room.standByList[index]);
                    }
                    else
                    {
                        Debug.Log(room.standByList[index].monster);
                    }
                }
                catch (Exception e)
                {
                    // Creation errors are logged with the index, queue size, room and fight count
                    // instead of being thrown, so the remaining iterations still run.
                    Debug.Log(e);
                    try
                    {
                        Debug.LogError(room.standByList[index].monster);
                    }
                    catch (Exception e1)
                    {
                        Debug.LogError("Random      " + index + "   StandByList    " + room.standByList.Count +
                                       "   RoomID   " + room.subroomID + "   Fight    " + room.fightDic.Count);
                    }
                }
            }
            // Counts spawn passes. The wave branch above uses it for both its odds and its group
            // size.
            room.waves++;
        }
        else
        {
            // The isFirst field is true while a map is being built (NextMap sets it) and false after
            // First() finishes. That keeps the reward and door logic from firing during map setup,
            // when some rooms start with an empty queue.
            if (room.standByList.Count == 0 && !isFirst)
            {
                // An empty queue outside map setup means the room is cleared: the reward is
                // spawned and every mechanism in the room is killed through NPCBase, so each
                // mechanism object must carry that component.
                StartCoroutine(RewardLoad(room));
                foreach (GameObject go in room.mechanList)
                {
                    go.GetComponent<NPCBase>().Dead();
                }
            }
        }

        // NPCs are enabled here only from a room's second call onward. On the first call, made
        // from First, they keep whatever enabled state their prefab gives them.
        if (room.isFirst)
        {
            if (room.fightDic.Count > 0)
            {
                foreach (GameObject npc in room.fightDic)
                {
                    npc.GetComponent<NPCBase>().enabled = true;
                }
            }
        }

        room.isFirst = true;

    }

    /// <summary>
    /// Plays the pooled spawn effect at the reward position, waits 0.3 seconds, then creates the
    /// reward and opens the door of current_room. Listing the reward in fightDic makes later Mob
    /// calls for this room return at their first check.
    /// </summary>
    private IEnumerator RewardLoad(Room room)
    {
        ObjectPool.GetInstance().GetObj("box_born_effect").transform.position = (Vector3)room.reward.position;
        yield return new WaitForSeconds(0.3f);
        GameObject reward = ConvertTidToPrefab(room.reward, room.subroomID);
        room.fightDic.Add(reward);
        OpenDoor(current_room.subroomID);
    }

    /// <summary>
    /// Turns the first 4 bytes of a new GUID into an int and retries until the value is positive
    /// and unused, so 0 and negative values are never returned. Each result is recorded in IDList.
    /// </summary>
    public int GetGuid()
    {
        byte[] buffer = Guid.NewGuid().ToByteArray();
        int iRoot = BitConverter.ToInt32(buffer, 0);
        while (iRoot <= 0 || IDList.Contains(iRoot))
        {
            buffer = Guid.NewGuid().ToByteArray();
            iRoot = BitConverter.ToInt32(buffer, 0);
        }
        IDList.Add(iRoot);
        return iRoot;
    }

    /// <summary>
    /// Instantiates the prefab for current_map.MapID at the origin through ConvertTidToPrefab.
    /// Unlike NextMap, it does not parent the object under MapPos.
    /// </summary>
    public GameObject LoadMap()
    {
        return ConvertTidToPrefab(new Monster(current_map.MapID, Vector2.zero), 0);
    }

    /// <summary>
    /// Order matters here. The old map's objects are destroyed while current_map still refers to
    /// that map, MapNext then replaces current_map, and only after that can the new prefab be built
    /// from its MapID. A map must already be loaded, with a child under MapPos.
    /// </summary>
    public void NextMap()
    {
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.transfer, true, 1f);
        isFirst = true;
        Destroy(GameObject.Find("MapPos").transform.GetChild(0).gameObject);
        for (int i = 0; i < current_map.DeathList.Count; i++)
        {
            Destroy(current_map.DeathList[i]);
        }

        foreach (WeaponBase weapon in weapon_list)
        {
            // DestroyImmediate removes each weapon at once, before the list is cleared.
            DestroyImmediate(weapon.gameObject);
        }

        weapon_list.Clear();
        // For each room, spawned enemies and mechanisms are destroyed and both queues are cleared.
        // The Room objects themselves stop being referenced when MapNext replaces current_map.
        foreach (KeyValuePair<int, Room> room in current_map.subRoomLists)
        {
            foreach (GameObject mon in room.Value.fightDic)
            {
                Destroy(mon);
            }

            foreach (GameObject obj in room.Value.mechanList)
            {
                Destroy(obj);
            }

            room.Value.npcDic.Clear();
            room.Value.standByList.Clear();
        }

        MapNext();

        var go = ConvertTidToPrefab(new Monster(current_map.MapID, Vector2.zero), 0);
        go.transform.SetParent(GameObject.Find("MapPos").transform);
        // Populates every room of the new current_map and then clears isFirst.
        First();
        ObjectPool.GetInstance().GetObj("player_born_effect").transform.position = Vector3.zero;
    }

    /// <summary>
    /// Builds a scene object from a type ID whose top byte picks the data table and prefab: 1 role,
    /// 2 NPC, 3 item, 4 weapon, 5 map. For example, an ID of 0x02000005 shifts to 2 and goes
    /// through the NPC branch. Each object except a map gets a fresh GetGuid ID. Any other top
    /// byte, including that of a negative ID, logs an error and returns null.
    /// </summary>
    public GameObject ConvertTidToPrefab(Monster mons, int subroomID)
    {
        GameObject obj;
        switch (mons.monster >> 24)
        {
            case 1:
                RoleInfo info = ExcelReader.getExcelReader().GetInfo(mons.monster);
                GameObject rolePrefab = Resources.Load<GameObject>("Prefabs/" + info.role_info_name_prefab);
                obj = Instantiate(rolePrefab, (Vector3) mons.position, Quaternion.identity);
                PlayerBase playerBase = obj.GetComponent<PlayerBase>();
                playerBase.Role_ID = GetGuid();
                obj.name = playerBase.Role_ID.ToString();
                playerBase.role_type = info.role_info_type;
                // The chained assignments start the role at full health, shield and energy.
                playerBase.Role_HPMax = playerBase.HP = info.role_info_hp;
                playerBase.Role_ShieldMax = playerBase.Role_Shield = info.role_info_shield;
                playerBase.Role_EnegyMax = playerBase.Role_Enegy = info.role_info_enegy;
                playerBase.Role_Attack = info.role_info_attack;
                playerBase.Role_Speed = info.role_info_speed;
                playerBase.Role_CD = info.role_info_skillCD;

                // Every new role also gets its starting weapon stats written onto the WeaponBase
                // of its first child, with an ID of its own.
                WeaponInfo startWeaponInfo = ExcelReader.getExcelReader().GetWeaponInfo(67108882);
                WeaponBase weaponBase = obj.transform.GetChild(0).gameObject.GetComponent<WeaponBase>();
                weaponBase.Weapon_Style = startWeaponInfo.weapon_info_style;
                weaponBase.Weapon_ID = GetGuid();
                weaponBase.Weapon_Damage = startWeaponInfo.weapon_info_attack;
                weaponBase.Weapon_TypeID = startWeaponInfo.weapon_info_type;
                weaponBase.Weapon_EnegyCon = startWeaponInfo.weapon_info_consume;
                weaponBase.Weapon_FireRate = startWeaponInfo.weapon_info_cd;
                return obj;
            case 2:
                NPCInfo npcInfo = ExcelReader.getExcelReader().GetNPCInfo(mons.monster);
                GameObject npcPrefab = Resources.Load<GameObject>("Prefabs/" + npcInfo.npc_info_name_prefab);
                obj = Instantiate(npcPrefab, (Vector3) mons.position, Quaternion.identity);
                NPCBase npcBase = obj.GetComponent<NPCBase>();
                npcBase.ID = GetGuid();
                // The name puts the subroom ID before the NPC's ID, so instances can be told apart
                // by room in the hierarchy.
                obj.name = subroomID + "   " + npcBase.ID;
                npcBase.SubRoom_ID = subroomID;
                npcBase.TypeID = mons.monster;
                npcBase.HP = npcInfo.npc_hp;
                npcBase.HPMax = npcInfo.npc_hp;
                npcBase.Damage = npcInfo.npc_attack;
                npcBase.Speed = npcInfo.npc_speed;
                // Drops use the int Random.Range, whose upper bound is excluded: a coin value of 5
                // yields 0 to 4, and energy starts at 1.
                npcBase.Drop_coin = Random.Range(0, npcInfo.npc_drop_coin);
                npcBase.Drop_enegy = Random.Range(1, npcInfo.npc_drop_enegy);
                npcBase.Drop_Diamonds = Random.Range(0, npcInfo.npc_drop_source);
                return obj;
            case 3:
                ItemInfo itemInfo = ExcelReader.getExcelReader().GetItemInfo(mons.monster);
                GameObject itemPrefab = Resources.Load<GameObject>("Prefabs/" + itemInfo.item_info_name_prefab);
                obj = Instantiate(itemPrefab, (Vector3) mons.position, Quaternion.identity);
                Consumable consumable = obj.GetComponent<Consumable>();
                // Consumables keep their unique ID in Weapon_ID, which GetID reads for Item-tagged
                // objects.
                consumable.Weapon_ID = GetGuid();
                obj.name = itemInfo.item_info_name;
                consumable.Weapon_TypeID = mons.monster;
                consumable.hp = itemInfo.item_info_hp;
                consumable.enegy = itemInfo.item_info_mp;
                consumable.Subroon_ID = subroomID;
                return obj;
            case 4:
                WeaponInfo weaponInfo = ExcelReader.getExcelReader().GetWeaponInfo(mons.monster);
                GameObject weaponPrefab = Resources.Load<GameObject>("Prefabs/" + weaponInfo.weapon_info_name_prefab);
                obj = Instantiate(weaponPrefab, (Vector3) mons.position, Quaternion.identity);
                WeaponBase weapon = obj.GetComponent<WeaponBase>();
                weapon.Weapon_Price = weaponInfo.weapon_info_price;
                weapon.Weapon_ID = GetGuid();
                weapon.Weapon_TypeID = mons.monster;
                obj.name = weaponInfo.weapon_info_name;
                weapon.Weapon_Style = weaponInfo.weapon_info_style;
                weapon.Weapon_FireRate = weaponInfo.weapon_info_cd;
                weapon.Weapon_EnegyCon = weaponInfo.weapon_info_consume;
                weapon.Weapon_Damage = weaponInfo.weapon_info_attack;
                weapon.Subroon_ID = subroomID;
                return obj;
            case 5:
                MapInfo mapInfo = ExcelReader.getExcelReader().GetMapInfo(mons.monster);
                GameObject mapPrefab = Resources.Load<GameObject>("Prefabs/" + mapInfo.map_info_name_prefab);
                // Map prefabs get no ID and no component setup.
                return Instantiate(mapPrefab, (Vector3) mons.position, Quaternion.identity);
            default:
                Debug.LogError("非法Type");
                return null;
        }
    }

    /// <summary>
    /// Returns the unique ID stored on a Player, NPC, Weapon or Item object, checking tags in that
    /// order. Any other tag gives 0, which GetGuid never hands out.
    /// </summary>
    public static int GetID(GameObject obj)
    {
        if (obj.CompareTag("Player"))
        {
            return obj.GetComponent<PlayerBase>().Role_ID;
        }
        if (obj.CompareTag("NPC"))
        {
            return obj.GetComponent<NPCBase>().ID;
        }
        if (obj.CompareTag("Weapon"))
        {
            return obj.GetComponent<WeaponBase>().Weapon_ID;
        }
        if (obj.CompareTag("Item"))
        {
            return obj.GetComponent<Consumable>().Weapon_ID;
        }
        return 0;
    }

    /// <summary>
    /// IDs 0 to 9 index the maps array, and that JSON is loaded from Resources/Json with LitJson.
    /// Any other ID returns null.
    /// </summary>
    private Map ReadMap(int mapID)
    {
        switch (mapID)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                TextAsset map = Resources.Load<TextAsset>("Json/" + maps[mapID]);
                JsonMap jsonMap = JsonMapper.ToObject<JsonMap>(map.text);
                return ToSubMapList(jsonMap, new Map());
            default:
                return null;
        }
    }

    /// <summary>
    /// Fills submap from parsed JSON: header data, rewards and, for each sub room, a set of placed
    /// candidates from which a random wave queue is drawn. Used positions are removed from map's
    /// npc lists, so the passed JsonMap is left changed.
    /// </summary>
    public Map ToSubMapList(JsonMap map, Map submap)
    {
        submap.MapID = map.id;
        submap.Name = map.name;
        submap.mapType = map.type;
        // Range(0, 2) returns 0 or 1, so the start point is one of the first two init_position
        // entries, and the JSON needs at least two.
        int i = UnityEngine.Random.Range(0, 2);
        submap.InitPosition = new Vector2((float)map.init_position[i].x, (float)map.init_position[i].y);
        // Item and weapon rewards share submap.reward, and boss rewards go to boss_reward. A
        // missing list is skipped.
        if (map.reward_list_items != null)
        {
            for (int j = 0; j < map.reward_list_items.Count; j++)
            {
                submap.reward.Add(new Monster(map.reward_list_items[j].typeid, Vector2.zero));
            }
        }
        if (map.reward_list_weapons != null)
        {
            for (int j = 0; j < map.reward_list_weapons.Count; j++)
            {
                submap.reward.Add(new Monster(map.reward_list_weapons[j].typeid, Vector2.zero));
            }
        }

        if (map.reward_list_boss != null)
        {
            for (int j = 0; j < map.reward_list_boss.Count; j++)
            {
                submap.boss_reward.Add(new Monster(map.reward_list_boss[j].typeid, Vector2.zero));
            }
        }
        // 遍历subroom数据
        for (int subroomIndex = 0; subroomIndex < map.sub_map.Count; subroomIndex++)
        {
            //初始化room
            Room room = new Room();
            room.subroomID = map.sub_map[subroomIndex].id;
            // Random start of 1 to 4. Mob sets it to 1 on the room's first call.
            room.waves = UnityEngine.Random.Range(1, 5);
            if (map.sub_map[subroomIndex].reward_list != null)
            {
                // Only the first reward entry and its first position are used.
                room.reward = new Monster(map.sub_map[subroomIndex].reward_list[0].tid,
                    new Vector2((float)map.sub_map[subroomIndex].reward_list[0].position[0].x,
                        (float)map.sub_map[subroomIndex].reward_list[0].position[0].y));
            }
            // 遍历npc数据

            for (int npcIndex = 0; npcIndex < map.sub_map[subroomIndex].npc_list.Count; npcIndex++)
            {
                // num copies of each NPC entry are placed. Each copy takes a random remaining
                // position, which is then removed, so copies use different position entries and an
                // entry needs at least num positions.
                for (int num = 0; num < map.sub_map[subroomIndex].npc_list[npcIndex].num; num++)
                {
                    //取一随机位置
                    i = UnityEngine.Random.Range(0, map.sub_map[subroomIndex].npc_list[npcIndex].position.Count);
                    //用NPCid和一随机位置new出一个Monster
                    Monster mons = new Monster(map.sub_map[subroomIndex].npc_list[npcIndex].tid,
                        new Vector2((float)map.sub_map[subroomIndex].npc_list[npcIndex].position[i].x,
                            (float)map.sub_map[subroomIndex].npc_list[npcIndex].position[i].y));
                    //把Monster添加到room的怪物列表中
                    room.npcDic.Add(mons);
                    // 移除已被取的Position
                    map.sub_map[subroomIndex].npc_list[npcIndex].position
                        .Remove(map.sub_map[subroomIndex].npc_list[npcIndex].position[i]);
                }
            }
            room.type = map.sub_map[subroomIndex].type;
            // 随机进入房间时要生成的怪物
            if (room.type == "A")
            {
                // Type A queues 5 to 12 when there are more than 12 candidates, and all of them
                // when there are fewer than 5. Otherwise it queues 5 up to the candidate count: 8
                // candidates give Range(5, 9), so 5 to 8.
                if (room.npcDic.Count > 12)
                {
                    standByCount = Random.Range(5, 13);
                }
                else
                {
                    if (room.npcDic.Count < 5)
                    {
                        standByCount = room.npcDic.Count;
                    }
                    else
                    {
                        standByCount = Random.Range(5, room.npcDic.Count + 1);
                    }
                }
            }
            else if (room.type == "B")
            {
                // Type B queues 5 to 16 when there are more than 16 candidates. From 5 to 16
                // candidates it uses Range(5, count), so 8 candidates give 5 to 7.
                if (room.npcDic.Count > 16)
                {
                    standByCount = Random.Range(5, 17);
                }
                else
                {
                    if (room.npcDic.Count < 5)
                    {
                        standByCount = room.npcDic.Count;
                    }
                    else
                    {
                        standByCount = Random.Range(5, room.npcDic.Count);
                    }
                }
            }
            else
            {
                // Any other room type queues exactly one candidate.
                standByCount = 1;
            }
            // Moves standByCount randomly chosen candidates into the wave queue. Candidates not chosen stay
            // in npcDic and are never spawned by Mob.
            for (int j = 0; j < standByCount; j++)
            {
                // Each pick is removed from npcDic, so later picks draw from the rest.
                randomIndex = UnityEngine.Random.Range(0, room.npcDic.Count);
                try
                {
                    room.standByList.Add(room.npcDic[randomIndex]);
                }
                catch (Exception e)
                {
                    Debug.LogError(randomIndex + "  npcdic " + room.npcDic.Count + "  room " + room.subroomID);
                }
                room.npcDic.Remove(room.npcDic[randomIndex]);
            }
            // Rooms are keyed by their JSON sub_map id, which ConvertTidToPrefab receives as
            // subroomID for everything spawned in that room.
            submap.subRoomLists.Add(map.sub_map[subroomIndex].id, room);
        }
        return submap;
    }

    /// <summary>
    /// Loads maps[mapIndex] into current_map and advances mapIndex. Past the last entry, ReadMap
    /// returns null.
    /// </summary>
    public void MapNext()
    {
        current_map = ReadMap(mapIndex);
        mapIndex++;
    }

    /// <summary>
    /// Runs the first spawn pass for every room, then adds fixed NPCs and mechanisms for certain
    /// map and room pairs. MapNext has already advanced mapIndex, so a check for 3 means maps[2] is
    /// loaded and a check for 10 means maps[9]. The extras go straight into fightDic or mechanList,
    /// so they count toward the room's clear check in Mob. isFirst is cleared only after all rooms
    /// are done.
    /// </summary>
    public void First()
    {
        foreach (KeyValuePair<int, Room> room in current_map.subRoomLists)
        {
            Mob(room.Value, 1);
            if ((GetInstance().mapIndex == 3) && (room.Value.subroomID == 6))
            {
                room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(40f, 82f)), 6));
            }
            if ((GetInstance().mapIndex == 4) && (room.Value.subroomID == 7))
            {
                room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-5.9f, -116.1f)), 7));
                room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(6.97f, -116.1f)), 7));
                room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(6.97f, -128.86f)), 7));
                room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-6f, -128.86f)), 7));
            }
            if (GetInstance().mapIndex == 5)
            {
                if (room.Value.subroomID == 7)
                {
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-47f, -34f)), 7));
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-34f, -46.9f)), 7));
                }
                if (room.Value.subroomID == 8)
                {
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-46f, -87.35f)), 8));
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-42.5f, -87.35f)), 8));
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-38.97f, -87.35f)), 8));
                    room.Value.fightDic.Add(GetInstance().ConvertTidToPrefab(new Monster(0x0200001f, new Vector2(-35.34f, -87.35f)), 8));
                }
            }
            if (GetInstance().mapIndex == 9)
            {
                if (room.Value.subroomID == 7)
                {
                    // Listing the mechanism in mechanList lets Mob kill it once this room's queue
                    // is empty.
                    GameObject mechanism = LoadTool.GetInstance().LoadGameObj("Mechanism");
                    mechanism.transform.position = new Vector3(0.5f, -128.5f);
                    room.Value.mechanList.Add(mechanism);
                }
            }
            if (GetInstance().mapIndex == 10)
            {
                if (room.Value.subroomID == 2)
                {
                    GameObject mechanism = LoadTool.GetInstance().LoadGameObj("Mechanism");
                    mechanism.transform.position = new Vector3(-40.5f, 0.5f);
                    room.Value.mechanList.Add(mechanism);
                }
                if (room.Value.subroomID == 8)
                {
                    GameObject mechanism = LoadTool.GetInstance().LoadGameObj("Mechanism");
                    mechanism.transform.position = new Vector3(-81.5f, -40.5f);
                    room.Value.mechanList.Add(mechanism);
                }

            }

        }
        isFirst = false;
    }

    public string SubroomName(int roomID)
    {
        switch (roomID)
        {
            case 1: return "door_room_01";
            case 2: return "door_room_02";
            case 3: return "door_room_03";
            case 4: return "door_room_04";
            case 5: return "door_room_05";
            case 6: return "door_room_06";
            case 7: return "door_room_07";
            case 8: return "door_room_08";
            case 9: return "door_room_09";
        }
        return null;
    }

    public void OpenDoor(int roomID)
    {
        if (MapParent != null)
        {
            MapParent.transform.GetChild(0).Find("Door/" + SubroomName(roomID)).GetComponent<CheckUserIn>().OpenDoor();
        }
        else
        {
            MapParent = GameObject.Find("MapPos");
            MapParent.transform.GetChild(0).Find("Door/" + SubroomName(roomID)).GetComponent<CheckUserIn>().OpenDoor();
        }
    }
}
