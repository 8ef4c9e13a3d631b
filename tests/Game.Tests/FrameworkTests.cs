/*
 * Checks the message plumbing and the table reader directly, without the Scene helpers. The
 * message tests put a MessageCenter and the managers on one GameObject and register test
 * components for message ids. They send messages through the manager singletons and compare the
 * ids each component recorded, then destroy the GameObject. The last test reads single rows from
 * the weapon, NPC, item and map tables by id.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class FrameworkTests
    {
        /// <summary>
        /// Records each received message id in arrival order, so the asserts check both which
        /// messages arrived and their sequence.
        /// </summary>
        class Receiver : MonoBase
        {
            public readonly List<int> got = new List<int>();
            public override void ProcessEvent(MsgBase tmpMsg) { got.Add(tmpMsg.msgID); }
        }

        [Fact]
        public void InputMessagesReachEveryReceiverRegisteredForTheirId()
        {
            var go = new GameObject("managers");
            go.AddComponent<MessageCenter>();
            var characters = go.AddComponent<CharaterManager>();
            go.AddComponent<NPCManager>();
            var first = go.AddComponent<Receiver>();
            var second = go.AddComponent<Receiver>();
            // first listens for two ids and second for one. Both are registered on
            // CharaterManager.
            characters.RegistMsg(first, (int)GameMsgID.PlayerPickWeapon, (int)GameMsgID.PlayerMove);
            characters.RegistMsg(second, (int)GameMsgID.PlayerPickWeapon);

            // The message is sent through NPCManager, yet it reaches receivers registered on
            // CharaterManager, as the expected lists show.
            NPCManager.GetInstance().SendMsg(new MsgBase((int)GameMsgID.PlayerPickWeapon)); // as WeaponBase sends
            CharaterManager.GetInstance().SendMsg(new MsgBase((int)GameMsgID.PlayerMove));  // as JoyStick sends
            // After first is unregistered from PlayerPickWeapon, only second gets the third
            // message, so first's list ends at PlayerMove.
            characters.UnRegistMsg(first, (int)GameMsgID.PlayerPickWeapon);
            NPCManager.GetInstance().SendMsg(new MsgBase((int)GameMsgID.PlayerPickWeapon));

            Assert.Equal(new[] { (int)GameMsgID.PlayerPickWeapon, (int)GameMsgID.PlayerMove }, first.got);
            Assert.Equal(new[] { (int)GameMsgID.PlayerPickWeapon, (int)GameMsgID.PlayerPickWeapon }, second.got);
            Object.DestroyImmediate(go);
        }

        class Character : CharoctorBase
        {
            public int got;
            public override void ProcessEvent(MsgBase tmpMsg) { got++; }
        }

        [Fact]
        public void ADestroyedCharacterGetsNoMoreOfTheMessagesItRegisteredFor()
        {
            var go = new GameObject("managers");
            go.AddComponent<MessageCenter>();
            var characters = go.AddComponent<CharaterManager>();
            var character = new GameObject("character").AddComponent<Character>();
            character.msgs = new[] { (int)GameMsgID.PlayerMove };
            // The character registers itself for the ids in its msgs.
            character.RegistSelf(character, character.msgs);

            Object.DestroyImmediate(character.gameObject);
            characters.SendMsg(new MsgBase((int)GameMsgID.PlayerMove));

            // The destroyed character got nothing from the message sent after its destruction.
            Assert.Equal(0, character.got);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void EachTableGivesTheRowOfItsId()
        {
            var excel = ExcelReader.getExcelReader();
            var weapon = excel.GetWeaponInfo(67108882);
            Assert.Equal(("HandGun", WeaponType.rangedAttack), (weapon.weapon_info_name_prefab, weapon.weapon_info_style));
            Assert.Equal(WeaponType.closeAttack, excel.GetWeaponInfo(67108881).weapon_info_style);
            Assert.Equal("Soul1409", excel.GetNPCInfo(33554465).npc_info_name_prefab);
            Assert.Equal(80, excel.GetItemInfo(50331651).item_info_mp);
            Assert.Equal("map1-2", excel.GetMapInfo(83886082).map_info_name_prefab);
        }
    }
}
