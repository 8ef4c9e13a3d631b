using UnityEngine;

/// <summary>
/// The door of one room: the map's Door/door_room_0N object (N = the room id of the map JSON),
/// placed at the room's centre, whose trigger covers the room and whose children are the room's
/// gates, each named after its side (up, down, left, right) and open (inactive) at first.
/// When the player comes in, the room becomes current and the minimap follows. The first time,
/// what the room holds wakes (in the boss room, once the boss intro panel has gone), and in a
/// fight or boss room the gates shut and GameManager.Mob runs its waves; GameManager calls
/// OpenDoor once the room is cleared and its reward dropped.
/// </summary>
public class CheckUserIn : MonoBehaviour
{
    private bool entered;

    private void OnTriggerEnter2D(Collider2D c)
    {
        if (!c.CompareTag("Player")) return;
        Room room = GameManager.current_map.subRoomLists[int.Parse(name.Substring("door_room_".Length))];
        GameManager.current_room = room;
        room.hasUP = transform.Find("up") != null;
        room.hasDown = transform.Find("down") != null;
        room.hasLeft = transform.Find("left") != null;
        room.hasRight = transform.Find("right") != null;
        if (MiniMapManager.GetInstace() != null)
        {
            MiniMapManager.GetInstace().ChangeMapID(transform.position, transform);
        }

        if (entered) return;
        entered = true;
        // The first wave (or the room's chest, portal or shop) was made, asleep, when the map was built.
        // The boss sleeps on until its intro panel has gone: the panel wakes it.
        if (room.type == "C")
        {
            UIBossMessagePanel ui = X.Tools.XSingleton<X.UI.XUIManager>.Instance.GetUI<UIBossMessagePanel>();
            ui.Init();
            ui.Appear();
        }
        else
        {
            foreach (GameObject npc in room.fightDic)
            {
                npc.GetComponent<NPCBase>().enabled = true;
            }
        }
        // Only the fight rooms (A, B) and the boss room (C) shut their gates and send waves.
        if (room.type != "A" && room.type != "B" && room.type != "C") return;
        SetGates(true);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.door_close_desert, true, 1f);
        GameManager.GetInstance().Mob(room, room.waves);
    }

    public void OpenDoor()
    {
        SetGates(false);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.door_open_desert, true, 1f);
    }

    private void SetGates(bool shut)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(shut);
        }
    }
}
