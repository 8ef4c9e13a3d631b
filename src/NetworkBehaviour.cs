/*
 * Applies player input and game messages to the local player. Start registers this object for a
 * list of message IDs with RegistSelf. ProcessEvent switches on each message's ID, casts it to the
 * parameter type its sender used, and calls PlayerControll or the current weapon. Several
 * registered IDs have no case or an empty one, so they are accepted and ignored. UnFreezeNpc is a
 * coroutine that re-enables the room's NPCs once the skill cooldown has passed.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI;
/// <summary>
/// Be Updated
/// </summary>
public class NetworkBehaviour : CharoctorBase
{
    GameObject move_player;
    PlayerBase pro;
    /// <summary>
    /// 更新技能冷却
    /// </summary>
    Image skill_mask;
    // Use this for initialization
    void Start()
    {
        msgs = new int[] {(ushort)GameMsgID.UICreated, 18007, 18008, 18003, 18004, 18005, 18006,(ushort)GameMsgID.SkillStart ,
         (ushort)GameMsgID.SkillEnd,(ushort)GameMsgID.SourceUpdate,(ushort)GameMsgID.PlayerMove,(ushort)GameMsgID.AttackEnd,(ushort)GameMsgID.PlayerAttack,24008,
        (ushort)GameMsgID.PlayerTakeBullect,24019,24009,24018,(ushort)GameMsgID.BossShoot,(ushort)GameMsgID.BossDamage,24012,
        24013,24014,(ushort)GameMsgID.PlayerPickWeapon
        };
        RegistSelf(this,msgs);
    }

    public override void ProcessEvent(MsgBase tmpMsg)
    {
        switch (tmpMsg.msgID)
        {
            case (ushort)GameMsgID.UICreated:
                UIManager.instance.getUIPanel(UIManager.UIEvent.getMainPanel).gameObject.SetActive(false);
                break;
            case (ushort)GameMsgID.PlayerMove:
                if (GameManager.LocalPlayerTransform == null)
                {
                    // return leaves ProcessEvent, which has the same effect as break here because
                    // no code follows the switch.
                    return;
                }
                // The cast succeeds only for MsgTwoParam<int, Vector2>, the type JoyStick sends;
                // any other type with this ID throws InvalidCastException.
                MsgTwoParam<int,Vector2> rotationMsg  = (MsgTwoParam<int,Vector2>)tmpMsg;
                if (GameManager.LocalPlayerTransform.GetComponent<PlayerControll>() != null)
                {
                    GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PlayerMove(rotationMsg.DataTwo);
                }
                break;
            case (ushort)GameMsgID.PlayerAttack:
                if (GameManager.LocalPlayerTransform == null)
                {
                    return;
                }
                // Data and DataTwo are the two random values in [0, 1] that JoyStick sets on each
                // press.
                MsgTwoParam<float,float> fireMsg = (MsgTwoParam<float,float> )tmpMsg;
                if (GameManager.LocalPlayerTransform.GetComponent<PlayerControll>() != null)
                {
                    GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().Fire(fireMsg.Data,fireMsg.DataTwo);  
                }
                break;
            case (ushort)GameMsgID.AttackEnd://source 22 定向狙击枪只发射一颗子弹
                MsgOneParam<int> shootMsg = (MsgOneParam<int>)tmpMsg;
                if (GameManager.LocalPlayerTransform)
                {
                    // Releasing the attack button ends firing on whichever weapon is current.
                    GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().role_current_weapon.FireEnd();
                }
                break;
            case 24008://=========处理换枪第一人称
                if (GameManager.LocalPlayerTransform == null)
                {
                    return;
                }
                GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().ExchangeWeapon();
                break;
            case (ushort)GameMsgID.PlayerPickWeapon:
                MsgOneParam<WeaponBase> weapon_MSG = (MsgOneParam<WeaponBase>)tmpMsg;
                // The picked weapon arrives as a MsgOneParam<WeaponBase>, which is how
                // WeaponBase.PickUpWeapon builds the message.
                GameManager.LocalPlayerTransform.GetComponent<PlayerControll>().PickUpWeapon(weapon_MSG.Data);
                break;
            case (ushort)GameMsgID.PlayerTakeBullect:
            case 24019:
                break;
            case (ushort)GameMsgID.BossShoot://接收boss的射速改变
                break;
            case 24012:
                break;
            case 24013:
                break;
            case 24014:
                break;
        }
    }

    /// <summary>
    /// 开启技能bf Npc Status
    /// </summary>
    /// <returns></returns>
    IEnumerator UnFreezeNpc(int id, int subroomID)
    {
        // The wait length is read once, from the local player's Role_CD when the coroutine starts.
        yield return new WaitForSeconds(GameManager.LocalPlayerTransform.GetComponent<PlayerBase>().Role_CD);

        if (GameManager.current_room.fightDic.Count == 0)
        {
            // yield return 0 only pauses for one frame. The coroutine then continues, the loop
            // finds nothing, and SkillCDCon still runs.
            yield return 0;
        }
        foreach (GameObject monster in GameManager.current_room.fightDic)
        {
            monster.GetComponent<NPCBase>().enabled = true;
        }
        UIManager.instance.SkillCDCon();
    }
}
