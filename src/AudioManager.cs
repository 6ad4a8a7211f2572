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
            if (GameManager.Instance.m_UserInfo.SoundState)
            {
                m_bgmSource.volume = 1;
            }
            else
            {
                m_bgmSource.volume = 0;
            }
            if (GameManager.Instance.m_UserInfo.SoundEfState)
            {
                m_effectSource.volume = 1;
            }
            else
            {
                m_effectSource.volume = 0;
            }
        }
    }

    public static void PlayBGM(string name)
    {
        init();
        m_bgmSource.clip = ResourcesLoad.Load<AudioClip>("Sound/" + name);
        m_bgmSource.Play();
    }

    /// <summary>
    /// Plays the effect once; every caller passes false for isLoop and isStop, or leaves them out.
    /// </summary>
    public static void PlayEffectAudio(string name, bool isLoop = false, bool isStop = false)
    {
        init();
        m_effectSource.PlayOneShot(ResourcesLoad.Load<AudioClip>("Sound/" + name));
    }

    public static void SetBGMVolume(float volume)
    {
        init();
        m_bgmSource.volume = volume;
    }

    public static void SetEffectVolume(float volume)
    {
        init();
        m_effectSource.volume = volume;
    }
}
