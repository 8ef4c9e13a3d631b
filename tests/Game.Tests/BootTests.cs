/*
 * Checks the way from the first start to the main hall. Most tests drive a Player with text
 * commands and search what it prints: each command is echoed after "> ", and the screen command
 * lists each element on a line such as "ui path: button". A Player keeps its DataPath files
 * between Run calls, so files written between runs set up the next start. The last two tests work
 * on the shared engine in-process and destroy what they create.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class BootTests : Shared
    {
        /// <summary>
        /// Path prefix of the intro panel; its buttons are btn/right, btn/left, btn/go and skip.
        /// </summary>
        const string Intro = "UICanvas/UIFirstLoadMoviePanel(Clone)/";

        /// <summary>
        /// Collects, in output order, the two path parts after MainHall(Clone)/ on each world line,
        /// giving for example "soldier/unlocked loli/locked idiot/locked rabbit/locked".
        /// </summary>
        static string Hall(string output) =>
            string.Join(" ", Regex.Matches(output, @"world MainHall\(Clone\)/(\w+/\w+):").Select(m => m.Groups[1].Value));

        [Fact]
        public void FirstRunOpensTheIntroAndLaterRunsTheLoginPanelAtTheSavedVolume()
        {
            using var p = new Player();
            string first = p.Run("screen");
            Assert.Contains("ui " + Intro + "skip: button", first);
            Assert.DoesNotContain("UILoginPanel", first);

            // The second run must skip the intro, so the first has recorded it; appending keeps
            // that entry and adds unmuted music at volume 0.5.
            File.AppendAllText(Path.Combine(p.DataPath, "playerprefs.txt"), "bgMute=i0\nbgVolume=f0.5\n");
            string second = p.Run("screen");
            Assert.Contains("audio MusicMgr: login volume 0.5", second);
            Assert.Contains("ui " + Login + "Button: button", second);
            Assert.DoesNotContain("UIFirstLoadMoviePanel", second);
        }

        [Fact]
        public void IntroPagesRightAndLeftThenGoOrSkipOpensTheLoginPanel()
        {
            using var p = new Player();
            string right = "tap " + Intro + "btn/right", left = "tap " + Intro + "btn/left";
            // Gives four listings: the first page, the last page after three taps right, one page
            // back after a tap left, then the screen after go.
            string[] screens = p.Run("wait 1.2", "screen", right, "wait 1.1", right, "wait 1.1", right, "wait 1.1", "screen",
                left, "wait 0.5", "screen", right, "wait 0.5", "tap " + Intro + "btn/go", "screen").Split("> screen").Skip(1).ToArray();
            string Buttons(string s) => string.Join(" ", new[] { "right", "left", "go" }.Where(b => s.Contains(Intro + "btn/" + b + ": button")));
            Assert.Equal(new[] { "right", "left go", "right left" }, screens.Take(3).Select(Buttons));
            Assert.Contains("ui " + Login + "Button: button", screens[3]);
            Assert.DoesNotContain("ui " + Intro, screens[3]);

            string skipped = Play(Skip, "screen");
            Assert.Contains("ui " + Login + "Button: button", skipped);
            Assert.DoesNotContain("ui " + Intro, skipped);
        }

        [Fact]
        public void PlayShowsTheHallWithTheSavedLocksAndNewOrContinue()
        {
            using var p = new Player();
            p.Write("playerprefs.txt", "finishFirstLoad=i1\n");
            string fresh = p.Run("tap " + Login + "Button", "screen");
            Assert.Contains("ad: banner shown", fresh);
            Assert.Contains("ui " + Login + "NewGame: button", fresh);
            Assert.DoesNotContain("OldGame", fresh);
            Assert.DoesNotContain("ui UICanvas/bg:", fresh);
            Assert.DoesNotContain("ui " + Login + "Button:", fresh);
            Assert.Equal("soldier/unlocked loli/locked idiot/locked rabbit/locked", Hall(fresh));

            // Mask 5 is binary 101: bits 0 and 2 unlock roles 1 and 3, loli and rabbit.
            p.Sources(0, 5, true);
            string saved = p.Run("tap " + Login + "Button", "screen");
            Assert.Contains("ui " + Login + "OldGame: button", saved);
            Assert.DoesNotContain("NewGame", saved);
            Assert.Equal("soldier/unlocked loli/unlocked idiot/locked rabbit/unlocked", Hall(saved));
        }

        [Theory]
        [InlineData(-1, "1000")] // no save file
        [InlineData(2, "1010")]
        public void RoleNIsUnlockedByBitNMinusOneOfTheSavedMaskAndTheHallShowsIt(int mask, string unlocked)
        {
            var g = GlobalControll.Instance;
            IOHelper.DeleteFile(g.sourceAndRolePath);
            if (mask >= 0) g.saveSourceAndRoleData(0, mask);
            var hall = Object.Instantiate(Resources.Load<GameObject>("Prefab/MainHall"));
            g.initHall();

            // Mask 2 sets only bit 1, so role 2 joins role 0: 1010.
            Assert.Equal(unlocked, string.Concat(Enumerable.Range(0, 4).Select(r => g.isUnlock(r) ? "1" : "0")));
            // Hall children 1 to 3 are roles 1 to 3; each one's second child is active when that
            // role is unlocked.
            Assert.Equal(unlocked.Substring(1), string.Concat(Enumerable.Range(1, 3).Select(i => hall.transform.GetChild(i).GetChild(1).gameObject.activeSelf ? "1" : "0")));
            Object.DestroyImmediate(hall);
            IOHelper.DeleteFile(g.sourceAndRolePath);
        }

        [Fact]
        public void AViewEnabledSecondsAfterTheStartStillGrowsInFromATenthOfItsSize()
        {
            // With 3 seconds gone before the view exists, its growth must be timed from its
            // enabling, not from the start.
            Engine.Wait(3);
            var view = new GameObject("view", typeof(RectTransform));
            view.AddComponent<UIAnimationTest>().curve = new AnimationCurve { keys = new[] { new Keyframe(0, 0), new Keyframe(1, 1) } };
            Engine.RunFrames(1);
            Assert.InRange(view.transform.localScale.x, 0.1f, 0.2f);
            Engine.Wait(1);
            Assert.Equal(1, view.transform.localScale.x, 2);
            Object.DestroyImmediate(view);
        }
    }
}
