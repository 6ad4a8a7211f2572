/*
 * Runs the main menu. On Start it initialises the game through GameManager, colours the menu and
 * mission logo from the saved mission index, and sets the Spine character cycling through an
 * endless demo of runs, jumps and early drops. The demo's state lives in m_roleAni.AnimationName:
 * doJump only acts while the run clip is set, and doDown only while the rising jump clip is set.
 * Each of them kills m_aniSequence before building its own. Escape closes the topmost open panel
 * in a fixed order, and clickGame starts a level by swapping this menu for the main game view.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuView : MonoBehaviour {

    public Transform m_sysView;
    public Transform m_missionView;
    public Transform m_shopView;
    public Transform m_saveView;
    public Transform m_failView;
    public Transform m_mainView;
    public Transform m_skinView;
    public Transform m_dialogBg;
    public Image m_misBgLogo;

    /// <summary>
    /// Skin currently dressed on the character. changgeInd returns early when asked for this value,
    /// so skin 1 is not loaded while this is still 1.
    /// </summary>
    private int m_roidInd = 1;

    /// <summary>
    /// Set in Start. The demo callbacks call through it, and SaveView reads m_dialogBg through it.
    /// </summary>
    public static MainMenuView m_this;
    public Transform m_role;
    public Spine.Unity.SkeletonAnimation m_roleAni;
    public Text m_mis1Txt;
    public Text m_mis2Txt;
    public Image m_Bg1;
    public Image m_Bg2;
    public Image m_Bg3;
    public Image m_Bg4;
    public Image m_Bg5;
    public Image m_Bg6;
    public Image m_Bg7;

    void Start()
    {
        // Must be set before doYindao, whose callbacks call back through m_this.
        m_this = this;
        Util.Singleton<GameManager>.Instance.initGame();
        reflushMis();
        reflushUi();

        m_roleAni.loop = true;
        m_roleAni.AnimationName = string.Empty;
        // Subscribing to completion lets each finished victory clip chain into a new one through
        // HandleEvent.
        m_roleAni.state.Complete += HandleEvent;


        doYindao();
        AudioManager.PlayBGM("bgm");
    }
    


    /// <summary>
    /// The one jump or drop sequence moving m_role. doJump and doDown kill it before replacing it,
    /// so the old tween stops moving the character.
    /// </summary>
    private Sequence m_aniSequence;

    /// <summary>
    /// Builds a 6 s cycle that repeats forever through SetLoops(-1): run at 0 s, jump at 1 s, early
    /// drop at 1.3 s, jump again at 2.5 s, then 3.5 s of waiting. The sequence is not stored, so
    /// nothing in this class stops it.
    /// </summary>
    public void doYindao()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(delegate ()
        {
            m_this.doRun();
        });

        sequence.AppendInterval(1);
        sequence.AppendCallback(delegate ()
        {
            m_this.doJump();
        });
        
        sequence.AppendInterval(0.3f);
        sequence.AppendCallback(delegate ()
        {
            m_this.doDown();
        });
        sequence.AppendInterval(1.2f);
        sequence.AppendCallback(delegate ()
        {
            m_this.doJump();
        });

        sequence.AppendInterval(3.5f);
        sequence.SetLoops(-1);
    }

    /// <summary>
    /// Replaces the attachment of each of the 12 slots named matchman_01 plus a suffix with a
    /// sprite from the chosen skin's folder. For example, ind 3 gives skinString "03" and loads
    /// Texture/Matchman_Skin/matchman_03/matchman_03_body for slot matchman_01_body, while ind 12
    /// gives "12".
    /// </summary>
    public void changgeInd(int ind)
    {
        if (m_roidInd == ind)
        {
            return;
        }

        string specino = "01";
        string skinString = "0" + ind;

        if (ind >= 10)
        {
            skinString = string.Empty + ind;
        }

        string[] slots = new string[] {"_body","_head","_leftarn","_leftfoot","_lefthand","_leftleg"
            ,"_neck","_rightarm","_rightfoot","_righthand","_rightleg","_tail"};

        for (int i = 0; i < slots.Length; i++)
        {
            string slotName = "matchman_" + specino + slots[i];         // 获取插槽名
            Spine.Slot currentSlot = m_roleAni.skeleton.FindSlot(slotName);      // 通过插槽名获取插槽
            // Resources.Load returns null for a missing sprite, so every suffix must exist in the
            // skin folder or reading .texture throws.
            Texture2D texture = Resources.Load<Sprite>("Texture/Matchman_Skin/matchman_" + skinString + "/matchman_" + skinString + slots[i]).texture;
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(currentSlot, texture);      //用现有皮肤替换currentSlot插槽默认皮肤
        }

        // Recorded only after every slot has been replaced.
        m_roidInd = ind;
    }

    /// <summary>
    /// True while this menu is disabled. doJump skips the jump voice then, so demo jumps made while
    /// the menu is hidden play no sound.
    /// </summary>
    private bool m_isPause = false;
    private void OnEnable()
    {
        m_isPause = false;
    }

    private void OnDisable()
    {
        m_isPause = true;
    }

    /// <summary>
    /// Called whenever a clip completes. Only the four victory clips react, each passing its own
    /// index so that doReady avoids replaying it; for example, ending 13_victory (index 1) cannot
    /// be followed by 13_victory.
    /// </summary>
    void HandleEvent(Spine.TrackEntry trackEntry)
    {
        string spineEventName = trackEntry.Animation.name;
        if (spineEventName == RoleView.AniName_Victory[0])
        {
            doReady(0);
            return;
        }
        if (spineEventName == RoleView.AniName_Victory[1])
        {
            doReady(1);
            return;
        }
        if (spineEventName == RoleView.AniName_Victory[2])
        {
            doReady(2);
            return;
        }
        if (spineEventName == RoleView.AniName_Victory[3])
        {
            doReady(3);
            return;
        }
    }

    /// <summary>
    /// Picks a random victory clip. If the pick equals sind it steps to the next one, wrapping, so
    /// with four clips sind 3 and a roll of 3 give 0. The default -1 never matches. The clip is
    /// one-shot, so its completion reaches HandleEvent.
    /// </summary>
    public void doReady(int sind = -1)
    {
        int ind = Random.Range(0, RoleView.AniName_Victory.Length);
        if (ind == sind)
        {
            ind = (ind + 1) % RoleView.AniName_Victory.Length;
        }
        m_roleAni.loop = false;
        m_roleAni.AnimationName = RoleView.AniName_Victory[ind];
    }

    /// <summary>
    /// Cuts the rise short, but only while the rising clip Jump[0] is set. The character falls from
    /// its current height to ground -200 over a time scaled by height: y = -100 (the jump's top)
    /// gives (200 - 100) / 200 * 0.7 = 0.35 s, and y = -200 gives 0. It then runs again.
    /// </summary>
    public void doDown()
    {
        if(m_roleAni.AnimationName == RoleView.AniName_Jump[0])
        {
            int groundY = -200;
            float fallTime = (((200 + m_role.transform.localPosition.y) / (200)) * 0.7f);
            // The running jump sequence is killed before being replaced so its landing callback
            // cannot fire as well.
            m_aniSequence.Kill();
            // Pauses any tweens targeting the skeleton before the new fall starts.
            m_roleAni.DOPause();
            m_aniSequence = DOTween.Sequence();
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                m_roleAni.AnimationName = RoleView.AniName_Jump[2];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY, fallTime).SetEase(Ease.InQuad));
            m_aniSequence.AppendCallback(delegate ()
            {
                doRun();
            });
            m_aniSequence.SetEase(Ease.InSine);
        }
    }

    /// <summary>
    /// Restores the looping run clip, the only state doJump starts from.
    /// </summary>
    public void doRun()
    {
        m_roleAni.loop = true;
        m_roleAni.AnimationName = RoleView.AniName_Run;
    }
    
    /// <summary>
    /// Acts only from the run clip. It plays a random jump voice unless the menu is hidden, rises
    /// 100 units above ground -200 in 0.3 s, switches to the falling clip, lands in 0.5 s and runs
    /// again, about 0.8 s in all.
    /// </summary>
    public void doJump()
    {
        if (m_roleAni.AnimationName == RoleView.AniName_Run)
        {
            m_aniSequence.Kill();
            m_roleAni.DOPause();

            if(!m_isPause)
            {
                int jumpmusic = Random.Range(0, RoleView.MUSIC_JUMP.Length);
                AudioManager.PlayEffectAudio(RoleView.MUSIC_JUMP[jumpmusic], false, false);
            }

            int groundY = -200;
            m_aniSequence = DOTween.Sequence();
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                // While this rising clip is set doDown may cut the jump short. Once the next
                // callback sets Jump[2], it no longer can.
                m_roleAni.AnimationName = RoleView.AniName_Jump[0];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY + 100, 0.3f).SetEase(Ease.OutCubic));
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                m_roleAni.AnimationName = RoleView.AniName_Jump[2];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY, 0.5f).SetEase(Ease.InSine));
            m_aniSequence.AppendCallback(delegate ()
            {
                doRun();
            });
            m_aniSequence.SetEase(Ease.InQuad);
        }
    }

    // Update is called once per frame
    void Update() {

        

        // Escape closes only the first open panel in this order, so stacked panels close one per
        // press. Only when none is open does the press go to the Android side as doback.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_missionView.gameObject.activeSelf)
            {
                m_missionView.gameObject.SetActive(false);
            }
            else if (m_saveView.gameObject.activeSelf)
            {
                m_saveView.gameObject.SetActive(false);
            }
            else if (m_failView.gameObject.activeSelf)
            {
                m_failView.gameObject.SetActive(false);
            }
            else if (m_sysView.gameObject.activeSelf)
            {
                m_sysView.gameObject.SetActive(false);
            }
            else if (m_shopView.gameObject.activeSelf)
            {
                m_shopView.gameObject.SetActive(false);
            }
            else if (m_mainView.gameObject.activeSelf)
            {
                // The game view gets exitGame before it is hidden.
                m_mainView.GetComponent<MainGameView>().exitGame();
                m_mainView.gameObject.SetActive(false);
            }
            else if (m_skinView.gameObject.activeSelf)
            {
                m_skinView.gameObject.SetActive(false);
            }
            else
            {
                // All three callbacks are empty, so nothing here reacts to the result.
                AndroidControl.Instance.CallAndroidFunc("doback",
                    string.Empty,
                    delegate ()
                    {
                    },
                    delegate ()
                    {
                    },
                    delegate ()
                    {
                    });
            }
        }
    }

    /// <summary>
    /// Wraps the saved mission index into 0..m_missionsMax and maps 0 to 1, so index m_missionsMax
    /// + 1 shows mission 1. Both labels show that number, and the mission's colour entry tints the
    /// backgrounds: Bg1, Bg4 and Bg5 take m_color, while Bg2, Bg3, Bg6 and Bg7 take m_btncolor.
    /// </summary>
    public void reflushUi()
    {
        int missind = Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd;
        missind = missind % (AppConst.m_missionsMax + 1);
        if (missind == 0)
        {
            missind = 1;
        }

        m_mis1Txt.text = missind + string.Empty;
        m_mis2Txt.text = missind + string.Empty;

        // m_missionStrData needs an entry for each index this wrap can produce, from 1 to
        // m_missionsMax.
        m_Bg1.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_color;
        m_Bg2.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_btncolor;
        m_Bg3.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_btncolor;
        m_Bg4.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_color;
        m_Bg5.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_color;
        m_Bg6.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_btncolor;
        m_Bg7.color = AppConst.m_missionColorData[AppConst.m_missionStrData[missind].m_colorInd].m_btncolor;

}

    public void reflushMis()
    {
        int missind = Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd;
        // Wraps with a fixed 21 rather than m_missionsMax + 1, so 21 maps to 1 and 25 to 4,
        // selecting sprite color_1 or color_4.
        missind = missind % (21);
        if (missind == 0)
        {
            missind = 1;
        }


        m_misBgLogo.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/color_" + missind);
    }

    public void clickMissionBtn()
    {
        // Escape in Update closes this panel again.
        m_missionView.gameObject.SetActive(true);
        AudioManager.PlayEffectAudio("button", false, false);
    }

    public void clickSkinBtn()
    {
        m_skinView.gameObject.SetActive(true);
        AudioManager.PlayEffectAudio("button", false, false);
    }

    public void clickGame()
    {

        // Starts the saved mission in GameManager before switching views. Hiding this menu fires
        // OnDisable, which mutes the demo's jump voice, and initGame runs on the game view only
        // after it is active.
        Util.Singleton<GameManager>.Instance.startGame(Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd);
        this.transform.gameObject.SetActive(false);
        m_mainView.gameObject.SetActive(true);
        m_mainView.GetComponent<MainGameView>().initGame();

        AudioManager.PlayEffectAudio("button", false, false);
    }
}
