using UnityEngine;

/// <summary>
/// Music and sound effects, with clips from Resources/Sound. The volumes start from the saved
/// settings: music from SoundState, effects from SoundEfState.
/// </summary>
public class AudioManager
{
    private static AudioSource m_bgmSource;
    private static AudioSource m_effectSource;

    private static void init()
    {
        if (m_bgmSource == null)
        {
            GameObject obj = new GameObject("AudioManager");
            m_bgmSource = obj.AddComponent<AudioSource>();
            m_bgmSource.loop = true;
            m_effectSource = obj.AddComponent<AudioSource>();
            m_bgmSource.volume = GameManager.Instance.m_UserInfo.SoundState ? 1 : 0;
            m_effectSource.volume = GameManager.Instance.m_UserInfo.SoundEfState ? 1 : 0;
        }
    }

    public static void PlayBGM(string name)
    {
        init();
        m_bgmSource.clip = ResourcesLoad.Load<AudioClip>("Sound/" + name);
        m_bgmSource.Play();
    }

    /// <summary>
    /// isLoop plays the effect over and over until the next one; isStop first stops the one that
    /// plays.
    /// </summary>
    public static void PlayEffectAudio(string name, bool isLoop = false, bool isStop = false)
    {
        init();
        AudioClip clip = ResourcesLoad.Load<AudioClip>("Sound/" + name);
        if (isStop)
        {
            m_effectSource.Stop();
        }
        if (isLoop)
        {
            m_effectSource.clip = clip;
            m_effectSource.loop = true;
            m_effectSource.Play();
        }
        else
        {
            m_effectSource.PlayOneShot(clip);
        }
    }

    public static void SetBGMVolume(float volume)
    {
        init();
        m_bgmSource.volume = volume;
    }

    public static void SetEffectVolum(float volume)
    {
        init();
        m_effectSource.volume = volume;
    }
}
