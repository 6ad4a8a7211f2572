/*
 * Settings panel for background music, sound effects and the flag stored as YaoState. Start draws
 * each icon from the saved flags; each click handler flips one flag in m_UserInfo, calls
 * GameManager.OnPause, swaps the icon and, for the two audio flags, sets the matching AudioManager
 * volume to 0 or 1. While the panel is active the game clock is stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysView:MonoBehaviour
{
    public Image m_yaoSp;
    public Image m_soundSp;
    public Image m_soundEfSp;
    void Start()
    {
        // SoundEfState drives the music_* icons and SoundState the sound_* icons; the click
        // handlers below keep the same pairing.
        if (GameManager.Instance.m_UserInfo.SoundEfState)
        {
            m_soundEfSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/music_open");
           
        }
        else
        {
            m_soundEfSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/music_close");
        }
        if (GameManager.Instance.m_UserInfo.SoundState)
        {
            m_soundSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/sound_open");

        }
        else
        {
            m_soundSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/sound_close");
        }
        // The shock icons resize to their sprite's native size after every change, unlike the two
        // audio icons.
        if (GameManager.Instance.m_UserInfo.YaoState)
        {
            m_yaoSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/shock_open");
            m_yaoSp.SetNativeSize();
        }
        else
        {
            m_yaoSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/shock_close");
            m_yaoSp.SetNativeSize();
        }


    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// SoundState sets the background music volume; this handler plays no button sound.
    /// </summary>
    public void clickSound()
    {
        if (GameManager.Instance.m_UserInfo.SoundState)
        {
            GameManager.Instance.m_UserInfo.SoundState = false;
            GameManager.Instance.OnPause();
            m_soundSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/sound_close");
            AudioManager.SetBGMVolume(0);
        }
        else
        {
            GameManager.Instance.m_UserInfo.SoundState = true;
            GameManager.Instance.OnPause();
            m_soundSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/sound_open");
            AudioManager.SetBGMVolume(1);
        }
    }
    /// <summary>
    /// The button sound plays after the effect volume is set, so it uses the new level.
    /// </summary>
    public void clickSoundEf()
    {
        if (GameManager.Instance.m_UserInfo.SoundEfState)
        {
            GameManager.Instance.m_UserInfo.SoundEfState = false;
            GameManager.Instance.OnPause();
            m_soundEfSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/music_close");
            AudioManager.SetEffectVolume(0);
        }
        else
        {
            GameManager.Instance.m_UserInfo.SoundEfState = true;
            GameManager.Instance.OnPause();
            m_soundEfSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/music_open");
            AudioManager.SetEffectVolume(1);
        }
        AudioManager.PlayEffectAudio("button");
    }
    /// <summary>
    /// Only the flag and icon change here; no AudioManager volume call is made.
    /// </summary>
    public void clickYao()
    {
        if (GameManager.Instance.m_UserInfo.YaoState)
        {
            GameManager.Instance.m_UserInfo.YaoState = false;
            GameManager.Instance.OnPause();
            m_yaoSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/shock_close");
            m_yaoSp.SetNativeSize();
        }
        else
        {
            GameManager.Instance.m_UserInfo.YaoState = true;
            GameManager.Instance.OnPause();
            m_yaoSp.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/shock_open");
            m_yaoSp.SetNativeSize();
        }



        AudioManager.PlayEffectAudio("button");
    }
    /// <summary>
    /// A timeScale of 0 freezes time-scaled movement and Invoke timers while settings are open;
    /// OnDisable restores the rate of 1, so deactivating the panel by any path resumes play.
    /// </summary>
    private void OnEnable()
    {
        Time.timeScale = 0;
    }
    private void OnDisable()
    {
        Time.timeScale = 1;
    }
    public void clickClose()
    {
        gameObject.SetActive(false);
    }
}
