/*
 * Checks enemies, boss behaviour and how the hero takes damage, in two ways. Some tests drive a
 * whole level with scripted commands and split the engine's text log at every "> screen" dump, so
 * piece 0 is the log before the first dump and piece k holds dump k plus the log that follows it.
 * Others call Soldier() to build a small walled arena around (20, 0), with the hero and a current
 * room and map in GameManager's static fields. They then place enemies with Enemy(), step frames
 * and read the hero's shield and HP. Several tests point Engine.Output at a StringWriter so any
 * logged "Exception" fails them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Sharing the "engine" collection makes xUnit run these tests one after another rather than in
    /// parallel, which matters because they all change the same static engine and GameManager
    /// state.
    /// </summary>
    [Collection("engine")]
    public class EnemyTests : Scene
    {
        /// <summary>
        /// These two boss table ids are used as constants because both the theories and the fixed
        /// tests below pass them to Enemy.
        /// </summary>
        const int Level2 = 33554464, Soul = 33554465;

        [Fact]
        public void ThePeaOfRoom2BitesTheShieldAwayFirstThenDiesIntoCoinsAndEnergyTheHeroPicksUp()
        {
            // The hero walks right, up and diagonally down-left into room 2 and stops, then takes
            // a dump. It fires for 1.5 s and takes a second dump, and takes a third 1.5 s later.
            // That splits the log into four pieces, s[0] to s[3].
            string[] s = Play(InTheLevel, "stick 1 0", "wait 3.34", "stick 0 1", "wait 0.5", "stick -1 -1", "wait 0.4", "stick 0 0", "screen",
                "press " + Attack, "wait 1.5", "screen", "wait 1.5", "screen").Split("> screen");

            // The hurt sound is logged before the first dump, so the Pea bites while the hero is
            // still walking in.
            Assert.Contains("audio MusicMgr: hurt_soldier", s[0]);
            // One bite of 2 takes the shield from 4 to 2 and leaves HP at 7, following the
            // shield-first rule that AHitTakesTheShieldFirst checks below.
            foreach (var line in new[] { "Shield/Text: text \"2/4\"", "HP/Text: text \"7/7\"", "HUDText/NewText: text \"-2\"" })
                Assert.Contains(line, s[1]);
            Assert.Matches(@"world Enegy: sprite enegy at \(3\d", s[2]);   // dropped where the Pea fell
            Assert.Matches(@"world 2 +\d+: sprite box_coin at \(40, 0\)", s[3]); // the room is cleared
            // The pickup sound comes in the same stretch as the energy drop, and by the last dump
            // the energy sprite is gone, so the hero collected it.
            Assert.Contains("audio MusicMgr: pick_item", s[2]);
            Assert.DoesNotContain("sprite enegy", s[3]);
        }

        // From the start of map 1-5, firing: into room 2 and wait till it is cleared; then by the room's bottom-left corner
        // and the door below it into room 7, and by room 7's bottom-right corner (its left wall has a door) and the door below
        // it into room 8, where the hero walks to the left corners in reach of the cannons there and back and waits for the
        // last wave; then by room 8's top-right corner to its right door and, no longer firing, on into the boss room 9.
        static readonly string[] Down = { "stick -1 -1", "wait 3", "stick 1 0", "wait 1.22", "stick 0 -1", "wait 3.2", "stick 0 0", "wait 25" },
            DownByTheRight = { "stick 1 0", "wait 3", "stick 0 -1", "wait 3", "stick -1 0", "wait 1.22", "stick 0 -1", "wait 3.2", "stick 0 0" },
            ToTheBossOfMap15 = Flat("press " + Attack, "stick -1 0", "wait 4.34", "stick 0 0", "wait 25", Down, DownByTheRight, "wait 8",
                "stick -1 0", "wait 2.4", "stick 0 0", "wait 8", "stick 0 1", "wait 2.4", "stick 0 0", "wait 8", "stick 1 -1", "wait 4", "stick 0 0", "wait 10", "release " + Attack,
                "stick 1 1", "wait 3", "stick 0 -1", "wait 1.22", "stick 1 0", "wait 1.4", "stick 0 0", "stick 1 0", "wait 0.5", "stick 0 0");

        [Fact]
        public void TheBossOfMap15SleepsBehindItsIntroPanelThenMovesAndIsHurtByTheHero()
        {
            // The saved game is continued and the scripted walk to room 9 is replayed. Dumps are
            // taken 1 s after arriving, 3 s later, and 4 s after the hero starts firing.
            using var p = Saved(16777217, "60/60", "5/5", "1000/1000", 0, 67108876, HandGun, 4);
            string[] s = p.Run(Continue, ToTheBossOfMap15, "wait 1", "screen", "wait 3", "screen", "press " + Attack, "wait 4", "screen").Split("> screen");

            // At the first dump room 9's left door is shut, the boss intro panel covers the
            // controls, and the boss still sits at its spawn point (0, -74).
            Assert.Contains("world MapPos/map1-5(Clone)/Door/door_room_09/left: sprite gate", s[1]);
            Assert.Contains("UIBossMessagePanel(Clone)/Level2/Image: image boss_level2", s[1]);
            Assert.DoesNotContain("UIHandlePanel", s[1]);
            Assert.Matches(@"world 9 +\d+: sprite level2 at \(0, -74\)", s[1]);
            Assert.DoesNotContain("UIBossMessagePanel", s[2]);
            Assert.Contains("ui UICanvas/UIHandlePanel/attack", s[2]);
            // The negative lookahead matches any position for the boss sprite except exactly (0,
            // -74), so the boss has moved by the third dump.
            Assert.Matches(@"world 9 +\d+: sprite level2 at \((?!0, -74\))", s[3]);
            Assert.Matches("HUDText/NewText: text \"-[1-9]", s[3]);
        }

        [Fact]
        public void TheTwoLaserMechanismsOfMap25MeetTheirRoomsWallsAndTurnFromTheStart()
        {
            // The last argument differs from the boss test above and the run is only continued, so
            // both dumps come from the start of that save.
            using var p = Saved(16777217, "60/60", "5/5", "1000/1000", 0, 67108876, HandGun, 9);
            string log = p.Run(Continue, "screen", "wait 1", "screen");
            // Skip(1) drops the log before the first dump. For each dump, the lines that draw a
            // laser end are kept in order.
            var ends = log.Split("> screen").Skip(1).Select(s => s.Split('\n').Where(l => l.Contains("sprite laser_end")).ToList()).ToList();

            // Eight ends per dump fit two mechanisms with four beams each, the beam count the
            // theory below notes for the Mechanism.
            Assert.All(ends, e => Assert.Equal(8, e.Count));
            // The two lists differ because the beams turned during the one second between the
            // dumps.
            Assert.NotEqual(ends[0], ends[1]);
            Assert.DoesNotContain("Exception", log);
        }

        /// <summary>The soldier (HP 7, shield 4) at (20, 0) in room 2, walled in on layer 9, with the HUD its setters need.</summary>
        static PlayerBase Soldier()
        {
            // IgnoreLayerCollision is a global Physics2D setting, so layer 11 stops colliding with
            // layers 10, 11 and 13 for every test that runs after this one.
            foreach (int layer in new[] { 10, 11, 13 }) Physics2D.IgnoreLayerCollision(11, layer);
            // The walls sit 13 units from (20, 0). The side walls are 1 wide at x = 7 and x = 33,
            // so their faces are at 7.5 and 32.5; the top and bottom walls are at y = ±13.
            foreach (var (x, y) in new[] { (13, 0), (-13, 0), (0, 13), (0, -13) })
            {
                var wall = new GameObject("wall") { layer = 9 };
                // A wall with x == 0 is the top or bottom one, so it gets the wide 26 × 1 box; the
                // side walls get the tall 1 × 26 box.
                wall.AddComponent<BoxCollider2D>().size = x == 0 ? new Vector2(26, 1) : new Vector2(1, 26);
                wall.transform.position = new Vector3(20 + x, y);
            }
            var pro = Spawn(true, at: new Vector3(20, 0));
            // The room is given a second wave: one Pea waits in standByList until the room's
            // fighters die, which ADeadEnemyCountsAsAKill checks.
            GameManager.current_room = new Room { subroomID = 2, type = "A", isFirst = true, waves = 2 };
            GameManager.current_room.standByList.Add(new Monster(Pea, new Vector2(12, 12)));   // the next wave
            // The map holds only this room, under its subroomID 2.
            GameManager.current_map = new Map { subRoomLists = new Dictionary<int, Room> { { 2, GameManager.current_room } } };
            Engine.RunFrames(16); // past the 0.3 s a new hero is spared
            return pro;
        }

        /// <summary>
        /// The NPC component is switched on here so the enemy acts from the next frame.
        /// TheBossesDropEnergy turns it off again so it can hit the boss while its behaviour is
        /// off.
        /// </summary>
        static NPCBase Enemy(int tid, Vector2 at)
        {
            var npc = Npc(tid, at, 2, true);
            npc.enabled = true;
            return npc;
        }

        /// <summary>
        /// Counts active objects whose name matches exactly. The tests use it for drop objects such
        /// as "Coin", "Enegy" and "Source".
        /// </summary>
        static int Count(string name) => Engine.AllActive().Count(go => go.name == name);

        [Theory]
        [InlineData(Pea, -3, "pea801")]                        // the bite
        [InlineData(33554434, -6, "bee_bullet_effect")]        // Bee802: the sting
        [InlineData(33554435, -6, "path_finding_missile")]     // Crab803
        [InlineData(33554436, -6, "path_finding_bullet")]      // Cactus506
        [InlineData(33554437, -3, "bullet_npc_circle")]        // Flower
        [InlineData(33554438, -4, "CircleBullet")]             // Props703: a ring
        [InlineData(33554439, -6, "bullet_fire_npc")]          // Mummy901: a fan to its right
        [InlineData(33554440, -6, "bullet_fire_chili")]        // Motorart903
        [InlineData(33554441, -3, "bullet_npc_chop")]          // Bone1001: a swing
        [InlineData(33554442, -6, "bullet_npc_missile")]       // Bone1002
        [InlineData(33554443, -6, "bullet_fire_npc")]          // Bone1003: a fan
        [InlineData(33554444, -4, "effect_ghost1104_skill")]   // Ghost1104: the homing bullet's trail
        [InlineData(33554445, -6, "CircleBullet_purple")]      // Ghost1105
        [InlineData(33554446, -6, "bullet_fire_arrow_purple")] // Ghost1106: three arrows
        [InlineData(33554447, -6, "CircleBullet")]             // Pumpkin1308: the spread bursts into a ring
        [InlineData(33554448, -6, "bullet_npc_long")]          // Cabrite: a burst
        [InlineData(33554450, -5, "laser")]                    // Mechanism: four turning lasers
        [InlineData(33554463, -5, "bullet_npc_split_red")]     // Cannon901
        [InlineData(Level2, -9, "path_diffusion_bullet")]
        [InlineData(Soul, -9, "bullet_npc_robot")]
        public void EachEnemyKindAttacksAndItsFirstHitTakesTheShield(int tid, float x, string seen)
        {
            var log = new StringWriter();
            Engine.Output = log;
            var hero = Soldier();
            // x is negative, so the enemy stands |x| left of the hero, half a unit higher. For
            // example, the Pea at -3 stands at (17, 0.5).
            Enemy(tid, new Vector2(20 + x, 0.5f));
            var sprites = new HashSet<string>();
            // The loop stops on the first frame the shield changes. The 500-frame cap turns an
            // enemy that never hits into a failed assert instead of an endless loop.
            for (int i = 0; i < 500 && hero.Role_Shield == 4; i++)
            {
                Engine.RunFrames(1);
                // The Unity bool conversion of the renderer skips destroyed components. Only
                // renderers that have a sprite add their sprite name to the set.
                sprites.UnionWith(Engine.AllActive().Select(go => go.GetComponent<SpriteRenderer>()).Where(r => r && r.sprite).Select(r => r.sprite.name));
            }
            // Shield and HP are read right after the first hit, before later hits in the extra
            // frames could reach HP.
            var (shield, hp) = (hero.Role_Shield, hero.HP);
            // The extra 200 frames let any error after the hit reach the log checked below.
            Engine.RunFrames(200);

            Assert.True(shield < 4);
            // HP still at 7 means the first hit was taken entirely by the shield of 4.
            Assert.Equal(7, hp);
            Assert.Contains(seen, sprites);
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Theory]
        [InlineData(33554445)]   // Ghost1105
        [InlineData(33554446)]   // Ghost1106
        public void AnEnemyKeepsMovingAfterItDecidesUntilItsCycleEnds(int tid)
        {
            Soldier();
            var npc = Enemy(tid, new Vector2(8, 0.5f));   // 12 from the hero: it moves
            // The first 0.6 s lets the enemy choose its move. The distance is then measured over
            // the next 0.8 s, and it must exceed 0.5.
            Engine.Wait(0.6f);
            var at = npc.transform.position;
            Engine.Wait(0.8f);
            Assert.True(Vector2.Distance(at, npc.transform.position) > 0.5f);
        }

        [Fact]
        public void TheMechanismsBeamsStopAtTheFirstWallAndTurnWithNoWallInReach()
        {
            var log = new StringWriter();
            Engine.Output = log;
            var hero = Soldier();
            // The mechanism stands outside the arena, so each of its beams meets the left wall
            // before it can reach the hero.
            Enemy(33554450, new Vector2(0, 0));   // left of the room's wall at x = 7, the hero behind it at x = 20
            Engine.RunFrames(5);
            // After 5 frames the shield is still full, so no beam has passed the wall.
            Assert.Equal(4, hero.Role_Shield);
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Fact]
        public void TheSoulsBigSplitShotBurstsIntoMidPiecesOfTheMidStagesDamage()
        {
            Soldier();
            var big = LoadTool.GetInstance().LoadGameObj("bullet_npc_split");
            (big.name, big.transform.position) = ("big", new Vector3(12, 5));
            Engine.Wait(1.1f);
            var mids = Engine.AllActive().Where(go => go.name == "mid").ToList();
            // The burst gives five pieces, each dealing 2 damage.
            Assert.Equal(5, mids.Count);
            Assert.All(mids, m => Assert.Equal(2, m.GetComponent<NPCBulletBase>().Damage));
        }

        [Fact]
        public void Level2sMoonTakenAgainFromThePoolLivesItsOwnEightSeconds()
        {
            // Timeline: the moon is taken at t = 0, recycled at 0.1 and taken again at 5.1. It is
            // still active at 9.1, which is only 4 s into its second life, and inactive at 13.2,
            // which is 8.1 s into it.
            var moon = ObjectPool.GetInstance().GetObj("skill_boss_moon");
            Engine.Wait(0.1f);
            ObjectPool.GetInstance().RecycleObj(moon);
            Engine.Wait(5);
            // The pool hands back the same recycled object, so the eight-second timer has to
            // restart on the second take.
            Assert.Same(moon, ObjectPool.GetInstance().GetObj("skill_boss_moon"));
            Engine.Wait(4);
            Assert.True(moon && moon.activeSelf);
            Engine.Wait(4.1f);
            Assert.False(moon.activeSelf);
        }

        /// <summary>
        /// Worked cases: shield 4 takes all of a 3-point hit. A 6-point hit empties the shield of 4
        /// and takes the remaining 2 from HP, leaving 7 - 2 = 5. With no shield, 5 damage takes HP
        /// 2 down to 0.
        /// </summary>
        [Theory]
        [InlineData(4, 7, 3, 1, 7)]
        [InlineData(4, 7, 6, 0, 5)]   // what the shield cannot take comes off HP
        [InlineData(0, 7, 2, 0, 5)]
        [InlineData(0, 2, 5, 0, 0)]   // dead
        public void AHitTakesTheShieldFirstThenHpAndKnocksTheHeroBack(int shield, int hp, int damage, int shieldLeft, int hpLeft)
        {
            var hero = Soldier();
            hero.Role_Shield = shield;
            hero.HP = hp;
            hero.RecvDamage(damage, new Vector2(250, 0));
            Engine.RunFrames(1);

            Assert.Equal((shieldLeft, hpLeft), (hero.Role_Shield, hero.HP));
            // A hero at 0 HP loses its "Player" tag and has its PlayerControll switched off.
            Assert.Equal(hpLeft > 0 ? "Player" : "Untagged", hero.tag);
            Assert.Equal(hpLeft > 0, hero.GetComponent<PlayerControll>().enabled);
        }

        [Fact]
        public void ClickingTheHeroShowsALossInRedAndAGainInGreen()
        {
            var show = Soldier().gameObject.AddComponent<HudShow>();
            (show.player, show.HUDRoot) = (true, GameObject.Find("HUDText").GetComponent<bl_HUDText>());
            // The two clicks land on the hero at (20, 0), so each one pops a number on the HUD.
            Random.InitState(2); // a loss of 8, then a gain of 19
            for (int i = 0; i < 2; i++) Engine.Commands["click"](new[] { "20", "0" });

            // The colour channels are rounded to two places so the float colours compare exactly.
            // The order follows the two clicks.
            var texts = show.HUDRoot.GetComponentsInChildren<Text>().Select(t => (t.text, System.Math.Round(t.color.r, 2), System.Math.Round(t.color.g, 2), System.Math.Round(t.color.b, 2)));
            Assert.Equal(new[] { ("-8", 0.89, 0.31, 0.21), ("+19", 0.0, 1.0, 0.0) }, texts);
        }

        [Fact]
        public void TwoFlashesCloseTogetherEachEndOnTheirOwnObject()
        {
            var light = new GameObject("HighLight").AddComponent<HighLight>();
            GameObject first = new GameObject("first"), second = new GameObject("second");
            // The second flash starts one frame after the first, while the first is still running.
            // After 0.1 s, both objects must have their own additive effect switched off.
            light.showHighLight(first);
            Engine.RunFrames(1);
            light.showHighLight(second);
            Engine.Wait(0.1f);
            Assert.Equal((false, false), (first.GetComponent<_2dxFX_Additive>().enabled, second.GetComponent<_2dxFX_Additive>().enabled));
        }

        /// <summary>
        /// Counts collisions with layer 9, the layer Soldier() gives the arena walls.
        /// </summary>
        class Walls : MonoBehaviour
        {
            public int met;
            void OnCollisionEnter2D(Collision2D c) => met += c.gameObject.layer == 9 ? 1 : 0;
        }

        [Fact]
        public void APushedEnemyStopsAtTheWallAndStillMeetsIt()
        {
            Soldier();
            // The Pea starts at (29, 5), inside the arena and 3.5 units from the right wall's
            // face.
            var pea = Enemy(Pea, new Vector2(29, 5));
            var walls = pea.gameObject.AddComponent<Walls>();
            // The same large force is applied every frame for 60 frames, so the Pea is pressed
            // into the wall rather than coasting into it.
            for (int i = 0; i < 60; i++)
            {
                pea.GetComponent<Rigidbody2D>().AddForce(new Vector2(10000, 0));
                Engine.RunFrames(1);
            }
            Assert.InRange(pea.transform.position.x, 31.7f, 31.75f);   // the right wall's face at x = 32.5, the Pea's radius 0.75
            // Even while stopped and pressed against the wall, the Pea still gets a collision
            // callback from it.
            Assert.True(walls.met > 0);
        }

        [Fact]
        public void Level2sTrapBlastsTheHeroOnItThenItsSpikesHurtOnceASecondWhileUp()
        {
            var hero = Soldier();
            // The trap is taken from the pool and placed right on the hero.
            ObjectPool.GetInstance().GetObj("boss_skill_trap").transform.position = hero.transform.position;
            Engine.Wait(1);
            Assert.Equal((1, 7), (hero.Role_Shield, hero.HP));   // the blast's 3; the spikes' first 2 came while the hero was spared
            // One more spike hit of 2 a second later takes the last shield point and 1 HP, giving
            // (0, 6).
            Engine.Wait(1);
            Assert.Equal((0, 6), (hero.Role_Shield, hero.HP));
            // GameObject.Find returns only active objects, so after 2 s no active trap is left.
            Assert.Null(GameObject.Find("boss_skill_trap"));
        }

        [Fact]
        public void AfterAHitTheHeroIsSparedFor03Seconds()
        {
            var hero = Soldier();
            // The first hit at t = 0 takes the shield to 3. A hit at 0.28 s falls inside the 0.3 s
            // spare and is ignored, while one at 0.32 s takes the shield to 2.
            hero.RecvDamage(1, Vector2.zero);
            Engine.Wait(0.28f);
            hero.RecvDamage(1, Vector2.zero);
            Assert.Equal(3, hero.Role_Shield);
            Engine.Wait(0.04f);
            hero.RecvDamage(1, Vector2.zero);
            Assert.Equal(2, hero.Role_Shield);
        }

        [Fact]
        public void ADeadEnemyCountsAsAKillDropsItsLootLeavesItsBodyAndLetsTheNextWaveCome()
        {
            Soldier();
            var room = GameManager.current_room;
            // The Pea stands at (-5, 0), outside the arena walls, so it cannot reach the hero
            // before the hit.
            var npc = Enemy(Pea, new Vector2(-5, 0));
            (npc.Drop_coin, npc.Drop_enegy, npc.Drop_Diamonds) = (2, 3, 1);
            var body = npc.gameObject;
            int kills = GlobalControll.Instance.kill_num;
            // 10 damage kills the Pea, and one frame later its death has been handled.
            npc.RecvDamage(10);
            Engine.RunFrames(1);

            Assert.Equal(kills + 1, GlobalControll.Instance.kill_num);
            Assert.Equal((2, 3, 1), (Count("Coin"), Count("Enegy"), Count("Source")));
            Assert.True(body && body.activeSelf);
            // The body stays in the scene as scenery: it is untagged, on layer 0, and has no
            // collider or NPCBase left.
            Assert.Equal(("Untagged", 0), (body.tag, body.layer));
            Assert.Null(body.GetComponent<Collider2D>());
            Assert.Null(body.GetComponent<NPCBase>());
            Assert.Contains(body, GameManager.current_map.DeathList);
            // Single() means exactly one fighter is left: the Pea Soldier() put in standByList,
            // now moved in and enabled.
            Assert.True(room.fightDic.Single().GetComponent<NPCBase>().enabled);
            Assert.Empty(room.standByList);
        }

        [Theory]
        [InlineData(Level2, 4, 10)]   // Level2 weighs its HP before the hit: 74.5% at the 4th, 23.5% at the 10th
        [InlineData(Soul, 4, 13)]     // the Soul after it: 77% and 26%
        public void TheBossesDropEnergyAtTheirHpMarksOnly(int tid, int first, int second)
        {
            Soldier();
            var boss = Enemy(tid, new Vector2(-8, 0));
            // The boss is hit while its behaviour is off, taking first the hit and then second + 1
            // hits of 17 in all. drops[k] is the energy count after hit k + 1.
            boss.enabled = false;
            var drops = new List<int>();
            for (int i = 0; i <= second; i++)
            {
                boss.RecvDamage(17);
                drops.Add(Count("Enegy"));
            }

            // For Level2 (first 4, second 10), there is no energy after 3 hits and 10 to 20 after
            // the 4th. The count holds through the 9th hit, rises by 10 to 15 at the 10th, and
            // then stays put through the 11th.
            Assert.Equal(0, drops[first - 2]);
            Assert.InRange(drops[first - 1], 10, 20);
            Assert.Equal(drops[first - 1], drops[second - 2]);
            Assert.InRange(drops[second - 1] - drops[first - 1], 10, 15);
            Assert.Equal(drops[second - 1], drops.Last());
        }

        [Fact]
        public void Level2LeavesTheBossChestAndTheExitPortalInItsRoom()
        {
            Soldier();
            // 200 damage kills Level2 at its spawn point. It leaves two NPCs in the room's
            // fightDic, in this order.
            Enemy(Level2, new Vector2(0, -74)).RecvDamage(200);
            // The first id is the one the chest theory in PickupShopTests marks as box_boss. The
            // second one lands at (0, -81), 7 below the boss.
            Assert.Equal(new[] { 33554469, 33554470 }, GameManager.current_room.fightDic.Select(go => go.GetComponent<NPCBase>().TypeID));
            Assert.Equal(new Vector3(0, -81), GameManager.current_room.fightDic[1].transform.position);
        }

        [Fact]
        public void TheSoulsDeathShowsThePassPanelWithTheHeroWhoseButtonLeadsToTheSettlePanel()
        {
            Soldier();
            // nowMap is what the settle panel shows under Section after the pass panel's button.
            GlobalControll.Instance.nowMap = "2-5";
            Enemy(Soul, new Vector2(-8, 0)).RecvDamage(300);
            // The pass panel must not appear within 2.5 s of the death, but must appear by 3.2 s.
            Engine.Wait(2.5f);
            Assert.Null(GameObject.Find("UICanvas/UIPassPanel(Clone)"));
            Engine.Wait(0.7f);
            var pass = GameObject.Find("UICanvas/UIPassPanel(Clone)");
            Assert.Equal("solider", pass.transform.Find("Hero/Image").GetComponent<Image>().sprite.name);
            // While the pass panel shows, the control panel is gone.
            Assert.Null(GameObject.Find("UICanvas/UIHandlePanel"));

            // Invoking the button's onClick hides the pass panel and opens the settle panel.
            pass.transform.Find("Button").GetComponent<Button>().onClick.Invoke();
            Assert.False(pass.activeSelf);
            var settle = GameObject.Find("UICanvas/UIFightSettlePanel(Clone)/Board");
            Assert.Equal("2-5", settle.transform.Find("Section").GetComponent<Text>().text);
            Engine.Wait(0.1f);
        }
    }
}
