/*
 * Plays background music and sound effects on two AudioSources that it adds to its own GameObject
 * in Awake. Each public overload takes a MusicType enum value and passes it on as an object, so
 * ResourcesMgr can pick the folder from the enum's type name and the file from the value's name.
 * Background tracks replace the clip on one source, while effects play as one-shots or at the main
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MusicMgr : AudioSingleton<MusicMgr>
{
    private AudioSource m_bgMusic;
    private AudioSource m_effectMusic;

    /// <summary>
    /// Both volume properties use the sources created in Awake, so they work only after Awake has
    /// run.
    /// </summary>
    public float BgVolume {
        set {
            m_bgMusic.volume = value;
        }
        get {
            return m_bgMusic.volume;
        }
    }

    public float EffectVolmue {
        set {
            m_effectMusic.volume = value;
        }
        get {
            return m_effectMusic.volume;
        }
    }

    /// <summary>
    /// base.Awake runs first, and neither source plays by itself until a Play method starts it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        m_bgMusic = gameObject.AddComponent<AudioSource>();
        m_bgMusic.loop = true;
        m_bgMusic.playOnAwake = false;

        m_effectMusic = gameObject.AddComponent<AudioSource>();
        m_effectMusic.loop = true;
        m_effectMusic.playOnAwake = false;
    }

    /// <summary>
    /// The check is by clip name: asking for the track that is already assigned does nothing unless
    /// restart is true, so repeated calls do not restart the music.
    /// </summary>
    private void PlayBgBase(object bgName, bool restart = false)
    {
        string currBgName = string.Empty;
        if (m_bgMusic.clip != null)
        {
            currBgName = m_bgMusic.clip.name;
        }
        AudioClip clip = AudioSingleton<ResourcesMgr>.Instance.Load<AudioClip>(bgName);
        if (clip != null)
        {
            if (clip.name == currBgName && restart == false)
            {
            }
            else
            {
                m_bgMusic.clip = clip;
                m_bgMusic.Play();
            }
        }
        else
        {
            // A missing clip is only logged, and the current track keeps playing.
            Debug.Log("没有找到音频片段");
        }
    }

    public void PlayBg(MusicType.BGM bgName, bool restart = false)
    {
        PlayBgBase(bgName, restart);
    }
    public void PlayBg(MusicType.UI bgName, bool restart = false)
    {
        PlayBgBase(bgName, restart);
    }
    public void PlayBg(MusicType.Player bgName, bool restart = false)
    {
        PlayBgBase(bgName, restart);
    }
    public void PlayBg(MusicType.Monster bgName, bool restart = false)
    {
        PlayBgBase(bgName, restart);
    }
    public void PlayBg(MusicType.Weapon bgName, bool restart = false)
    {
        PlayBgBase(bgName, restart);
    }
    /// <summary>
    /// With defAudio the clip plays as a one-shot on the effect source, scaled by volume and by
    /// EffectVolmue; otherwise PlayClipAtPoint makes a temporary source at the main camera, which
    /// EffectVolmue does not affect.
    /// </summary>
    private void PlayEffectBase(object effectName, bool defAudio = true, float volume = 1f)
    {
        AudioClip clip = AudioSingleton<ResourcesMgr>.Instance.Load<AudioClip>(effectName);
        if (clip == null)
        {
            Debug.Log("没有找到音效片段" + effectName);
            return;
        }
        if (defAudio)
        {
            m_effectMusic.PlayOneShot(clip, volume);
        }
        else
        {
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, volume);
        }
    }

    public void PlayEffect(MusicType.BGM effectName, bool defAudio = true, float volume = 1f)
    {
        // The coroutine runs PlayEffectBase before its first yield, so the sound starts during
        // this call; the coroutine then ends one frame later.
        StartCoroutine(play(effectName, defAudio, volume));
    }

    private IEnumerator play(MusicType.BGM effectName, bool defAudio = true, float volume = 1f)
    {
        PlayEffectBase(effectName, defAudio, volume);
        yield return 0;
    }

    public void PlayEffect(MusicType.UI effectName, bool defAudio = true, float volume = 1f)
    {
        PlayEffectBase(effectName, defAudio, volume);
    }
    public void PlayEffect(MusicType.Player effectName, bool defAudio = true, float volume = 1f)
    {
        PlayEffectBase(effectName, defAudio, volume);
    }
    public void PlayEffect(MusicType.Monster effectName, bool defAudio = true, float volume = 1f)
    {
        PlayEffectBase(effectName, defAudio, volume);
    }
    public void PlayEffect(MusicType.Weapon effectName, bool defAudio = true, float volume = 1f)
    {
        this.StartCoroutine(play(effectName, defAudio, volume));
    }

    private IEnumerator play(MusicType.Weapon effectName, bool defAudio = true, float volume = 1f)
    {
        PlayEffectBase(effectName, defAudio, volume);
        yield return 0;
    }

}
