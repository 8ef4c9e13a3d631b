/*
 * Tests drive the game engine through the `Scene` helpers to check how weapons fire, spend energy
 * and hurt enemies, and how the hero moves and aims. Some tests script whole play sessions with
 * `Play` and split the transcript on "> screen", so `screens[0]` is the output before the first
 * dump. Others build a soldier, a weapon and an enemy directly, then step frames and read state.
 * `Soldier`, `Equip` and `Enemy` set up the shared scene pieces, and `Hits` records which
 * colliders reached an enemy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class WeaponTests : Scene
    {
        /// <summary>
        /// Takes the text inside the parentheses after the hero's idle sprite, such as "9, 0"; if
        /// nothing matches, the group value is an empty string.
        /// </summary>
        static string Hero(string screen) => Regex.Match(screen, @"world \d+: sprite dabing_idle at \(([^)]*)\)").Groups[1].Value;

        [Fact]
        public void TheStickRunsTheHeroUntilLetGoOrUntilAWallOfTheRoom()
        {
            string[] screens = Play(InTheLevel, "stick 1 0", "wait 1", "screen", "stick 0 0", "wait 0.5", "screen", "wait 0.5", "screen",
                "stick -1 0", "wait 3", "screen").Split("> screen");
            Assert.Equal("9, 0", Hero(screens[1]));
            // After the stick is let go the hero may drift a little past 9, so only the leading
            // "9." is fixed here; the next assertion checks that he has then stopped.
            Assert.StartsWith("9.", Hero(screens[2]));
            Assert.Equal(Hero(screens[2]), Hero(screens[3]));
            Assert.Equal("-11, 0", Hero(screens[4]));   // room 1's left wall at x = -13 (its face at -12.5), the hero's radius 1.5
        }

        [Fact]
        public void HoldingAttackNearTheEnemyShootsItDeadAndSpendsEnergyUntilTheNoticeShows()
        {
            // Walking right for 3.5 s brings the hero near the enemy, and attack stays pressed
            // through 87.5 s of waiting so the energy can run out.
            string[] screens = Play(InTheLevel, "stick 1 0", "wait 3.5", "stick 0 0", "press " + Attack, "wait 1.5", "screen", "wait 1", "screen",
                "wait 85", "screen", "release " + Attack).Split("> screen");
            // Counts the shot sounds heard before the first dump; that text is printed on failure.
            int shots = Regex.Matches(screens[0], "audio MusicMgr: ShotgunWeapons307").Count;
            Assert.True(shots >= 3, screens[1]);
            // Each shot costs one energy, so after three shots the counter reads "197/200".
            Assert.Contains($"Energy/Text: text \"{200 - shots}/200\"", screens[1]);
            Assert.Contains("HUDText/NewText: text \"-3\"", screens[1]);
            Assert.Contains("HUDText/NewText: text \"-9\"", screens[1]);
            Assert.Contains("HUDText/NewText: text \"-3\"", screens[2]); // the fourth hit: its HP of 10 is gone
            // Keeps the enemy's sprite line from the second dump so a later dump can show the body
            // has not moved.
            string pea = Regex.Match(screens[2], @"sprite pea801 at \(.*\)").Value;
            Assert.Contains(pea, screens[3]);                          // the body lies still
            Assert.DoesNotContain("HUDText/NewText", screens[3]);
            Assert.Contains("Energy/Text: text \"0/200\"", screens[3]);
            Assert.Contains("UIEnergyLackPanel(Clone)/Text: text \"能量不足\"", screens[3]);
        }

        /// <summary>
        /// Attached to an enemy to record the name of each collider that enters its trigger,
        /// including repeats, which is why callers apply `Distinct`.
        /// </summary>
        class Hits : MonoBehaviour
        {
            public readonly List<string> by = new List<string>();
            void OnTriggerEnter2D(Collider2D c) => by.Add(c.name);
        }

        /// <summary>The soldier (speed 4, energy 200) in room 2 of a level, with the HUD its setters need.</summary>
        static PlayerControll Soldier()
        {
            var pro = Spawn();
            pro.Role_Speed = 4;
            return Enter(pro);
        }

        /// <summary>
        /// Builds the weapon from its table id at (-20, 0), runs one frame before the hero picks it
        /// up, then lets 60 more frames pass.
        /// </summary>
        static WeaponBase Equip(PlayerControll hero, int id)
        {
            var weapon = Manager.ConvertTidToPrefab(new Monster(id, new Vector2(-20, 0)), 2).GetComponent<WeaponBase>();
            Engine.RunFrames(1);
            hero.PickUpWeapon(weapon);
            Engine.RunFrames(60);
            return weapon;
        }

        /// <summary>
        /// The default HP of 1000 is more than any one volley does, so the loss can be read back as
        /// damage.
        /// </summary>
        static NPCBase Enemy(Vector2 at, int room, int hp = 1000)
        {
            var npc = Npc(Pea, at, room);
            npc.HP = hp;
            return npc;
        }

        [Theory]
        [InlineData(67108865, "bullet_player_short", 6)]            // AK: a burst of two
        [InlineData(67108866, "bullet_player_fire", 3)]             // Revolver
        [InlineData(67108867, "bullet_player_circle(Clone)", 15)]   // five pellets
        [InlineData(67108868, "bullet_player_long", 9)]             // a burst of three
        [InlineData(67108869, "bullet_player_long", 5)]
        [InlineData(67108870, "bullet_player_blue", 8)]             // two homing shots at +-40 degrees
        [InlineData(67108871, "bullet_player_short", 5)]
        [InlineData(67108872, "bullet_player_skull", 8)]
        [InlineData(67108873, "bullet_player_green01", 4)]
        [InlineData(67108874, "bullet_player_fish", 9)]
        [InlineData(67108875, "bullet_player_darts", 6)]
        [InlineData(67108876, "bullet_player_shark", 7)]
        [InlineData(67108877, "bullet_player_green03(Clone)", 15)]  // five
        [InlineData(67108878, "bullet_player_hunter(Clone)", 20)]
        [InlineData(67108879, "bullet_player_rocket", 16)]          // the rocket's blast does the damage
        [InlineData(67108880, "bullet_player_shate(Clone)", 25)]
        [InlineData(67108881, "chop_effect", 8)]                    // the knife's swing
        [InlineData(HandGun, "bullet_fire_player", 3)]              // a gun found in a room has its table damage
        [InlineData(67108883, "hit", 12)]                           // the spear's thrust goes out and back through
        [InlineData(67108884, "bullet_fire_npc", 0)]                // the wand swings out enemy bullets
        public void EachWeaponOfTheTableFiresAsItsCodeSays(int id, string hitBy, int damage)
        {
            // The enemy is 2.5 units right of the hero and kinematic, so hits do not push it out
            // of range.
            var hero = Soldier();
            var npc = Enemy(new Vector2(2.5f, 0), 2);
            npc.GetComponent<Rigidbody2D>().isKinematic = true;
            var weapon = Equip(hero, id);
            // A crit rate of -1 means no shot crits, so `damage` is the plain total; the crit test
            // below uses the same value for its "no crit" rows.
            weapon.Weapon_CritRate = -1;
            var hits = npc.gameObject.AddComponent<Hits>();

            hero.Fire(0, 0);
            Engine.RunFrames(30);

            // Exactly one kind of object may hit the enemy, however many times it does, as with
            // the five pellets.
            Assert.Equal(new[] { hitBy }, hits.by.Distinct());
            // After 30 frames, HP has dropped by the volley's total and energy by a single shot's
            // cost.
            Assert.Equal((1000 - damage, 200 - weapon.Weapon_EnegyCon), (npc.HP, hero.GetComponent<PlayerBase>().Role_Enegy));
        }

        [Theory]
        [InlineData(HandGun, 3)]   // 0.4 s between shots
        public void HoldingAttackShootsAtTheWeaponsRate(int id, int shots)
        {
            // Fire is called on each of 50 frames; at 0.4 s between shots, the row expects only 3
            // shots to go off.
            var hero = Soldier();
            var weapon = Equip(hero, id);
            for (int i = 0; i < 50; i++) { hero.Fire(0, 0); Engine.RunFrames(1); }
            Assert.Equal(200 - shots * weapon.Weapon_EnegyCon, hero.GetComponent<PlayerBase>().Role_Enegy);
        }

        /// <summary>
        /// Counts `FireEnd` calls so the test can tell when the weapon's fire was ended.
        /// </summary>
        class Sniper : WeaponBase
        {
            public int ends;
            public override void FireEnd() { ends++; }
        }

        [Fact]
        public void HoldingAttackEndsTheWeaponsFireOnlyWhenLetGo()
        {
            _ = GlobalControll.Instance; // the message managers
            var hero = Enter(Spawn(true)).GetComponent<PlayerBase>();
            var sniper = new GameObject("sniper", typeof(Sniper)).GetComponent<Sniper>();
            sniper.Weapon_Style = WeaponType.closeAttack;
            hero.role_current_weapon = sniper;
            // The input commands are called directly, and `held` is read before release so only
            // the release can account for the single `FireEnd`.
            Engine.Commands["press"](new[] { Attack });
            Engine.RunFrames(10);
            int held = sniper.ends;
            Engine.Commands["release"](new[] { Attack });
            Assert.Equal((0, 1), (held, sniper.ends));
        }

        [Fact]
        public void TheRecoilKicksTheWeaponBackFromWhereItIsAndReturns()
        {
            // The recoil is measured from (10, 2): after 0.5 s x is back 0.05 at 9.95, and after 1
            // s it is at 10 again, to three decimals.
            var weapon = new GameObject("weapon").AddComponent<DoWeapon>();
            weapon.transform.position = new Vector3(10, 2);
            weapon.DoMoveWeapon();
            Engine.Wait(0.5f);
            Assert.Equal(9.95f, weapon.transform.position.x, 3);
            Engine.Wait(0.5f);
            Assert.Equal(10f, weapon.transform.position.x, 3);
        }

        [Theory]
        [InlineData(HandGun, 1, true)]
        [InlineData(HandGun, 0, false)]
        [InlineData(67108881, 0, true)]   // the knife costs nothing
        public void AShotNeedsTheWeaponsEnergyElseTheNoticeShows(int id, int energy, bool fires)
        {
            var hero = Soldier();
            var weapon = Equip(hero, id);
            hero.GetComponent<PlayerBase>().Role_Enegy = energy;
            // A change in `timer` shows that the weapon fired.
            float last = weapon.timer;
            hero.Fire(0, 0);
            Engine.RunFrames(1);
            var notice = GameObject.Find("UICanvas/UIEnergyLackPanel(Clone)");
            // Firing and the notice exclude each other: with 1 energy the handgun fires, with 0
            // the notice shows, and the knife fires at 0.
            Assert.Equal((fires, !fires), (weapon.timer != last, notice != null));
            Assert.Equal(fires ? energy - weapon.Weapon_EnegyCon : energy, hero.GetComponent<PlayerBase>().Role_Enegy);
            if (!fires) Assert.Equal("能量不足", notice.GetComponentsInChildren<Text>().First().text);
        }

        [Theory]
        [InlineData(100, 2, 100, 15)]  // a crit hits for 1.5 times, pushes and shows the number
        [InlineData(-1, 2, 100, 10)]
        [InlineData(100, 3, 100, 0)]   // enemies of another room are not hurt
        [InlineData(-1, 2, 10, 10)]    // HP runs out: the enemy dies
        public void APlayerBulletHurtsOnlyEnemiesOfTheCurrentRoom(float critRate, int room, int hp, int loss)
        {
            Soldier();
            var npc = Enemy(new Vector2(10, 0), room, hp);
            // The pooled bullet is placed at 9.5, overlapping the enemy at 10, so it hits within
            // the two frames run.
            var bullet = ObjectPool.GetInstance().GetObj("bullet_fire_player").GetComponent<PlayerBulletBase>();
            bullet.Damage = 10;
            bullet.CritRate = critRate;
            bullet.transform.position = new Vector3(9.5f, 0);
            Engine.RunFrames(2);

            // With damage 10, a sure crit (rate 100) takes 15, no crit takes 10, and an enemy in
            // room 3 loses nothing.
            Assert.Equal(hp - loss, npc.HP);
            // A hurt enemy has either been pushed right or no longer has a rigidbody.
            Assert.Equal(loss > 0, npc.GetComponent<Rigidbody2D>() == null || npc.GetComponent<Rigidbody2D>().velocity.x > 0);
            Assert.Equal(loss > 0 ? new[] { "-" + loss } : new string[0], GameObject.Find("HUDText").GetComponentsInChildren<Text>().Select(t => t.text));
            // An enemy whose HP is used up loses its "NPC" tag.
            Assert.Equal(hp == loss ? "Untagged" : "NPC", npc.tag);
        }

        [Theory]
        [InlineData(1, 0, 9, false, "left")]
        [InlineData(-1, 0, -9, true, "right")]
        [InlineData(0, 0, 0, false, null)]
        public void TheHeroRunsAndFacesWhereTheStickPoints(float x, float y, float speed, bool flipped, string shown)
        {
            var hero = Soldier();
            hero.PlayerMove(new Vector2(x, y));
            Assert.Equal(new Vector2(speed, 0), hero.GetComponent<Rigidbody2D>().velocity);
            Assert.Equal(flipped, hero.GetComponent<SpriteRenderer>().flipX);
            // At most one of the "left" and "right" children is active; with a still stick neither
            // is, giving null.
            Assert.Equal(shown, new[] { "left", "right" }.SingleOrDefault(n => hero.transform.Find(n).gameObject.activeSelf));
            // The gun child turns to 180 degrees when the stick points left.
            Assert.Equal(x < 0 ? 180 : 0, hero.transform.GetChild(0).eulerAngles.z, 1);
        }

        [Theory]
        [InlineData(false, 45)]
        [InlineData(true, 180)]
        public void TheGunTurnsToTheNearestEnemyInSight(bool wallBetween, float angle)
        {
            // From the gun, the enemy at (4, 4) is about 5.7 away at 45 degrees, and the one at
            // (-8, 0) is 8 away at 180, so the nearer one is picked.
            var hero = Soldier();
            Vector3 gun = hero.transform.GetChild(0).position;
            Enemy(gun + new Vector3(4, 4), 2);
            Enemy(gun + new Vector3(-8, 0), 2);
            if (wallBetween)
            {
                // A unit box on layer 9 at (2, 2) lies on the line to the nearer enemy and blocks
                // it, so the gun turns to the farther one at 180 degrees.
                var wall = new GameObject("Wall") { layer = 9 };
                wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
                wall.transform.position = gun + new Vector3(2, 2);
            }
            Engine.RunFrames(1);
            Assert.Equal(angle, hero.transform.GetChild(0).eulerAngles.z, 1);
        }
    }
}
