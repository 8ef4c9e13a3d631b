/*
 * Draws the minimap as a grid seven cells wide. The first child holds room images named by cell
 * number, and the second holds aisle images named "a-b" for the two cells they join. Cell 25 is
 * the start. ChangeMapID compares each new position with the previous one to find the direction
 * moved, shifts the current cell by 1 or 7 and lights it. ShowMiniMap then reveals the
 * neighbouring rooms and aisles the current room has. Special icons come from 2D raycasts that
 * find a door collider whose name maps to a sub-room type letter. Reload hides everything and
 * returns to cell 25.
 */
using UnityEngine;
using X.UI;
using UnityEngine.UI;

public class MiniMapManager : UIBase
{
    private static MiniMapManager instance;
    public LayerMask layer;
    #region ** 获取玩家当前位置 **
    /// <summary>
    /// curPos is the latest position passed to ChangeMapID and cusPos the one before it;
    /// Vector2.zero in cusPos means there is no earlier position yet.
    /// </summary>
    public Vector2 curPos;
    public Vector2 cusPos;
    private enum ObjType { Room, Aisle }
    private Sprite Light;
    private Sprite Locked;
    private Sprite Reward;
    private Sprite Unlocked;
    private Sprite Boss;
    private Sprite Born;
    private Sprite Clearance;
    private Sprite Shop;
    /// <summary>
    /// Cell number on the seven-column grid: up is -7, down +7, left -1 and right +1.
    /// </summary>
    private int current_mini_id;
    /// <summary>
    /// Sub-room id seen on the previous ChangeMapID call; a move is counted only when the current
    /// room id differs from it.
    /// </summary>
    private int map_id;
    private string name_room;
    #endregion

    #region ** UI初始化部分 **
    public override void Init(object[] parameters)
    {
        base.Init(parameters);
    }

    public override void Appear()
    {
        base.Appear();
        // The label copies mapName from the MapLevel on the first child of MapPos, so that
        // MapLevel's Start must already have run.
        showCheckPoint();
    }

    public override void DisAppear()
    {
        base.DisAppear();
    }

    public override void OnAppear()
    {
        base.OnAppear();
    }

    public override void OnDisAppear()
    {
        base.OnDisAppear();
    }

    void showCheckPoint() {

        transform.Find("checkPoint").GetComponent<Text>().text = GameObject.Find("MapPos").transform.GetChild(0).GetComponent<MapLevel>().mapName;
    }

    #endregion

    private void Awake()
    {
        instance = this;

        // 25 is the start cell, the same one Reload returns to.
        current_mini_id = 25;

        // Sprites are loaded once here; a wrong path leaves that field null.
        Light = Resources.Load<Sprite>("res/小地图导出文件/baiseliangkuai");
        Locked = Resources.Load<Sprite>("res/小地图导出文件/weijiesuo");
        Reward = Resources.Load<Sprite>("res/小地图导出文件/baoxiang");
        Shop = Resources.Load<Sprite>("res/小地图导出文件/gantanhao");
        Unlocked = Resources.Load<Sprite>("res/小地图导出文件/zhengchagnhui");
        Boss = Resources.Load<Sprite>("res/小地图导出文件/boss");
        Born = Resources.Load<Sprite>("res/小地图导出文件/chusheng");
        Clearance = Resources.Load<Sprite>("res/小地图导出文件/chuansong");
    }

    public static MiniMapManager GetInstace()
    {
        return instance;
    }

    public int Current_Mini_ID
    {
        get { return current_mini_id; }
        // Writing goes through MapIDDel, which darkens the old cell, stores the value and lights
        // the new cell; reading just returns the stored id.
        set { MapIDDel(value); }
    }
    private void Start()
    {
        
    }

    public void ChangeMapID(Vector2 pos, Transform tran)
    {
        // The first call after Reload only records a position, because cusPos is still zero.
        cusPos = curPos;
        curPos = pos;
        if (cusPos == Vector2.zero)
        {
            return;
        }

        Vector2 v = curPos - cusPos;

        // The larger axis of the step picks the direction, and a tie or an unchanged sub-room id
        // moves nothing. Example: previous (10,0), new (30,5) gives v = (20,5), |x| > |y| and x >
        // 0, so cell 25 becomes 26.
        if (Mathf.Abs(v.x) > Mathf.Abs(v.y) && GameManager.current_room.subroomID != map_id)
        {
            if (v.x > 0)
            {
                Current_Mini_ID = GetRight();
            }
            else
            {
                Current_Mini_ID = GetLeft();
            }

            ShowMiniMap(tran);
        }
        else if (Mathf.Abs(v.y) > Mathf.Abs(v.x) && GameManager.current_room.subroomID != map_id)
        {
            if (v.y > 0)
            {
                Current_Mini_ID = Getup();
            }
            else
            {
                Current_Mini_ID = GetDown();
            }

            ShowMiniMap(tran);
        }
        // Stored after the checks so the next call compares against this room.
        map_id = GameManager.current_room.subroomID;
    }

    void MapIDDel(int val)
    {
        // DarkRoom must run while current_mini_id still holds the old cell, before it is
        // overwritten.
        DarkRoom(Current_Mini_ID);
        current_mini_id = val;
        LightUP(Current_Mini_ID);
    }

    /// <summary>
    /// For each side the current room opens to, it shows the neighbour cell and the aisle to it.
    /// The special icon is set only when the cell was hidden, so it is chosen once per reveal.
    /// </summary>
    private void ShowMiniMap(Transform tran)
    {
        if (GameManager.current_room.hasUP)
        {
            name_room = GetRoomTypeStr(GetRoomString(tran, HitTowards.UP));
            var find = GetObj(Getup().ToString(), ObjType.Room);
            if (!find.activeSelf)
            {
                if (IsSpecial(name_room))
                {
                    find.transform.GetChild(0).GetComponent<Image>().sprite = GetSprite(name_room);
                    find.transform.GetChild(0).gameObject.SetActive(true);
                }
                find.SetActive(true);
            }
            // Aisle names put the smaller cell number first: from 25 the up aisle is "18-25" and
            // the down aisle "25-32".
            if(!GetObj(GetUPAisle(), ObjType.Aisle).activeSelf)
            {
                GetObj(GetUPAisle(), ObjType.Aisle).SetActive(true);
            }
        }

        if (GameManager.current_room.hasDown)
        {
            name_room = GetRoomTypeStr(GetRoomString(tran, HitTowards.Down));
            var find = GetObj(GetDown().ToString(), ObjType.Room);
            if (!find.activeSelf)
            {
                if (IsSpecial(name_room))
                {
                    find.transform.GetChild(0).GetComponent<Image>().sprite = GetSprite(name_room);
                    find.transform.GetChild(0).gameObject.SetActive(true);
                }
                find.SetActive(true);
            }
            if (!GetObj(GetDownAisle(), ObjType.Aisle).activeSelf)
            {
                GetObj(GetDownAisle(), ObjType.Aisle).SetActive(true);
            }
        }

        if (GameManager.current_room.hasLeft)
        {
            name_room = GetRoomTypeStr(GetRoomString(tran, HitTowards.Left));
            var find = GetObj(GetLeft().ToString(), ObjType.Room);
            if (!find.activeSelf)
            {
                if (IsSpecial(name_room))
                {
                    find.transform.GetChild(0).GetComponent<Image>().sprite = GetSprite(name_room);
                    find.transform.GetChild(0).gameObject.SetActive(true);
                }
                find.SetActive(true);
            }
            if (!GetObj(GetLeftAisle(), ObjType.Aisle).activeSelf)
            {
                GetObj(GetLeftAisle(), ObjType.Aisle).SetActive(true);
            }
        }

        if (GameManager.current_room.hasRight)
        {
            name_room = GetRoomTypeStr(GetRoomString(tran, HitTowards.Right));
            var find = GetObj(GetRight().ToString(), ObjType.Room);
            if (!find.activeSelf)
            {
                if (IsSpecial(name_room))
                {
                    find.transform.GetChild(0).GetComponent<Image>().sprite = GetSprite(name_room);
                    find.transform.GetChild(0).gameObject.SetActive(true);
                }
                find.SetActive(true);
            }
            if (!GetObj(GetRightAisle(), ObjType.Aisle).activeSelf)
            {
                GetObj(GetRightAisle(), ObjType.Aisle).SetActive(true);
            }
        }
    }

    private void LightUP(int id)
    {
        if (!GetObj(id.ToString(), ObjType.Room).activeSelf)
        {
            GetObj(id.ToString(), ObjType.Room).SetActive(true);
        }
        // Only the cell's own Image changes; an icon on its first child stays as it was.
        GetObj(id.ToString(), ObjType.Room).GetComponent<Image>().sprite = Light;
    }

    #region **射线射房间的部分 **
    RaycastHit2D[] hit;
    /// <summary>
    /// Casts 40 units along the transform's up, down, left or right axis against layer and returns
    /// the name of the second entry in the hit array.
    /// </summary>
    private string GetRoomString(Transform pos, HitTowards type)
    {
        if (type == HitTowards.UP)
        {
            hit = Physics2D.RaycastAll(pos.position, pos.up, 40, layer);
        }
        else if (type == HitTowards.Down)
        {
            hit = Physics2D.RaycastAll(pos.position, -pos.up, 40, layer);
        }
        else if (type == HitTowards.Left)
        {
            hit = Physics2D.RaycastAll(pos.position, -pos.right, 40, layer);
        }
        else
        {
            hit = Physics2D.RaycastAll(pos.position, pos.right, 40, layer);
        }

        // Fewer than two hits gives null, which GetRoomTypeStr passes on as null and IsSpecial
        // treats as not special.
        if (hit.Length >= 2)
        {
            return hit[1].transform.name;
        }
        return null;
    }

    private string GetRoomTypeStr(string room_name)
    {
        // Door names door_room_01 to door_room_09 index subRoomLists 1 to 9; any other name gives
        // null.
        switch (room_name)
        {
            case "door_room_01":
                return GameManager.current_map.subRoomLists[1].type;
            case "door_room_02":
                return GameManager.current_map.subRoomLists[2].type;
            case "door_room_03":
                return GameManager.current_map.subRoomLists[3].type;
            case "door_room_04":
                return GameManager.current_map.subRoomLists[4].type;
            case "door_room_05":
                return GameManager.current_map.subRoomLists[5].type;
            case "door_room_06":
                return GameManager.current_map.subRoomLists[6].type;
            case "door_room_07":
                return GameManager.current_map.subRoomLists[7].type;
            case "door_room_08":
                return GameManager.current_map.subRoomLists[8].type;
            case "door_room_09":
                return GameManager.current_map.subRoomLists[9].type;
        }

        return null;
    }

    private Sprite GetSprite(string type)
    {
        // A and B share the plain Unlocked sprite, matching IsSpecial, which excludes them; an
        // unknown letter gives null.
        switch (type)
        {
            case "A":
                return Unlocked;
            case "B":
                return Unlocked;
            case "C":
                return Boss;
            case "D":
                return Born;
            case "E":
                return Reward;
            case "F":
                return Clearance;
            case "G":
                return Shop;
        }

        return null;
    }

    private bool IsSpecial(string na)
    {
        // Null counts as not special, so a failed raycast or an unknown door shows no icon.
        if (na != "A" && na != "B" && na != null)
        {
            return true;
        }
        return false;
    }
    #endregion

    private void DarkRoom(int id)
    {
        // Unlocked marks a visited cell that is no longer the current one.
        GetObj(id.ToString(), ObjType.Room).GetComponent<Image>().sprite = Unlocked;
    }
    GameObject temp;

    private GameObject GetObj(string objName, ObjType type)
    {
        if (type == ObjType.Room)
        {
            // Room cells live under child 0 and aisles under child 1; every id or aisle name
            // reached must exist there, since a failed Find leaves nothing to read gameObject
            // from.
            return transform.GetChild(0).Find(objName).gameObject;
        }
        return transform.GetChild(1).Find(objName).gameObject;
    }
    private int Getup()
    {
        // Example: from 25, up is 18, down 32, left 24 and right 26.
        return current_mini_id - 7;
    }
    private int GetDown()
    {
        return current_mini_id + 7;
    }
    private int GetLeft()
    {
        return current_mini_id - 1;
    }
    private int GetRight()
    {
        return current_mini_id + 1;
    }
    private string GetUPAisle()
    {
        return Getup() + "-" + current_mini_id;
    }
    private string GetDownAisle()
    {
        return current_mini_id + "-" + GetDown();
    }
    private string GetLeftAisle()
    {
        return GetLeft() + "-" + current_mini_id;
    }
    private string GetRightAisle()
    {
        return current_mini_id + "-" + GetRight();
    }
    /// <summary>
    /// Hides every shown room and aisle, resets rooms to Locked, then shows cell 25 lit. It clears
    /// both stored positions so the next ChangeMapID only records a position.
    /// </summary>
    public void Reload()
    {
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            temp = transform.GetChild(0).GetChild(i).gameObject;
            if (temp.activeSelf)
            {
                temp.GetComponent<Image>().sprite = Locked;
                temp.SetActive(false);
                // The icon child is hidden so ShowMiniMap can set it afresh when the cell is
                // revealed again.
                temp.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < transform.GetChild(1).childCount; i++)
        {
            temp = transform.GetChild(1).GetChild(i).gameObject;
            if (temp.activeSelf)
            {
                temp.SetActive(false);
            }
        }
        GetObj("25", ObjType.Room).gameObject.SetActive(true);
        GetObj("25", ObjType.Room).GetComponent<Image>().sprite = Light;
        current_mini_id = 25;
        curPos = Vector2.zero;
        cusPos = Vector2.zero;
    }
}
