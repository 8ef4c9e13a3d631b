/*
 * Checks the dungeon: entering a level through the portal, a room's doors shutting and opening,
 * how many enemies a room queues and sends per wave, and turning a type id into a view. The first
 * three tests play the game by text commands and cut the output at echoed commands to read one
 * moment. The rest call the shared GameManager directly on hand-built rooms and destroy what they
 * create.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class DungeonTests : Shared
    {
        /// <summary>
        /// Type id of the room reward used here, shown as a box_coin sprite once a room is cleared.
        /// </summary>
        const int BoxCoin = 33554467;

        [Fact]
        public void ThePortalFillsTheLoadingBarThenBuildsMap11AndBearsTheHeroAtItsStart()
        {
            string output = Play(Skip, ToTheHall, ToThePortal, "screen", "wait 1", "screen", "wait 4", "screen");
            // The slider shows on the first two screens only, and must grow between them without
            // reaching 1.
            var bar = Regex.Matches(output, @"ui Canvas/Slider: slider ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
            Assert.True(bar.Length == 2 && 0 < bar[0] && bar[0] < bar[1] && bar[1] < 1, string.Join(" ", bar));
            // Only text after the switch to Desert is checked; without that switch, IndexOf gives
            // -1 and Substring throws.
            string desert = output.Substring(output.IndexOf("scene Desert"));
            Assert.Contains("audio MusicMgr: map_desert volume 1", desert);
            Assert.Contains("world MapPos/map1-1(Clone): sprite map1-1 at (0, 0)", desert);
            Assert.Matches(@"world \d+: sprite dabing_idle at \(0, 0\)", desert);
            Assert.Contains("ui UICanvas/UIMainPanel/HPPanel/HP/Text: text \"7/7\"", desert);
            Assert.Matches(@"world 2 +\d+: sprite pea801 at \((32|48), 6\)", desert);
            Assert.Contains("ui UICanvas/MiniMapManager(Clone)/Rooms/25: image baiseliangkuai", desert);
        }

        [Fact]
        public void EnteringARoomShutsItsDoorsUntilItsEnemiesDieThenTheRewardAppearsAndTheyOpen()
        {
            string output = Play(InTheLevel, ToRoom2, "screen", "press " + Attack, "wait 4", "release " + Attack, "wait 1", "screen");
            int fire = output.IndexOf("> press");
            // Before the attack, the listing shows the room just entered; the last screen shows it
            // cleared.
            string inside = output.Substring(0, fire), cleared = output.Substring(output.LastIndexOf("> screen"));
            foreach (var gate in new[] { "up: sprite gate at (40, 13)", "down: sprite gate at (40, -13)", "left: sprite gate at (27, 0)", "right: sprite gate at (53, 0)" })
            {
                Assert.Contains("world MapPos/map1-1(Clone)/Door/door_room_02/" + gate, inside);
                Assert.DoesNotContain("door_room_02/" + gate, cleared);
            }
            Assert.Contains("ui UICanvas/MiniMapManager(Clone)/Rooms/26: image baiseliangkuai", inside);
            Assert.Matches(@"world 2 +\d+: sprite pea801", inside);
            Assert.Contains("audio MusicMgr: door_open_desert volume 1", output.Substring(fire));
            Assert.Matches(@"world 2 +\d+: sprite box_coin at \(40, 0\)", cleared);
        }

        [Fact]
        public void TheGateThatShutsOnTheHeroInTheDoorwayPushesItIntoTheRoomAndKeepsItThere()
        {
            // After 3.1 seconds walking right, the hero is in the doorway as the left gate at x 27
            // shuts; walking left must leave it from x 29 to below 30, inside the room.
            string output = Play(InTheLevel, "stick 1 0", "wait 3.1", "stick -1 0", "wait 1", "screen");
            string shut = output.Substring(output.LastIndexOf("> screen"));

            Assert.Contains("door_room_02/left: sprite gate at (27, 0)", shut);
            Assert.Matches(@"world \d+: sprite dabing_idle at \(29(\.\d+)?, 0\)", shut);
        }

        /// <summary>
        /// Sets mapIndex 1 on the shared manager and returns it, so each test works on map 1
        /// whatever a test before set.
        /// </summary>
        static GameManager Map1() { Manager.mapIndex = 1; return Manager; }

        /// <summary>
        /// Room 2 of the given type, with its reward at (40, 0) and the given number of Peas
        /// waiting at x 40, 41 and onward.
        /// </summary>
        static Room QueuedRoom(string type, int queued)
        {
            var room = new Room { subroomID = 2, type = type, reward = new Monster(BoxCoin, new Vector2(40, 0)) };
            for (int i = 0; i < queued; i++) room.standByList.Add(new Monster(Pea, new Vector2(40 + i, 0)));
            return room;
        }

        /// <summary>
        /// Destroys the fighters and empties the list, so the next Mob call sees the wave dead.
        /// </summary>
        static void Clear(Room room)
        {
            foreach (var go in room.fightDic) Object.DestroyImmediate(go);
            room.fightDic.Clear();
        }

        /// <summary>
        /// A one-room map like the map json: room 2 of the given type, that many Peas at (30 + i,
        /// 6), and two start positions.
        /// </summary>
        static JsonMap Json(string type, int enemies) => new JsonMap
        {
            id = 83886081, name = "1-1", type = "desert",
            init_position = new List<InitPosition> { new InitPosition { x = 0, y = 0 }, new InitPosition { x = 0, y = -2 } },
            sub_map = new List<SubMapL> { new SubMapL { id = 2, type = type, npc_list = new List<NpcList> { new NpcList {
                tid = Pea, num = enemies, position = Enumerable.Range(0, enemies).Select(i => new Position { x = 30 + i, y = 6 }).ToList() } } } },
        };

        [Theory]
        [InlineData("A", 3, 3, 3)]
        [InlineData("A", 8, 5, 8)]
        [InlineData("A", 20, 5, 12)]
        [InlineData("B", 8, 5, 7)]
        [InlineData("B", 20, 5, 16)]
        [InlineData("E", 1, 1, 1)]
        public void AMapRoomQueuesPartOfItsEnemiesByItsType(string type, int enemies, int min, int max)
        {
            // Queued and unqueued enemies must add up to the total; type A with 20 queues 5 to 12,
            // and rooms of 3 or 1 enemies queue all of them.
            var map = Map1().ToSubMapList(Json(type, enemies), new Map());
            var room = map.subRoomLists[2];
            Assert.InRange(room.standByList.Count, min, max);
            Assert.Equal(enemies, room.standByList.Count + room.npcDic.Count);
            Assert.Contains(map.InitPosition, new[] { Vector2.zero, new Vector2(0, -2) });
        }

        [Fact]
        public void TheJsonTextReaderQueuesNoMoreEnemiesThanARoomOf13Holds()
        {
            // A draw of 15 exceeds the 13 enemies, so this checks that the queue still stays at 12
            // or less, leaving at least one enemy in npcDic.
            Random.InitState(7); // its draw of 5 to 16 for a big room gives 15
            var reader = new GameObject("Json_Text").AddComponent<Json_Text>();
            var room = reader.ToSubMapList(Json("B", 13), new Map()).subRoomLists[2];
            Assert.InRange(room.standByList.Count, 5, 12);
            Assert.Equal(13, room.standByList.Count + room.npcDic.Count);
            Object.DestroyImmediate(reader.gameObject);
        }

        [Theory]
        [InlineData("A", 8, 3, 7)]
        [InlineData("A", 5, 5, 5)]
        [InlineData("A", 3, 1, 2)]
        [InlineData("B", 9, 4, 7)]
        [InlineData("B", 6, 6, 6)]
        [InlineData("C", 2, 1, 1)]
        public void TheFirstWaveSizeDependsOnTheRoomTypeAndSleepsUntilTheRoomIsEntered(string type, int queued, int min, int max)
        {
            // Wave 1 moves part of the queue into fightDic asleep; a type A room sends all of 5
            // but 3 to 7 of 8, and waves moves on to 2.
            var room = QueuedRoom(type, queued);
            Map1().Mob(room, 1);
            Assert.InRange(room.fightDic.Count, min, max);
            Assert.Equal(queued, room.fightDic.Count + room.standByList.Count);
            Assert.All(room.fightDic, go => Assert.False(go.GetComponent<NPCBase>().enabled));
            Assert.Equal((2, true), (room.waves, room.isFirst));
            Clear(room);
        }

        [Fact]
        public void WavesComeFromTheQueueOnlyWhenTheRoomIsEmptyAndTheRewardOnlyAfterTheLast()
        {
            var gm = Map1();
            var room = QueuedRoom("A", 9);
            var map = new GameObject("MapPos");
            var door = new GameObject("door_room_02");
            door.transform.SetParent(new GameObject("Door").transform);
            door.transform.parent.SetParent(new GameObject("map1-1(Clone)").transform);
            door.transform.parent.parent.SetParent(map.transform);
            door.AddComponent<CheckUserIn>();
            var gate = new GameObject("up");
            gate.transform.SetParent(door.transform);
            // Points the static map and room at this room and places a CheckUserIn door under the
            // MapPos path the game uses, before First starts it.
            GameManager.current_map = new Map { subRoomLists = new Dictionary<int, Room> { { 2, room } } };
            GameManager.current_room = room;
            gm.First();
            int waves = 1;
            while (room.standByList.Count > 0)
            {
                int queued = room.standByList.Count, fighting = room.fightDic.Count;
                gm.Mob(room, room.waves);
                Assert.Equal((queued, fighting), (room.standByList.Count, room.fightDic.Count));
                Clear(room);
                // Once the wave is cleared, the next one comes from the queue awake, and the gate
                // stays active, the door shut.
                gm.Mob(room, room.waves);
                Assert.True(room.fightDic.Count > 0 && room.fightDic.Count + room.standByList.Count == queued);
                Assert.All(room.fightDic, go => Assert.True(go.GetComponent<NPCBase>().enabled));
                waves++;
                Engine.RunFrames(20);
                Assert.True(gate.activeSelf);
            }
            Assert.InRange(waves, 2, 4);
            Clear(room);
            // With the queue empty, a cleared room gets only the reward, at its own position, and
            // its gate turns off after 20 frames.
            gm.Mob(room, room.waves);
            Engine.RunFrames(20);
            Assert.Equal(BoxCoin, room.fightDic.Single().GetComponent<NPCBase>().TypeID);
            Assert.Equal(new Vector3(40, 0), room.fightDic[0].transform.position);
            Assert.False(gate.activeSelf);
            Clear(room);
            Object.DestroyImmediate(map);
        }

        [Theory]
        [InlineData(Pea, "2   ", typeof(Pea801))]
        [InlineData(67108882, "Pistol", typeof(Weapon_HandGun))]
        [InlineData(83886081, "map1-1(Clone)", typeof(MapLevel))]
        [InlineData(0, null, null)]
        public void TheTopByteOfATypeIdPicksTheTableAndTheView(int tid, string name, System.Type component)
        {
            // Pea gives a view named from 2 and spaces with Pea801, 67108882 the Pistol, the map
            // json id the map1-1 view, and 0 nothing.
            var go = Map1().ConvertTidToPrefab(new Monster(tid, new Vector2(3, 4)), 2);
            if (name == null)
            {
                Assert.Null(go);
                return;
            }
            Assert.StartsWith(name, go.name);
            Assert.NotNull(go.GetComponent(component));
            Assert.Equal(new Vector3(3, 4), go.transform.position);
            Object.DestroyImmediate(go);
        }
    }
}
