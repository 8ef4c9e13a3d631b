/*
 * Checks the settings panel and MusicMgr. Script runs through Player show that the panel pauses
 * play, that slider and mute choices carry over to the next run in the same data folder, that
 * audio events are logged in order, and that a double Escape quits. In-process theories clear the
 * four prefs keys, replace the MusicMgr object, and then test the mute threshold and the rule for
 * restoring saved volumes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class SettingsTests : Shared
    {
        /// <summary>
        /// The prefs keys MusicMgr reads. They are deleted before and after the in-process theories
        /// so that one test's volumes cannot reach another.
        /// </summary>
        static readonly string[] Keys = { "bgMute", "bgVolume", "effectMute", "effectVolume" };
        const string Set = "UICanvas/UISetPanel(Clone)/MainPanelSetting/";

        [Fact]
        public void TheSettingsPauseTheGameAndTheirVolumesAreKeptForTheNextRun()
        {
            using var player = new Player();
            // The stick is held right for 1 s while settings are open, and the hero must still be
            // at (0, 0). After closing, it stays held for another second, and the hero's x must
            // then start with a digit from 1 to 9.
            string[] screens = player.Run(InTheLevel,
                "tap UICanvas/UIMainPanel/SetButton", "stick 1 0", "wait 1", "drag " + Set + "SoundVolumeImage/SoundVolumeSlider 0.3",
                "drag " + Set + "SoundEffectImage/SoundEffectSlider 0.6", "tap " + Set + "SoundEffectImage", "screen",
                "tap " + Set + "CloseButton", "wait 1", "stick 0 0", "screen",
                "tap UICanvas/UIMainPanel/SetButton", "tap " + Set + "LogoutButton", "wait 1", "screen").Split("> screen");
            Assert.Matches(@"world \d+: sprite dabing_idle at \(0, 0\)", screens[1]);
            Assert.Contains("SoundVolumeSlider: slider 0.3", screens[1]);
            Assert.Contains("SoundEffectImage: image yinxiaoguanbi", screens[1]);
            Assert.Matches(@"world \d+: sprite dabing_idle at \([1-9]", screens[2]);
            // Only the text before the next tap belongs to this screen dump; the later logout
            // steps are cut off.
            Assert.DoesNotContain("UISetPanel", screens[2].Split("> tap")[0]);
            Assert.Contains("scene MainScene", screens[2]);
            Assert.Contains("ui UICanvas/UILoginPanel(Clone)/Button: button", screens[3]);
            Assert.DoesNotContain("dabing_idle", screens[3]);

            // The second run reuses the folder, so the background starts at the saved 0.3 and
            // effect sounds stay muted.
            string second = player.Run(ToTheHall, "tap UICanvas/UIMainPanel(Clone)/SetButton", "screen");
            Assert.StartsWith("audio MusicMgr: login volume 0.3", second.Split('\n').First(l => l.StartsWith("audio")));
            Assert.Contains("audio MusicMgr: button2 muted", second);
            foreach (var shown in new[] { "SoundVolumeImage: image yingliang", "SoundVolumeSlider: slider 0.3", "SoundEffectImage: image yinxiaoguanbi", "SoundEffectSlider: slider 0.6" })
                Assert.Contains(shown, second);
        }

        [Fact]
        public void EachEventPlaysItsClipAtTheSetVolumeAndAMutedChannelStaysSilent()
        {
            // The first four sounds come before the change, at full volume. After it, effects play
            // at 0.5, and the muted background logs map_desert as muted.
            string output = Play(Skip, ToTheHall, "tap UICanvas/UIMainPanel(Clone)/SetButton", "tap " + Set + "SoundVolumeImage",
                "drag " + Set + "SoundEffectImage/SoundEffectSlider 0.5", "tap " + Set + "CloseButton", ToThePortal, "wait 5");
            int at = 0;
            foreach (var sound in new[] { "login volume 1", "button2 volume 1", "mainScene volume 1", "button volume 1",
                "select_role volume 0.5", "sure_select volume 0.5", "map_desert muted", "born volume 0.5" })
            {
                // Each search starts where the last match was found, so the sounds must occur in
                // this order. The trailing newline stops "volume 1" from matching a longer value.
                at = output.IndexOf("audio MusicMgr: " + sound + "\n", at);
                Assert.True(at >= 0, sound + " not heard in order:\n" + output);
            }
        }

        [Fact]
        public void TwoEscapesWithinASecondEndTheProgramAndOneDoesNot()
        {
            using var player = new Player();
            // The Escapes come 1.5 s and then 0.5 s apart. Only the second gap is under a second,
            // so the program quits after the third key, and "screen" never runs.
            string output = player.Run(Skip, "key Escape", "wait 1.5", "key Escape", "wait 0.5", "key Escape", "screen");
            Assert.EndsWith("> wait 0.5\n> key Escape\nApplication.Quit\n", output);
            // Application.Quit must appear exactly once, and the process must exit with code 0.
            Assert.Single(output.Split("Application.Quit").Skip(1));
            Assert.Equal(0, player.ExitCode);
        }

        /// <summary>
        /// Deletes the keys before destroying the old MusicMgr, so the one returned by Instance is
        /// read from empty prefs.
        /// </summary>
        static MusicMgr FreshMusic()
        {
            foreach (var k in Keys) PlayerPrefs.DeleteKey(k);
            Object.DestroyImmediate(AudioSingleton<MusicMgr>.Instance.gameObject);
            return AudioSingleton<MusicMgr>.Instance;
        }

        [Theory]
        [InlineData("SoundVolumeImage/SoundVolumeSlider", "bgMute", 0.005f, 1)]
        [InlineData("SoundVolumeImage/SoundVolumeSlider", "bgMute", 0.006f, 0)]
        [InlineData("SoundEffectImage/SoundEffectSlider", "effectMute", 0.005f, 1)]
        [InlineData("SoundEffectImage/SoundEffectSlider", "effectMute", 0.006f, 0)]
        public void ASliderAtOrBelowTheThresholdMutesItsChannel(string slider, string muteKey, float value, int muted)
        {
            // A slider at 0.005 mutes its channel, saves mute 1 and sets the volume to 0. At 0.006
            // it saves mute 0 and keeps the slider value as the volume. A stored -1 would mean
            // nothing was saved.
            var music = FreshMusic();
            var panel = Object.Instantiate(Resources.Load<GameObject>("UI/UISetPanel"));
            panel.transform.Find("MainPanelSetting/" + slider).GetComponent<Slider>().value = value;

            Assert.Equal(muted, CryptoPrefs.GetInt(muteKey, -1));
            Assert.Equal(muted == 1 ? 0 : value, muteKey == "bgMute" ? music.BgVolume : music.EffectVolmue);
            Object.DestroyImmediate(panel);
        }

        [Theory]
        [InlineData(true, false, 0, 1f)]
        [InlineData(true, true, 0, 0.4f)]
        [InlineData(true, true, 1, 0f)]
        public void SavedVolumesAreRestoredOnlyWhenMuteAndVolumeAreBothSaved(bool hasMute, bool hasVolume, int mute, float expected)
        {
            // With only the mute saved, both volumes stay at 1. With mute 0 and both volumes
            // saved, they become 0.4. With mute 1, they become 0.
            var music = FreshMusic();
            if (hasMute) { CryptoPrefs.SetInt("bgMute", mute); CryptoPrefs.SetInt("effectMute", mute); }
            if (hasVolume) { CryptoPrefs.SetFloat("bgVolume", 0.4f); CryptoPrefs.SetFloat("effectVolume", 0.4f); }
            GlobalControll.Instance.setFirstMusic();

            Assert.Equal((expected, expected), (music.BgVolume, music.EffectVolmue));
            foreach (var k in Keys) PlayerPrefs.DeleteKey(k);
        }
    }
}
