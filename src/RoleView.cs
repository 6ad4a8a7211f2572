/*
 * Controls the in-game Spine character running on a rotating ring. It jumps and drops on request,
 * ends the game through GameObjView when it touches a Trap collider, and can be revived with save.
 * Progress comes from the parent's z rotation: while running, Update adds each frame's turn to
 * m_runVal and passes it through GameObjView, and doRun and doJump report the angles where running
 * resumes and a jump starts. Jumps, drops and falls share one DOTween sequence in m_aniSequence.
 * m_isDie blocks every action until save clears it.
 */
using UnityEngine;
using DG.Tweening;

public class RoleView : MonoBehaviour {
    public static string AniName_Run = "01_run";
    public static string[] AniName_Jump = new string[] { "02_jump", "03_jump", "04_jump" };
    public static string[] AniName_Death = new string[] { "05_death", "06_death", "07_death", "08_death", "09_death", "10_death", "11_death" };
    /// <summary>
    /// Four victory clips, matching the four branches of HandleEvent.
    /// </summary>
    public static string[] AniName_Victory = new string[] { "12_victory", "13_victory", "14_victory", "15_victory" };

    /// <summary>
    /// Sound names picked at random by index, using each array's Length.
    /// </summary>
    public static string[] MUSIC_JUMP = new string[] { "jump_voice", "jump_voice-01", "jump_voice-02", "jump_voice-03", "jump_voice-04", "jump_voice-05", "jump_voice-06","jump_voice-07", "jump_voice-08", "jump_voice-09", "jump_voice-10" };
    public static string[] MUSIC_LAND = new string[] { "land"};
    public static string[] MUSIC_DIE = new string[] { "dead_voice" , "dead_voice-01", "dead_voice-02", "dead_voice-03", "dead_voice-04", "dead_voice-05", "dead_voice-06"};
    public static string[] MUSIC_WIN = new string[] { "win_music_1", "win_music_2", "win_music_3" };
    public Transform m_role;
    public Spine.Unity.SkeletonAnimation m_roleAni;
    /// <summary>
    /// False for 0.2 s after a jump begins. A doDown in that window only sets m_isDoDown, which
    /// initJump then carries out.
    /// </summary>
    private bool m_isCanDown = false;
    private bool m_isDoDown = false;
    public bool m_isWin = false;
    /// <summary>
    /// Set by the first doRun. Until then Update tracks nothing, and HandleEvent still chains
    /// victory clips.
    /// </summary>
    private bool m_isStart = false;
    private bool m_isDie = false;
    /// <summary>
    /// Degrees accumulated since running resumed, as returned by GameObjView. m_runValLast holds
    /// the angle read on the previous frame.
    /// </summary>
    private float m_runVal = 0;
    private float m_runValLast = 0;

    private Sequence m_aniSequence;
    public Roata1Animation m_rota;

    private bool m_isShowSave;
    private bool m_isShowAni;

    /// <summary>
    /// Ground scale from mission data: ground sits at -200 * m_size, so 1.5 gives -300.
    /// </summary>
    private float m_size = 1;

    /// <summary>
    /// Dressed skin. changgeInd skips a request equal to it, so starting at 1 means skin 1 is not
    /// loaded.
    /// </summary>
    public int m_roidInd = 1;

    void Start()
    {
        m_roleAni.loop = true;
        m_roleAni.AnimationName = string.Empty;
        m_roleAni.AnimationName = AniName_Run;
        m_roleAni.state.Complete += HandleEvent;

        // The raw saved index is used here, without the wrap the menu applies.
        int missind = Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd;
        m_size = AppConst.m_missionStrData[missind].m_size;
        this.transform.localScale = Vector3.one * AppConst.m_missionStrData[missind].m_roleScale;

        changgeInd(Util.Singleton<GameManager>.Instance.m_UserInfo.SkinInd);
    }

    /// <summary>
    /// Same slot replacement as in the menu: ind 7 loads the matchman_07 folder and ind 10 loads
    /// matchman_10.
    /// </summary>
    public void changgeInd(int ind)
    {
        if (m_roidInd == ind)
        {
            return;
        }

        string specino = "01";
        string skinString = "0" + ind;

        if(ind >= 10)
        {
            skinString = string.Empty + ind;
        }

        string[] slots = new string[] {"_body","_head","_leftarn","_leftfoot","_lefthand","_leftleg"
            ,"_neck","_rightarm","_rightfoot","_righthand","_rightleg","_tail"};

        for (int i = 0; i < slots.Length; i++)
        {
            string slotName = "matchman_" + specino + slots[i];         // 获取插槽名
            Spine.Slot currentSlot = m_roleAni.skeleton.FindSlot(slotName);      // 通过插槽名获取插槽
            Texture2D texture = Resources.Load<Sprite>("Texture/Matchman_Skin/matchman_" + skinString + "/matchman_" + skinString + slots[i]).texture;
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(currentSlot, texture);      //用现有皮肤替换currentSlot插槽默认皮肤
        }

        m_roidInd = ind;
    }

    void HandleEvent(Spine.TrackEntry trackEntry)
    {
        // Completions are ignored while a level is in play and not yet won. Before the first run,
        // or after a win, a finished victory clip is followed by a different one.
        if(m_isStart && (!m_isWin))
        {
            return;
        }
        string spineEventName = trackEntry.Animation.name;
        if (spineEventName == AniName_Victory[0])
        {
            doReady(0);
            return;
        }
        if (spineEventName == AniName_Victory[1])
        {
            doReady(1);
            return;
        }
        if (spineEventName == AniName_Victory[2])
        {
            doReady(2);
            return;
        }
        if (spineEventName == AniName_Victory[3])
        {
            doReady(3);
            return;
        }
    }

    void Update()
    {
        // Counts turn only while alive, started and on the run clip, so rotation during a jump is
        // not added here.
        if (m_isDie || (!m_isStart) || m_roleAni.AnimationName != AniName_Run)
        {
            return;
        }

        // Adds the rotation since last frame; +360 and %360 keep the step positive across the
        // 0/360 wrap, e.g. 2 after 358 gives 4. Subtracting first keeps a ring that has not moved
        // at exactly 0.
        m_runVal += (((base.transform.parent.localRotation.eulerAngles.z - m_runValLast) + 360) % 360);
        m_runValLast = base.transform.parent.localRotation.eulerAngles.z;
        // The value GameObjView returns replaces the running total.
        m_runVal = GameObjView.m_this.flushJindu(m_runVal);
    }
    

    /// <summary>
    /// During the first 0.2 s of a jump this only records the request. After that, while still
    /// rising on Jump[0], it stops the rise and falls from the current height. For example, with
    /// m_size 1 at y = -120 the fall takes (200 - 120) / 200 * 0.7 = 0.28 s.
    /// </summary>
    public void doDown()
    {
        if (m_isDie)
        {
            return;
        }

        if (m_roleAni.AnimationName == AniName_Jump[0])
        {
            if (!m_isCanDown)
            {
                m_isDoDown = true;
                return;
            }
            m_aniSequence.Pause();
            m_role.DOPause();
            int groundY = (int)(-200f * m_size);
            float fallTime = (((200f * m_size + m_role.transform.localPosition.y) / (200 * m_size) ) * 0.7f );
            m_aniSequence.Kill();
            m_roleAni.DOPause();
            m_aniSequence = DOTween.Sequence();
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                m_roleAni.AnimationName = AniName_Jump[2];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY, fallTime).SetEase(Ease.InQuad));
            m_aniSequence.AppendCallback(delegate ()
            {
                // On landing it restarts m_rota with 1 and runs again, unless the character died
                // during the fall.
                if (!m_isDie)
                {
                    m_rota.reStart(1);
                    doRun();
                }
            });
            m_aniSequence.SetEase(Ease.InSine);
        }
    }

    public void doRun()
    {
        if (m_isDie)
        {
            return;
        }

        // Reports the angle where running resumes and takes GameObjView's result as the new total.
        // The same angle becomes last frame's, so Update's first step adds zero.
        m_runVal = GameObjView.m_this.addJindu(base.transform.parent.localRotation.eulerAngles.z);
        m_isStart = true;
        m_roleAni.loop = true;
        m_runValLast = base.transform.parent.localRotation.eulerAngles.z;
        m_roleAni.AnimationName = AniName_Run;
    }

    /// <summary>
    /// Revives the character: m_isDie is cleared and running resumes at once, and the character
    /// blinks every 0.1 s. After 1 s, saveEnd stops the blink and turns the box collider back on,
    /// which onColl turned off on the Trap hit.
    /// </summary>
    public void save()
    {
        this.Invoke("saveEnd",1);
        m_isShowSave = true;
        this.Invoke("showSave",0.1f);
        m_isDie = false;
        doRun();
    }

    void showSave()
    {
        // The first call after saveEnd forces the skeleton visible and stops rescheduling, so the
        // blink always ends with the character shown.
        if(!m_isShowSave)
        {
            m_isShowAni = true;
            this.m_roleAni.gameObject.SetActive(true);
            return;
        }
        if (m_isShowAni)
        {
            m_isShowAni = false;
            this.m_roleAni.gameObject.SetActive(false);
        }
        else
        {
            m_isShowAni = true;
            this.m_roleAni.gameObject.SetActive(true);
        }
        this.Invoke("showSave", 0.1f);
    }

    void saveEnd()
    {
        m_isShowSave = false;
        this.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Runs once per death. It falls from the current height to ground with Death[5] and a random
    /// death voice. No callback follows, so the character stays down until save.
    /// </summary>
    public void doDie()
    {
        if(m_isDie)
        {
            return;
        }
        m_isDie = true;
        int groundY = (int)(-200f * m_size);
        float fallTime = (((200f * m_size + m_role.transform.localPosition.y) / (200f * m_size) ) * 0.7f );
        // Stops any jump or drop still moving m_role.
        m_aniSequence.Kill();
        m_roleAni.DOPause();
        m_aniSequence = DOTween.Sequence();
        m_aniSequence.AppendCallback(delegate ()
        {
            m_roleAni.loop = false;
            m_roleAni.AnimationName = AniName_Death[5];
        });
        m_aniSequence.Append(m_role.DOLocalMoveY(groundY, fallTime).SetEase(Ease.InQuad));
        m_aniSequence.SetEase(Ease.InSine);

        int musind = Random.Range(0, MUSIC_DIE.Length);

        AudioManager.PlayEffectAudio(MUSIC_DIE[musind], false, false);
    }

    /// <summary>
    /// Same pick as in the menu, so sind 3 and a roll of 3 give 0. Nothing happens once dead.
    /// </summary>
    public void doReady(int sind = -1)
    {
        if (m_isDie)
        {
            return;
        }
        int ind = Random.Range(0, AniName_Victory.Length);
        if (ind == sind)
        {
            ind = (ind + 1) % AniName_Victory.Length;
        }
        m_roleAni.loop = false;
        m_roleAni.AnimationName = AniName_Victory[ind];
    }

    /// <summary>
    /// Acts only from running. It restarts m_rota with 1.5, plays a random jump voice, and rises
    /// 100 units above -200 * m_size in 0.3 s; the 100 is not scaled. It then lands in 0.5 s with
    /// the landing sound, restarts m_rota with 1 and calls doRun.
    /// </summary>
    public void doJump()
    {
        if (m_isDie)
        {
            return;
        }
        if (m_roleAni.AnimationName == AniName_Run)
        {
            m_aniSequence.Kill();
            m_roleAni.DOPause();

            if (!m_isDie)
            {
                m_rota.reStart(1.5f);
            }
            int jumpmusic = Random.Range(0, MUSIC_JUMP.Length);
            AudioManager.PlayEffectAudio(MUSIC_JUMP[jumpmusic], false, false);

            int groundY = (int)(-200f * m_size);
            m_aniSequence = DOTween.Sequence();
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                m_roleAni.AnimationName = AniName_Jump[0];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY + 100, 0.3f).SetEase(Ease.OutQuint));
            m_aniSequence.AppendCallback(delegate ()
            {
                m_roleAni.loop = false;
                m_roleAni.AnimationName = AniName_Jump[2];
            });
            m_aniSequence.Append(m_role.DOLocalMoveY(groundY, 0.5f).SetEase(Ease.InSine));
            m_aniSequence.AppendCallback(delegate ()
            {
                if (!m_isDie)
                {

                    int musindland = Random.Range(0, MUSIC_LAND.Length);
                    AudioManager.PlayEffectAudio(MUSIC_LAND[musindland], false, false);

                    m_rota.reStart(1);
                    doRun();
                }
            });
            m_aniSequence.SetEase(Ease.InQuad);

            m_isCanDown = false;
            m_isDoDown = false;
            // Locks doDown for 0.2 s. initJump reopens it and carries out any drop asked for
            // meanwhile.
            this.Invoke("initJump",0.2f);

            // Reports the take-off angle so the run segment ends here.
            GameObjView.m_this.endJindu(base.transform.parent.localRotation.eulerAngles.z);
        }
    }

    void initJump()
    {
        m_isCanDown = true;
        if (m_isDoDown)
        {
            doDown();
        }
        else
        {
            m_isCanDown = true;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        onColl(collider);
    }

    void onColl(Collider collider)
    {
        // Collisions are ignored after a win. A Trap turns off the box collider so it fires once,
        // ends the game as a loss, and vibrates when the user's YaoState is set. A Guid shows the
        // step stored on its GuidView.
        if (m_isWin)
        {
            return;
        }

        string colliderTag = collider.gameObject.tag;
        if (colliderTag == "Trap")
        {
            this.GetComponent<BoxCollider>().enabled = false;
            GameObjView.m_this.endGame(false);

            if (Util.Singleton<GameManager>.Instance.m_UserInfo.YaoState)
            {
                Handheld.Vibrate();
            }
        }
        else if (colliderTag == "Guid")
        {
            GameObjView.m_this.showGuidStep(collider.GetComponent<GuidView>().m_guitStep);
        }
    }
}
