/*
 * Checks the skill button and several heroes' skills. One script run covers the soldier in the
 * built program. The in-process tests spawn the idiot body at scale 1 with a chosen role_type,
 * enter room 2, and face a Pea given 1000 HP and a kinematic body so hits neither kill nor push
 * it. Frames are counted at 0.02 s each, so 50 frames make one second.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using X.Tools;
using X.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class SkillTests : Scene
    {
        const string Skill = "UICanvas/UIHandlePanel/SkillButton";

        [Fact]
        public void TheSkillButtonFiresTheSoldiersSkillAtTheEnemyThenStaysGreyForItsCooldown()
        {
            // The hero walks right for 3.5 s to the Pea and uses the skill. At 0.5 s the button is
            // grey and a second tap is refused. After 7.5 s more it is usable again, so only the
            // first and third taps play skill_soldier.
            string output = Play(InTheLevel, "stick 1 0", "wait 3.5", "stick 0 0",
                "tap " + Skill, "wait 0.5", "screen", "tap " + Skill, "wait 7.5", "screen", "tap " + Skill, "wait 0.5");
            string[] screens = output.Split("> screen");

            Assert.Contains("soldier_skill_effect: sprite soldier_skill_effect", screens[1]);
            Assert.Contains("HUDText/NewText: text \"-10\"", screens[1]);   // the Pea's 10 HP are gone
            Assert.Contains(Skill + ": button (not interactable)", screens[1]);
            Assert.Contains(Skill + "/Image/Mask: image button_skill_mask fill 0.07", screens[1]);
            Assert.Contains("tap " + Skill + ": not interactable", screens[1]);
            // The newline after "button" rules out the "(not interactable)" variant.
            Assert.Contains("ui " + Skill + ": button\n", screens[2]);
            Assert.Equal(2, Regex.Matches(output, "audio MusicMgr: skill_soldier").Count);
        }

        /// <summary>A hero of that type in room 2, with the control panel and HUD its setters need.</summary>
        static PlayerControll Hero(int type, float cd = 10, int attack = 3)
        {
            // role_type replaces the hero type that Spawn sets, so this one body acts as whichever
            // hero is named. There is no handle panel, and the scale is 1.
            var pro = Spawn(false, "idiot", 1);
            (pro.role_type, pro.Role_CD, pro.Role_Attack) = (type, cd, attack);
            return Enter(pro);
        }

        static NPCBase Enemy(Vector2 at, bool boss = false)
        {
            var npc = Npc(Pea, at, 2, true);
            npc.HP = 1000;
            npc.GetComponent<Rigidbody2D>().isKinematic = true;
            // The private npc_type field is set by reflection to make the Pea a boss.
            if (boss) typeof(NPCBase).GetField("npc_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(npc, NPCType.Boss);
            return npc;
        }

        [Fact]
        public void TheSoldiersShellSparesTheEnemiesOfARoomNotEntered()
        {
            // The Pea is put into room 3, which the hero never enters. After the shell it must
            // keep its 10 HP and its NPC tag, and no SoliderSkill object may appear.
            var hero = Hero(16777217);
            var npc = Npc(Pea, new Vector2(3, 0), 3);
            Engine.RunFrames(1);

            hero.SoldierSkillAction();
            Engine.RunFrames(30);
            Assert.Equal((10, "NPC"), (npc.HP, npc.tag));
            Assert.Null(GameObject.Find("SoliderSkill(Clone)"));
        }

        [Theory]
        [InlineData(8f)]
        [InlineData(0f)]
        public void TheSkillButtonIsGreyAndItsMaskFillsOverTheHerosCooldown(float cd)
        {
            Hero(16777221, cd); // the phoenix: a hero with no skill of its own
            var panel = XSingleton<XUIManager>.Instance.GetUI<UIHandlePanel>();
            var button = panel.transform.Find("SkillButton").GetComponent<Button>();
            var mask = panel.transform.Find("SkillButton/Image/Mask").GetComponent<Image>();
            Engine.RunFrames(1);

            panel.Skill();
            // This runs half the cooldown: for 8 s, 8 / 2 / 0.02 = 200 frames, with the mask at
            // 0.5. With 0 the count is 0 frames, and the button is already usable with an empty
            // mask.
            Engine.RunFrames(Mathf.RoundToInt(cd / 2 / 0.02f));
            Assert.Equal((cd == 0, cd == 0 ? 0 : 0.5), (button.interactable, System.Math.Round(mask.fillAmount, 2)));
            // Another half plus one frame, so the cooldown has fully passed.
            Engine.RunFrames(Mathf.RoundToInt(cd / 2 / 0.02f) + 1);
            Assert.True(button.interactable);
        }

        [Fact]
        public void TheUIManagersSkillCooldownEnablesTheButtonAfterTheHerosCooldown()
        {
            Hero(16777221, 2);
            var ui = GlobalControll.Instance.GetComponent<UIManager>();
            var button = new GameObject("SkillButton", typeof(Button)).GetComponent<Button>();
            button.interactable = false;
            // The UIManager's private button and mask fields are filled by reflection, so
            // SkillCDCon works on these bare objects.
            typeof(UIManager).GetField("role_skill_button", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, button);
            typeof(UIManager).GetField("skill_mask", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, new GameObject("Mask", typeof(Image)).GetComponent<Image>());

            ui.SkillCDCon();
            Engine.RunFrames(102); // 2 s and a frame or two
            Assert.True(button.interactable);
        }

        [Theory]
        [InlineData(0, "Idiot_skill_robot(Clone)", -1, false)]  // a robot shoots it for the hero's attack (3) a shot
        [InlineData(1, "Idiot_skill_poison", 0, true)]          // a poison cloud stuns it
        [InlineData(2, "Idiot_skill_bomb", 5, false)]           // a bomb hits it for 5
        [InlineData(3, null, 0, false)]                         // no enemy in sight: no box, nothing
        public void TheIdiotsSkillDropsABoxOnTheEnemyInSightAndARandomThingComesOutOfIt(int outcome, string thing, int loss, bool stunned)
        {
            var hero = Hero(16777219);
            var npc = Enemy(outcome == 3 ? new Vector2(12, 0) : new Vector2(3, 0));
            Engine.RunFrames(1);
            int seed = 0;
            // Finds the first seed for which Random.Range(0, 3) returns outcome % 3, then restarts
            // from that seed so the next draw gives that value. Outcome 3 draws 0, but its enemy
            // at x = 12 is out of sight.
            do Random.InitState(++seed); while (Random.Range(0, 3) != outcome % 3);
            Random.InitState(seed);

            hero.Skill();
            Engine.RunFrames(30);
            // The box exists after 30 frames, unless no enemy is in sight.
            Assert.Equal(outcome != 3, GameObject.Find("Idiot_skill_box") != null);
            Engine.RunFrames(22);
            // After 22 more frames, whatever came out of the box sits where the enemy is.
            if (thing != null) Assert.Equal(npc.transform.position, GameObject.Find(thing).transform.position);
            Engine.RunFrames(50);

            int lost = 1000 - npc.HP;
            // The robot's shots cost 3 each (the hero's attack), so the loss must be a positive
            // multiple of 3. The poison costs nothing and leaves a Dizziness child, and the bomb
            // costs exactly 5.
            if (loss < 0) Assert.True(lost > 0 && lost % 3 == 0, "lost " + lost);
            else Assert.Equal(loss, lost);
            Assert.Equal(stunned, npc.transform.Find("Dizziness") != null);
        }

        [Theory]
        [InlineData(false, false, 1f)]  // the rabbit's star: stunned 1 s, then the finish effect
        [InlineData(false, true, 0.5f)]
        [InlineData(true, false, 2f)]   // the idiot's poison: stunned and still 2 s under a Dizziness mark
        [InlineData(true, true, 1f)]
        public void AStunnedEnemyStopsThenRecoversAfterItsTime(bool poison, bool boss, float seconds)
        {
            // Yabee is the star stun and IdiotPoison the poison stun. A boss is stunned for half
            // as long, for example 2 s of poison becomes 1 s.
            Hero(16777220);
            var npc = Enemy(new Vector2(3, 0), boss);
            npc.enabled = true;
            Engine.RunFrames(1);

            if (poison) npc.IdiotPoison(); else npc.Yabee();
            // Five frames (0.1 s) before the stun ends, the enemy must be disabled. The animator
            // keeps running only under the star, and the mark shows only for the poison.
            Engine.RunFrames(Mathf.RoundToInt(seconds / 0.02f) - 5);
            var mark = npc.transform.Find("Dizziness");
            Assert.Equal((false, !poison, poison), (npc.enabled, npc.GetComponent<Animator>().enabled, mark != null && mark.gameObject.activeSelf));
            // Ten frames later, 0.1 s past the end, everything is enabled again, the mark is
            // hidden, and effect_finnish is present only after the star.
            Engine.RunFrames(10);
            Assert.Equal((true, true, false), (npc.enabled, npc.GetComponent<Animator>().enabled, mark != null && mark.gameObject.activeSelf));
            Assert.Equal(!poison, GameObject.Find("effect_finnish") != null);
        }
    }
}
