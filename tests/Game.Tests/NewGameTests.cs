/*
 * Drives the new-game flow and hero unlocking. Some tests run the real login and role panels with
 * tap and click commands and read the "> screen" dumps, including a second run that shows what was
 * saved. Others call the role panel, the save helpers and the role table directly. One test checks
 * that CameraLoad wakes a child virtual camera.
 */
using UnityEngine;
using X.Tools;
using X.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class NewGameTests : Scene
    {
        /// <summary>
        /// Path prefix of the role panel's children in the UI dumps.
        /// </summary>
        const string Role = "UICanvas/UIRoleMessage(Clone)/";

        [Fact]
        public void GoSpawnsThePickedHeroWithItsTableStatsAndGunAndTheHudFollowsIt()
        {
            // The new player starts with 500 sources, which is what the HUD's YuanText shows once
            // the hero is spawned.
            using var p = new Player().Sources(500);
            // The click at (-3, 0) picks a hero and the first dump shows its panel. Tapping Go
            // spawns the hero, and the second dump follows 0.1 s later.
            string[] screens = p.Run("tap " + Login + "Button", "wait 0.5", "tap " + Login + "NewGame", "click -3 0", "screen",
                "tap " + Role + "down/Go", "wait 0.1", "screen").Split("> screen");

            Assert.Contains(Role + "right/soldier: text \"HP 7, Shield 4, Energy 200", screens[1]);
            // The hero is spawned at the point that was clicked.
            Assert.Matches(@"world \d+: sprite dabing_idle at \(-3, 0\)", screens[2]);
            Assert.Matches(@"world \d+/HandGun: sprite weapon_handgun", screens[2]);
            // Each HUD line has to match the table row shown on the panel, with the coins at 0 and
            // the sources at 500.
            foreach (var line in new[] { "HP: slider 7", "HP/Text: text \"7/7\"", "Shield/Text: text \"4/4\"", "Energy/Text: text \"200/200\"", "YuanText: text \"500\"", "Coin/Text: text \"0\"", "UIHandlePanel(Clone)/SkillButton: button" })
                Assert.Contains(line, screens[2]);
        }

        [Fact]
        public void CameraLoadWakesItsInactiveVirtualCameraAndMakesItFollow()
        {
            var hero = new GameObject("hero");
            var cam = new GameObject("CM vcam1", typeof(Cinemachine.CinemachineVirtualCamera));
            cam.transform.SetParent(hero.transform);
            cam.SetActive(false);
            // CameraLoad is added after the camera is deactivated. One frame later the camera must
            // be active and following the hero.
            hero.AddComponent<CameraLoad>();
            Engine.RunFrames(1);
            Assert.Equal((true, hero.transform), (cam.activeSelf, cam.GetComponent<Cinemachine.CinemachineVirtualCamera>().Follow));
        }

        [Fact]
        public void UnlockIsRefusedWhenShortThenSavedAndTrialUnlocksForTheRunOnly()
        {
            // With 16887 sources the first Unlock falls one short of the 16888 cost. Watching the
            // ad then lets the unlock go through with 199 left, because 16887 + 200 - 16888 = 199.
            using var p = new Player().Sources(16887);
            // The second hero, clicked at (1, 0), is only tried through the AD and Trial taps,
            // which show Go while its hall entry stays locked.
            string[] screens = p.Run("tap " + Login + "Button", "wait 0.5", "tap " + Login + "NewGame", "click -1 0",
                "tap " + Role + "down/Unlock", "screen", "tap " + Role + "tip/AD", "wait 0.1", "tap " + Role + "down/Unlock", "screen",
                "tap " + Role + "Back", "click 1 0", "tap " + Role + "down/AD", "tap " + Role + "down/TryOut/Trial", "wait 0.1", "screen").Split("> screen");
            // A fresh run from login shows that the first unlock was saved and that the trial did
            // not carry over.
            string restart = p.Run("tap " + Login + "Button", "wait 0.5", "screen");

            Assert.Contains(Role + "tip/Text", screens[1]);
            Assert.Contains(Role + "down/Unlock/Cost: text \"16888\"", screens[1]);
            Assert.Contains(Role + "Source/Text: text \"199\"", screens[2]);
            Assert.Contains(Role + "down/Go: button", screens[2]);
            Assert.Contains("MainHall(Clone)/loli/unlocked", screens[2]);
            Assert.Contains("ad: rewarded video shown", screens[2]);
            Assert.Contains(Role + "down/Go: button", screens[3]);
            Assert.Contains("MainHall(Clone)/idiot/locked", screens[3]);
            Assert.Contains("MainHall(Clone)/loli/unlocked", restart);
            Assert.Contains("MainHall(Clone)/idiot/locked", restart);
        }

        [Theory]
        [InlineData(16777217, "soldier", 7, 4, 200)]
        [InlineData(99, "phoenix", 6, 5, 230)] // an unknown id keeps the last row read
        public void ARoleIdGivesItsRowAndAHeroViewThatCarriesTheStartingWeapon(int id, string prefab, int hp, int shield, int energy)
        {
            RoleInfo info = ExcelReader.getExcelReader().GetInfo(id);
            Assert.Equal((prefab, hp, shield, energy), (info.role_info_name_prefab, info.role_info_hp, info.role_info_shield, info.role_info_enegy));
            var hero = Resources.Load<GameObject>("Prefab/" + prefab);
            Assert.NotNull(hero.GetComponent<PlayerBase>());
            // The hero prefab's first child carries the starting handgun.
            Assert.IsType<Weapon_HandGun>(hero.transform.GetChild(0).GetComponent<WeaponBase>());
        }

        [Theory]
        [InlineData("loli", 0, 16888, true, 0, 1)]
        [InlineData("loli", 0, 16887, false, 16887, 0)]
        [InlineData("idiot", 1, 9000, true, 112, 3)]
        public void UnlockSpendsTheHeroCostAndAddsItsBitOrIsRefused(string hero, int mask, int sources, bool unlocked, int left, int maskAfter)
        {
            var g = GlobalControll.Instance;
            // Deleting the save file first makes the saved sources and role mask the only state
            // the panel reads.
            IOHelper.DeleteFile(g.sourceAndRolePath);
            g.saveSourceAndRoleData(sources, mask);
            Panels();
            var hall = new GameObject("MainHall(Clone)");
            // The hall is given a locked and an unlocked child for each hero, so the unlock result
            // can be read from which of them is active.
            foreach (var name in new[] { "soldier", "loli", "idiot", "rabbit" })
            {
                var h = new GameObject(name);
                h.transform.SetParent(hall.transform);
                new GameObject("locked").transform.SetParent(h.transform);
                new GameObject("unlocked").transform.SetParent(h.transform);
            }
            // The static Instance is set by hand to this hall.
            MainHallManager.Instance = hall.AddComponent<MainHallManager>();

            // The role mask works as bits. Unlocking "loli" from mask 0 gives 1, and unlocking
            // "idiot" from mask 1 gives 3 for a cost of 9000 - 112 = 8888.
            var panel = XSingleton<XUIManager>.Instance.GetUI<UIRoleMessage>();
            panel.Init(hero);
            panel.Appear();
            panel.onClickUnLock();

            // Go is shown only after an unlock, and the tip only after a refusal.
            Assert.Equal((unlocked, !unlocked), (panel.transform.Find("down/Go").gameObject.activeSelf, panel.transform.Find("tip").gameObject.activeSelf));
            Assert.Equal((left, maskAfter), (g.getSource(), g.getRoleNum()));
            Assert.Equal(!unlocked, hall.transform.Find(hero + "/locked").gameObject.activeSelf);
        }
    }
}
