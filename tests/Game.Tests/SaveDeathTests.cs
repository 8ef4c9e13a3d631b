/*
 * Checks saving, continuing and dying in two ways. Some tests drive the built program through
 * Player with a command script, split its output on "> screen" (index 1 is the first dump, index 2
 * the next, and so on), and read the JSON files left in the data folder. The others build a hero
 * in this process with the Shared helpers and call GlobalControll's save, archive and settle
 * methods directly. Because they share the engine's static state, they run in the "engine"
 * collection, and Scene.Dispose tears the scene down after each one.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using X.Tools;
using X.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class SaveDeathTests : Scene
    {
        /// <summary>
        /// Soldier is the role_type that Spawn gives every in-process hero, so saves made from a
        /// spawned hero report Soldier even when Rabbit was saved before.
        /// </summary>
        const int Soldier = 16777217, Rabbit = 16777220;
        /// <summary>
        /// Path prefixes; a button or text name is appended to each.
        /// </summary>
        const string Rebirth = "UICanvas/UIRebirthPanel(Clone)/Dialog/", Settle = "UICanvas/UIFightSettlePanel(Clone)/Board/";

        [Fact]
        public void TheExitPortalBuildsMap12BehindTheCutPanelAndSavesTheRunForContinue()
        {
            // Both Run calls share this DataPath, so the second run starts from what the first one
            // saved; disposal deletes the folder.
            using var p = new Player();
            // A new soldier enters map 1-1, clears room 2 (one Pea801), walks down into the exit room 5 and stands on the portal.
            string[] s = p.Run(InTheLevel, ToRoom2, "press " + Attack, "wait 4", "release " + Attack, "wait 1", "stick 0 -1", "wait 4.4", "stick 0 0",
                "press " + Attack, "release " + Attack, "wait 0.5", "screen", "wait 4", "press " + Attack, "wait 0.3", "release " + Attack, "screen").Split("> screen");
            // A second run into the same data folder must offer OldGame on the login panel, which
            // shows that the first run left a saved run behind.
            string again = p.Run("tap " + Login + "Button", "screen");

            // s[1] is taken on the portal while map 1-2 loads: map 1-1 and its coin box must be
            // gone, and the slider must show a value of at least 0.1 but not yet 1.
            Assert.Contains("world MapPos/map1-2(Clone): sprite map1-2 at (0, 0)", s[1]);
            Assert.DoesNotContain("map1-1", s[1]);
            Assert.DoesNotContain("box_coin at (40, 0)", s[1]);
            Assert.Matches(@"world 6 +\d+: sprite portal at \(80, 80\)", s[1]);
            Assert.Contains("UICutPanel(Clone)/soldier: image cut_soldier", s[1]);
            Assert.Matches(@"UICutPanel\(Clone\)/Slider: slider 0\.[1-9]", s[1]);
            // Four seconds later the cut panel is gone, and the held attack has put a player
            // bullet into map 1-2.
            Assert.DoesNotContain("UICutPanel", s[2]);
            Assert.Contains("map1-2(Clone)", s[2]);
            Assert.Contains("sprite bullet_fire_player", s[2]);
            // Shooting spends energy, so the expected value is read from the HUD in s[1] rather
            // than fixed. If the text is missing, the empty group makes the next Matches fail.
            string energy = Regex.Match(s[1], @"Energy/Text: text ""(\d+)/200""").Groups[1].Value;
            // map_level holds a map index: "1" is map 1-2 here, just as Saved(..., map: 2) leads
            // to map1-3 below. The kill count is 1 for the one Pea, and the new soldier carries
            // only the handgun, so the other slot is 0.
            Assert.Contains("\"map_level\":\"1\"", p.Read("mapData.json"));
            Assert.Matches($"\"role_type\":{Soldier},.*\"role_hp\":7,.*\"role_enegy\":{energy},.*\"role_kill\":1", p.Read("playerData.json"));
            Assert.Contains($"\"role_current_weapon\":{HandGun},\"role_unequiped_weapon\":0", p.Read("propData.json"));
            Assert.Contains(Login + "OldGame: button", again);
        }

        [Fact]
        public void ContinueResumesTheSavedHeroWithItsStatsAndBothWeaponsOnTheSavedMap()
        {
            // Rabbit with HP 3/5, shield 1/4, energy 150/250, 42 coins, the AK in hand and the
            // handgun stowed, map index 2 and 900 sources.
            using var p = Saved(Rabbit, "3/5", "1/4", "150/250", 42, AK, HandGun, 2, 900);
            string[] s = p.Run("tap " + Login + "Button", "screen", "tap " + Login + "OldGame", "wait 6", "screen",
                "tap UICanvas/UIHandlePanel/ExchangeButton", "screen").Split("> screen");

            // s[1] is taken before OldGame is tapped. Because the save is archived, the login
            // panel shows OldGame instead of NewGame.
            Assert.Contains(Login + "OldGame: button", s[1]);
            Assert.DoesNotContain("NewGame", s[1]);
            Assert.Contains("world MapPos/map1-3(Clone): sprite map1-3", s[2]);
            Assert.Matches(@"world \d+: sprite tuzi_idle at \(0, 0\)", s[2]);
            foreach (var line in new[] { "HP/Text: text \"3/5\"", "Shield/Text: text \"1/4\"", "Energy/Text: text \"150/250\"",
                "Coin/Text: text \"42\"", "YuanText: text \"900\"", "WeaponImage: image weapon_ak", "WeaponText: text \"2\"" })
                Assert.Contains(line, s[2]);
            // After ExchangeButton, the handgun becomes the weapon shown.
            Assert.Contains("WeaponImage: image weapon_handgun", s[3]);
            Assert.Contains("WeaponText: text \"1\"", s[3]);
        }

        // The saved soldier has 1 HP and no shield; the Pea801 of room 2 of map 1-1 shoots him dead.
        [Theory]
        [InlineData("Sure", 900, "400")]
        [InlineData("AD", 900, "900")]
        [InlineData("Sure", 499, null)]
        [InlineData("Cancel", 900, null)]
        public void DeathCountsDownThenRevivesFor500SourcesOrAnAdOrSettlesAndGoesBackToTheHall(string button, int sources, string left)
        {
            // A left value of null means the run ends in settlement: either 499 sources cannot pay
            // for Sure, or Cancel was chosen. Otherwise left is the balance after reviving: 900 -
            // 500 = 400 for Sure, and 900 unchanged for an ad.
            using var p = Saved(Soldier, "1/7", "0/4", "150/200", 42, HandGun, 0, 0, sources);
            // Map index 0 continues into 1-1. After 7 s the hero is dead: s[1] and s[2] show the
            // countdown one second apart, s[3] comes after the button, and s[4] is the login panel
            // after Back.
            string output = p.Run(Continue, ToRoom2, "wait 7", "screen", "wait 1", "screen", "tap " + Rebirth + button, "wait 0.5", "screen",
                "tap " + Settle + "Back", "wait 1", "tap " + Login + "Button", "screen");
            string[] s = output.Split("> screen");

            // Take(3).Skip(1) keeps s[1] and s[2]. The two countdowns must start at 10 or less and
            // fall by exactly one over the 1 s wait, for example 8 and then 7.
            var count = s.Take(3).Skip(1).Select(x => int.Parse(Regex.Match(x, Regex.Escape(Rebirth) + @"CountDown: text "" \((\d+)S\)""").Groups[1].Value)).ToArray();
            Assert.True(count[0] <= 10 && count[1] == count[0] - 1, string.Join(" ", count));
            Assert.Contains("HP/Text: text \"0/7\"", s[1]);
            // Every button closes the rebirth panel, whichever way the run goes on.
            Assert.DoesNotContain("UIRebirthPanel", s[3]);
            if (left != null)
            {
                // A revive restores HP and shield to their maxima, and the settle board must not
                // appear.
                Assert.Contains("HP/Text: text \"7/7\"", s[3]);
                Assert.Contains("Shield/Text: text \"4/4\"", s[3]);
                Assert.Contains("YuanText: text \"" + left + "\"", s[3]);
                Assert.Contains("world effect_rebirth", s[3]);
                Assert.Equal(button == "AD", output.Contains("ad: rewarded video shown"));
                Assert.DoesNotContain(Settle + "Section", s[3]);
                return;
            }
            // Of the two settle cases, only Sure with 499 sources shows the interstitial ad;
            // Cancel with 900 does not.
            Assert.Equal(sources < 500, output.Contains("ad: interstitial shown"));
            // The settle board shows the saved section 1-1, the saved 3 kills with none added, no
            // sources earned, and the saved coins. The time pattern accepts any 00:0m:ss because
            // the run length varies.
            foreach (var line in new[] { "Section: text \"1-1\"", "Kill: text \"3\"", "Source: text \"0\"", "Coin: text \"42\"", "Back: button" })
                Assert.Contains(Settle + line, s[3]);
            Assert.Matches(Regex.Escape(Settle) + @"Time: text ""00:0\d:\d\d""", s[3]);
            Assert.Contains("scene MainScene", s[3]);
            Assert.Contains(Login + "NewGame: button", s[4]);
            Assert.Contains("world MainHall(Clone)/soldier/unlocked", s[4]);
            // Settling deletes the run's player, prop and map files, while the source total stays
            // as it was saved.
            Assert.Equal(new[] { "playerprefs.txt", "saveSourceAndRoleData.json" }, Directory.GetFiles(p.DataPath).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains($"\"role_sources\":{sources},", p.Read("saveSourceAndRoleData.json"));
        }

        [Fact]
        public void HitsOnTheDeadHeroDoNotPutOffTheRevivePanel()
        {
            _ = GlobalControll.Instance; // the UI manager shows the hits
            var hero = Spawn();
            Enter(hero);
            (hero.HP, hero.Role_Shield) = (1, 0);
            // The first 2-point hit kills the hero, who has 1 HP and no shield. Three more hits
            // land on the corpse over 1.6 s, and the revive panel must still be there afterwards.
            for (int i = 0; i < 4; i++) { hero.RecvDamage(2, Vector2.zero); Engine.Wait(0.4f); }
            Assert.NotNull(GameObject.Find("UICanvas/UIRebirthPanel(Clone)"));
        }

        /// <summary>The soldier as the local player, with the HUD and canvas its setters reach.</summary>
        static PlayerBase Hero(int sources, int coins)
        {
            var hero = Spawn();
            (hero.Role_Sources, hero.Role_Coins) = (sources, coins);
            Engine.RunFrames(20);
            return hero;
        }

        [Theory]
        [InlineData("map1-1", false)]
        [InlineData("map1-3", true)]
        public void EnteringAMapAfter11SavesTheRunAndMap11ClearsIt(string map, bool saved)
        {
            // This test writes real save files through GlobalControll, so the archive flag is
            // reset at the end for the tests that follow.
            var g = GlobalControll.Instance;
            g.setIsContinueGame(0);
            // Only the last two values, time 100 and kills 3, reappear in the expected save. Every
            // other stat is taken from the live hero when the map is entered.
            g.savePlayerData(Rabbit, 1, 2, 5, 0, 4, 10, 250, 100, 3);
            g.saveSourceAndRoleData(0, 0);
            g.startTimer = 0;
            var hero = Hero(650, 42);
            hero.HP = 5;
            hero.Role_Enegy = 123;
            hero.role_current_weapon = hero.transform.GetChild(0).GetComponent<WeaponBase>();
            hero.role_current_weapon.Weapon_TypeID = HandGun;
            // Instantiating the map prefab is enough to set nowMap; "map1-3".Substring(3) gives
            // "1-3".
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + map));

            Assert.Equal(map.Substring(3), g.nowMap);
            Assert.Equal(saved, g.getArchive());
            Assert.Equal(saved, IOHelper.IsFileExists(g.playerPath) && IOHelper.IsFileExists(g.propPath) && IOHelper.IsFileExists(g.mapPath));
            // A map after 1-1 archives the run: the spawned hero reports Soldier, HP 5 of 7,
            // shield 4, energy 123 of 200, coins 42 and the handgun, and "1-3" is stored as index
            // "2".
            if (saved)
            {
                var player = g.getPlayerData();
                Assert.Equal((Soldier, 5, 7, 4, 123, 200, 100.0, 3), (player.role_type, player.role_hp, player.role_hpMax, player.role_shield, player.role_enegy, player.role_enegyMax, player.role_time, player.role_kill));
                var prop = g.getPropData();
                Assert.Equal((42, HandGun, 0), (prop.role_coins, prop.role_current_weapon, prop.role_unequiped_weapon));
                Assert.Equal("2", g.getMapData().map_level);
            }
            else Assert.Equal(650, g.getSource());
            g.setArchive(false);
        }

        [Theory]
        [InlineData(100.0, 25, "00:02:05")]
        public void TheSettlePanelAddsTheSavedTimeAndKillsCountsTheSourcesEarnedThenTheArchiveIsCleared(double savedTime, int session, string time)
        {
            var g = GlobalControll.Instance;
            g.savePlayerData(Soldier, 1, 7, 7, 4, 4, 200, 200, savedTime, 3);
            g.saveSourceAndRoleData(300, 0);
            g.setArchive(true);
            Hero(420, 42);
            g.nowMap = "1-4";
            g.kill_num = 2;
            // The extra 0.5 s keeps the session at a whole 25 s. Added to the saved 100 s that
            // makes 125 s, shown as 00:02:05.
            g.startTimer = Time.time - session - 0.5f;
            g.getSettleData();
            var board = XSingleton<XUIManager>.Instance.GetUI<UIFightSettlePanel>().transform.GetChild(0);
            string Text(string name) => board.Find(name).GetComponent<Text>().text;

            // Kills are 3 saved + 2 this session = 5, and sources earned are 420 held - 300 saved
            // = 120.
            Assert.Equal(("1-4", time, "5", "120", "42"), (Text("Section"), Text("Time"), Text("Kill"), Text("Source"), Text("Coin")));
            // The archive is cleared a moment after the board is shown, so a short wait comes
            // before the checks.
            Engine.Wait(0.1f);
            Assert.False(g.getArchive());
            Assert.False(IOHelper.IsFileExists(g.playerPath));
            Assert.Equal(420, g.getSource());
        }
    }
}
