/*
 * Spawns extra monsters when the player walks into this trigger. It checks the current map index
 * and the current room's sub-room id. For each matching case it builds monsters of one fixed type
 * id at fixed positions through ConvertTidToPrefab, enables their NPCBase and adds them to the
 * current room's fight list. It then destroys itself, so it acts on the first player entry only.
 */
using UnityEngine;
/// <summary>
/// 触发器内容
/// </summary>
public class DoorControllerBattery : MonoBehaviour
{
        
    void OnTriggerEnter2D(Collider2D c)
    {
        // Any collider not tagged Player is ignored, and the trigger is left in place for a later
        // entry.
        if (!c.CompareTag("Player")) return;

        Debug.Log(GameManager.GetInstance().mapIndex);
        Debug.Log(GameManager.current_room.subroomID);
        // Map 3, sub-room 6: a single monster at (40, 82), with 6 passed to ConvertTidToPrefab.
        if (GameManager.GetInstance().mapIndex==3 && GameManager.current_room.subroomID == 6)
        {
            GameObject boss = GameManager.GetInstance().ConvertTidToPrefab( new Monster(33554463, new Vector2(40,82)), 6);
            // Adding the spawned object to fightDic puts it in the same runtime list as the room's
            // other fighters.
            GameManager.current_room.fightDic.Add(boss);
            boss.GetComponent<NPCBase>().enabled = true;
        }

        // Map 4, sub-room 7: four monsters at the corners of a rectangle about 12.9 units wide and
        // 12.76 units tall. Its x values are near -6 and 6.97, and its y values are -116.1 and
        // -128.86.
        if (GameManager.GetInstance().mapIndex == 4&& GameManager.current_room.subroomID ==7)
        {
            GameObject boss1 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-5.9f, -116.1f)), 7);
            boss1.GetComponent<NPCBase>().enabled = true;
            GameManager.current_room.fightDic.Add(boss1);
            GameObject boss2 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(6.97f, -116.1f)), 7);
            boss2.GetComponent<NPCBase>().enabled = true;
            GameManager.current_room.fightDic.Add(boss2);
            GameObject boss3 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(6.97f, -128.86f)), 7);
            boss3.GetComponent<NPCBase>().enabled = true;
            GameManager.current_room.fightDic.Add(boss3);
            GameObject boss4 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-6, -128.86f)), 7);
            boss4.GetComponent<NPCBase>().enabled = true;
            GameManager.current_room.fightDic.Add(boss4);
        }

        // Map 5 has two cases: sub-room 7 gets two monsters and sub-room 8 gets four.
        if (GameManager.GetInstance().mapIndex == 5)
        {
            if (GameManager.current_room.subroomID == 7)
            {
                GameObject boss1 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-47f, -34f)), 7);
                boss1.GetComponent<NPCBase>().enabled = true;
                GameManager.current_room.fightDic.Add(boss1);
                // The second monster is at (-34, -46.9), about 13 units right of and 13 units
                // below the first at (-47, -34).
                GameObject boss4 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-34, -46.9f)), 7);
                boss4.GetComponent<NPCBase>().enabled = true;
                GameManager.current_room.fightDic.Add(boss4);
            }
            if (GameManager.current_room.subroomID == 8)
            {
                // Sub-room 8 places four monsters in a row at y -87.35, from x -46 to -35.34,
                // about 3.5 units apart.
                GameObject boss1 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-46f, -87.35f)), 7);
                boss1.GetComponent<NPCBase>().enabled = true;
                GameManager.current_room.fightDic.Add(boss1);
                GameObject boss2 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-42.5f, -87.35f)), 7);
                GameManager.current_room.fightDic.Add(boss2);
                boss2.GetComponent<NPCBase>().enabled = true;
                GameObject boss3 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-38.97f, -87.35f)), 7);
                GameManager.current_room.fightDic.Add(boss3);
                boss3.GetComponent<NPCBase>().enabled = true;
                GameObject boss4 = GameManager.GetInstance().ConvertTidToPrefab(new Monster(33554463, new Vector2(-35.34f, -87.35f)), 7);
                GameManager.current_room.fightDic.Add(boss4);
                boss4.GetComponent<NPCBase>().enabled = true;
            }



        }




        // The trigger is destroyed whether or not a case matched. If no map and room match,
        // nothing spawns, but the trigger is still used up.
        Destroy(gameObject);
    }

}
