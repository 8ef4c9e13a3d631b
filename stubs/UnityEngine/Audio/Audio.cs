// Stand-in for UnityEngine's AudioSource/AudioClip, UnityEngine.Video.VideoPlayer and WWW (Unity
// engine). Nothing is heard: a source that starts a clip prints `audio <object>: <clip> volume <v>`
// (or `muted` at volume 0) as the speaker's stand-in, once the frame's scripts have run, at the volume the
// source then has (as the audio system starts it after the scripts).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        [NonSerialized] readonly List<(AudioClip clip, float scale)> starting = new List<(AudioClip, float)>();

        static void Say(string who, AudioClip c, float v)
        {
            if (c == null) return;
            Engine.Out("audio " + who + ": " + c.name + (v <= 0 ? " muted" : " volume " + v.ToString("0.##", CultureInfo.InvariantCulture)));
        }
        public void Play() => starting.Add((clip, 1));
        public void PlayOneShot(AudioClip c, float volumeScale) => starting.Add((c, volumeScale));
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => PlayClipAtPoint(c, position, 1);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) => Say("One shot audio", c, volume);

        internal override void EngineUpdate()
        {
            if (enabledAnew && playOnAwake && clip != null) Play();
            foreach (var (c, scale) in starting) Say(name, c, volume * scale);
            starting.Clear();
        }
    }

    /// <summary>Loads a local file (a `file://` address or plain path); any other address fails with `error`.</summary>
    public class WWW : CustomYieldInstruction
    {
        public readonly string url;
        public string error { get; }
        public WWW(string url)
        {
            this.url = url;
            if (!File.Exists(url.StartsWith("file://") ? url.Substring(7) : url)) error = "Cannot open " + url;
        }
        public override bool keepWaiting => false;
        public AudioClip GetAudioClip() => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        public void Dispose() { }
    }
}

namespace UnityEngine.Video
{
    /// <summary>No video is decoded here, so it never produces a texture.</summary>
    public class VideoPlayer : Behaviour
    {
        public Texture texture => null;
    }
}
