/*
 * Turns a map parsed from JSON into runtime Map and Room objects, with random choices along the
 * way. ToSubMapList picks one of the first two start positions and copies item and weapon rewards
 * as Monster entries at the origin. For each sub-map it builds a Room whose NPCs take distinct
 * random spawn points, then moves a random number of them into the room's stand-by list. The
 * classes below match the JSON shape (JsonMap, SubMapL, NpcList, RewardList, positions) and the
 * runtime shape (Map, Room, Monster).
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

public class Json_Text : MonoBehaviour
{
    /// <summary>
    /// Both fields are shared across rooms, and each room's pass overwrites them.
    /// </summary>
    int standByCount;
    int randomIndex;

    List<Vector2> npc_pos_list = new List<Vector2>(); //npc出生点的list
    List<Vector2> InitPosList = new List<Vector2>();
    Dictionary<int, SubMapL> submap_dic = new Dictionary<int, SubMapL>();
    List<Map> AllMap = new List<Map>();
    List<int> random_list = new List<int>();
    /// <summary>
    /// Ids already returned by GetGuid, so this component never gives out the same id twice.
    /// </summary>
    List<int> IDList = new List<int>();
    // Use this for initialization
    void Start()
    {
        
    }
 
    /// <summary>
    /// Fills the Map passed in and returns it. It also empties used NPC positions out of the
    /// JsonMap, so a second call on the same JsonMap has fewer points to choose from.
    /// </summary>
    public Map ToSubMapList(JsonMap map,Map submap)
    {
        submap.MapID = map.id;
        submap.Name = map.name;
        submap.mapType = map.type;
        // Integer Random.Range excludes its maximum, so index is 0 or 1 and init_position needs at
        // least two entries.
        int index=UnityEngine.Random.Range(0, 2);

        submap.InitPosition = new Vector2((float)map.init_position[index].x, (float)map.init_position[index].y);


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

        for (int i = 0; i < map.sub_map.Count; i++)
        {
            Room room = new Room();

            room.subroomID = map.sub_map[i].id;

            // Only the first reward entry and its first position are used for the room's reward.
            if (map.sub_map[i].reward_list != null)
            {
                room.reward = new Monster(map.sub_map[i].reward_list[0].tid, new Vector2((float)map.sub_map[i].reward_list[0].position[0].x, (float)map.sub_map[i].reward_list[0].position[0].y));
            }

            // npc_list is read without a null check, so each sub-map needs one.
            for (int j = 0; j < map.sub_map[i].npc_list.Count; j++)
            {
                for (int k = 0; k < map.sub_map[i].npc_list[j].num; k++)
                {
                   // A point is picked at random and then removed, so NPCs from one entry never
                   // share a point. num must not exceed the number of points: with none left,
                   // Range(0, 0) returns 0 and indexing the empty list throws
                   // ArgumentOutOfRangeException.
                   index = UnityEngine.Random.Range(0, map.sub_map[i].npc_list[j].position.Count);
                    Monster module = new Monster(map.sub_map[i].npc_list[j].tid,new Vector2((float)map.sub_map[i].npc_list[j].position[index].x, (float)map.sub_map[i].npc_list[j].position[index].y)) ;
                    room.npcDic.Add(module);
                    map.sub_map[i].npc_list[j].position.Remove(map.sub_map[i].npc_list[j].position[index]);
                }
            }
            room.type = map.sub_map[i].type;



            // For type A rooms: more than 12 NPCs gives 5 to 12 stand-bys, fewer than 5 gives all
            // of them, and otherwise 5 to the count inclusive, so 8 NPCs give 5 to 8.
            if (room.type == "A")
            {
                if (room.npcDic.Count > 12)
                {
                    standByCount = UnityEngine.Random.Range(5, 13);
                }
                else if (room.npcDic.Count < 5)
                {
                    standByCount = room.npcDic.Count;
                }
                else
                {
                    standByCount = UnityEngine.Random.Range(5, room.npcDic.Count + 1);
                }
            }
            else
            {
                // For other rooms: more than 16 NPCs gives 5 to 16 stand-bys, fewer than 5 gives
                // all of them, and otherwise 5 up to one below the count. So 8 NPCs give 5 to 7,
                // and exactly 5 gives 5, since Range returns min when both bounds are equal.
                if (room.npcDic.Count > 16)
                {
                    standByCount = UnityEngine.Random.Range(5, 17);
                }
                else if (room.npcDic.Count < 5)
                {
                    standByCount = room.npcDic.Count;
                }
                else
                {
                    standByCount = UnityEngine.Random.Range(5,room.npcDic.Count);
                }
            }

            // Each pass moves one random NPC from npcDic to standByList. With 8 NPCs and a count
            // of 6, two stay in npcDic.
            for (int j = 0; j < standByCount; j++)
            {
                randomIndex = UnityEngine.Random.Range(0, room.npcDic.Count);
                room.standByList.Add(room.npcDic[randomIndex]);
                // Remove takes out the first entry equal to the chosen reference. Each Monster is
                // a separate object, so only the chosen one is removed.
                room.npcDic.Remove(room.npcDic[randomIndex]);
            }

            // Rooms are keyed by sub-map id, and Dictionary.Add throws ArgumentException if two
            // sub-maps share an id.
            submap.subRoomLists.Add(map.sub_map[i].id, room);

        }




        return submap;
    }

    /// <summary>
    /// Reads the id component that matches the object's tag; any other tag returns 0.
    /// </summary>
    public int GetID(GameObject obj)
    {
        if (obj.CompareTag("Player"))
        {
            return obj.GetComponent<PlayerBase>().Role_ID;
        }
        else if (obj.CompareTag("NPC"))
        {
            return obj.GetComponent<NPCBase>().ID;
        }
        else if (obj.CompareTag("Weapon"))
        {
            return obj.GetComponent<WeaponBase>().Weapon_ID;
        }
        else if (obj.CompareTag("Item"))
        {
            return obj.GetComponent<Consumable>().Weapon_ID;
        }
        return 0;
    }

    /// <summary>
    /// Takes the first four bytes of a new Guid as an int. It retries until the value is positive
    /// and not yet in IDList, then records it.
    /// </summary>
    int GetGuid()
    {
        byte[] buffer = Guid.NewGuid().ToByteArray();
        int iSeed = BitConverter.ToInt32(buffer, 0);
        while (iSeed <= 0 || IDList.Contains(iSeed))
        {
            buffer = Guid.NewGuid().ToByteArray();
            iSeed = BitConverter.ToInt32(buffer, 0);
        }
        IDList.Add(iSeed);
        return iSeed;
    }
}






public class RewardListWeapon
{
    public string name { get; set; }
    public int typeid { get; set; }
}

public class RewardListItem
{
    public string name { get; set; }
    public int typeid { get; set; }
}

public class RewardListBoss
{
    public string name { get; set; }
    public int typeid { get; set; }
}

public class InitPosition
{
    public double x { get; set; }
    public double y { get; set; }
    public double z { get; set; }
}

public class Position
{
    public double x { get; set; }
    public double y { get; set; }
    public double z { get; set; }
}

//奖励
public class RewardList
{
    public string name { get; set; }
    public int num { get; set; }
    public int tid { get; set; }
    public List<Position> position { get; set; }
}
//NPC
public class NpcList
{
    public string name { get; set; }
    public int num { get; set; }
    public int tid { get; set; }
    public List<Position> position { get; set; }
}

public class SubMapL
{
    public int id { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public List<RewardList> reward_list { get; set; }
    public List<NpcList> npc_list { get; set; }
}

public class JsonMap
{
    public string type { get; set; }
    public List<RewardListWeapon> reward_list_weapons { get; set; }
    public List<RewardListItem> reward_list_items { get; set; }
    public List<RewardListBoss> reward_list_boss { get; set; }
    public int id { get; set; }
    public string name { get; set; }
    public string create_time { get; set; }
    public string update_time { get; set; }
    public List<InitPosition> init_position { get; set; }
    public List<SubMapL> sub_map { get; set; }
}


public class Map
{

    public Map()
    {
        MapID = 0;
        Name = "1";
        InitPosition =Vector2.zero;
        reward = new List<Monster>();
        boss_reward = new List<Monster>();
        subRoomLists = new Dictionary<int,Room>();
        DeathList = new List<GameObject>();
    }

    public int MapID { get; set; }

    public string mapType { get; set; }
    public string Name { get; set; }

    public Vector2 InitPosition { get; set; }

    public Dictionary<int, Room> subRoomLists { get; set; }

    public List<Monster> reward { get; set; }
    public List<Monster> boss_reward { get; set; }

    public List<GameObject> DeathList { get; set; }
}

public class Room
{

    /// <summary>
    /// reward starts as an empty Monster (type 0, zero position), so a room without a reward_list
    /// still has a reward object rather than null.
    /// </summary>
    public Room()
    {
        npcDic = new List<Monster>();
        fightDic = new List<GameObject>();
        subroomID =0;
        reward = new Monster();
        standByList = new List<Monster>();
        mechanList = new List<GameObject>();
    }

    public int subroomID { get; set; }

    public string type { get; set; }

    public int waves { get; set; }

    public bool isFirst { get; set; }

    public Monster reward { get; set; }

    /// <summary>
    /// npcDic keeps the NPCs not moved to standByList; fightDic holds spawned GameObjects added at
    /// runtime, such as those from DoorControllerBattery.
    /// </summary>
    public List<Monster> npcDic { get; set; }

    public List<Monster> standByList { get; set; }

    public List<GameObject> fightDic { get; set; }

    public List<GameObject> mechanList { get; set; }

    public bool hasUP { get; set; }
    public bool hasDown { get; set; }
    public bool hasLeft { get; set; }
    public bool hasRight { get; set; }
}

/// <summary>
/// Pairs a type id with a position; it is used for NPC spawns and for rewards.
/// </summary>
public class Monster
{
    public int monster;
    public Vector2 position;
    public Monster(int mons, Vector2 pos)
    {
        monster = mons;
        position = pos;
    }
    public Monster() { }
}
