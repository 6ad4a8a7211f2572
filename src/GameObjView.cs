/*
 * Runs one level of a circular runner. Start reads the current mission's ring speed and size,
 * scales the ring and the role's radius, and spawns traps around the ring. Progress is drawn as
 * radial arcs. addJindu finds or opens the arc at an angle and returns how far into it that angle
 * lies. flushJindu grows the last arc and merges it with any arc it reaches. isEnd sums all arcs
 * into the percent shown on MainGameView. A full circle ends the game as a win. endGame also
 * handles losses by offering a revive or the restart buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameObjView : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it points at the most recently started level instance;
    /// MainGameView.saveRole reaches the running level through it.
    /// </summary>
    public static GameObjView m_this = null;
    public GameObject m_roleObj;
    public GameObject m_roleRunBg;
    public Image m_clBg;
    public Transform m_jinduBg;
    public Text m_guidTxt;
    public Transform[] m_guidTram;
    /// <summary>
    /// Progress arcs, one filled Image each. The last element is the arc being extended: addJindu
    /// moves a matched arc to the end or appends a new one there, and flushJindu grows only that
    /// one.
    /// </summary>
    private List<GameObject> m_jinduList;
    public GameObject m_trapBg;
    private struct runData
    {
        public float valS;
        public float valE;
    }
    public Color color;
    public float angle;
    public float radiusLong;
    public float radiusShort;

    public int m_lvInd = 1;
    /// <summary>
    /// Ring scale from the mission data; it also multiplies the 200-unit radius used for the role
    /// and most traps, and the scale of every progress arc.
    /// </summary>
    private float m_Size;


    // Use this for initialization
    void Start()

    {
        // The mission number indexes AppConst.m_missionStrData directly, while m_missionDatas
        // further down is indexed with the number minus one.
        int missionInd = Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd;
        float ringSpeed = AppConst.m_missionStrData[missionInd].m_speed;
        m_jinduList = new List<GameObject>();
        m_this=this;
        m_roleRunBg.GetComponent<Roata1Animation>().doStop();
        // Divides the ring animation's duration by the mission speed, so a speed of 2 halves it
        // and 0.5 doubles it.
        m_roleRunBg.GetComponent<Roata1Animation>().m_duration = m_roleRunBg.GetComponent<Roata1Animation>().m_duration / ringSpeed;
        m_roleObj.GetComponent<RoleView>().doReady(-1);

        // Invoke with zero delay does not run startGame inside Start; it runs later, after the
        // traps below have been created.
        Invoke("startGame", 0.0f);
        // Picks a colour sprite by mission number: 5 gives color_5, 21 gives 0 and is moved to
        // color_1, and 23 gives color_2, so the index stays within 1 to 20.
        int index = missionInd % 21;
        if (index == 0) {
            index = 1;
        }
        m_clBg.sprite = ResourcesLoad.Load< Sprite>("Texture/Ui/public/color_" + index);
        m_Size= AppConst.m_missionStrData[missionInd].m_size;
        m_clBg.transform.localScale = new Vector3(m_Size, m_Size, m_Size);
        // Places the role at the bottom of the ring, 200 units below the centre scaled by ring
        // size; with size 1.5 that is y = -300.
        m_roleObj.transform.localPosition = new Vector3(0,-200* m_Size,0);
        List<TrapData> trapList = Util.Singleton<GameManager>.Instance.m_missionDatas[Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd-1].trapDatas;
        // Each trap type is a separate prefab parented at the ring centre and turned about it.
        // Types 1, 2, 4 and 5 move their inner trap object to the role's radius so it sits on the
        // ring. Entries with any other ind are skipped.
        for (int i = 0; i < trapList.Count; i++)
        {
            if (trapList[i].ind == 1)
            {
                GameObject prefab = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap1"));
                prefab.transform.SetParent(m_trapBg.transform);
                prefab.SetActive(true);
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                prefab.transform.localScale = Vector3.one;
                // A z rotation of 270 turns the bottom-placed trap object a quarter turn around
                // the ring from the role's start; type 4 uses 90, which puts it on the opposite
                // side.
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 270);
                prefab.GetComponent<TrapView>().m_trapObj.transform.localPosition = new Vector3(0, -200* m_Size, 0);
                prefab.GetComponent<TrapView>().m_data = trapList[i];
            }
            else if (trapList[i].ind == 2)
            {
                GameObject prefab = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap2"));
                prefab.transform.SetParent(m_trapBg.transform);
                prefab.SetActive(true);
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 270);
                prefab.GetComponent<TrapView>().m_trapObj.transform.localPosition = new Vector3(0, -200* m_Size, 0);
                prefab.GetComponent<TrapView>().m_data = trapList[i];
            }
            else if (trapList[i].ind == 3)
            {
                GameObject prefab = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap3"));
                prefab.transform.SetParent(m_trapBg.transform);
                prefab.SetActive(true);
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                // Type 3 is shrunk to half size and left unrotated, and its inner object is not
                // moved, so its placement comes from the prefab itself.
                prefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 0);
                prefab.GetComponent<TrapView>().m_data = trapList[i];
            }
            else if (trapList[i].ind == 4)
            {
                GameObject prefab = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap4"));
                prefab.transform.SetParent(m_trapBg.transform);
                prefab.SetActive(true);
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 90);
                prefab.GetComponent<TrapView>().m_trapObj.transform.localPosition = new Vector3(0, -200* m_Size, 0);
                prefab.GetComponent<TrapView>().m_data = trapList[i];
            }
            else if (trapList[i].ind == 5)
            {
                GameObject prefab = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap5"));
                prefab.transform.SetParent(m_trapBg.transform);
                prefab.SetActive(true);
                prefab.transform.localPosition = new Vector3(0, 0, 0);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 270);
                prefab.GetComponent<TrapView>().m_trapObj.transform.localPosition = new Vector3(0, -200* m_Size, 0);
                prefab.GetComponent<TrapView>().m_data = trapList[i];
            }
        }
    }

    /// <summary>
    /// Given an angle pos in degrees, returns how far past the start of the covering arc it lies,
    /// or 0 after opening a new empty arc at pos. An arc covers start to start + fill*360, which
    /// can pass 360, so a pos not above the start is also tried as pos + 360. Example: an arc
    /// starting at 300 with fill 0.25 covers 300..390; pos 20 becomes 380, lies inside it, and
    /// returns 80.
    /// </summary>
    public float addJindu(float pos)
    {
        // With no arcs yet, the method falls through to create the first one.
        if (m_jinduList.Count == 0)
        {

        } else if (m_jinduList.Count == 1) {
            float val = m_jinduList[0].transform.localRotation.eulerAngles.z;

            float curLen = m_jinduList[0].GetComponent<Image>().fillAmount * 360;
            if (pos > val)
            {
                if (pos <= val + curLen)
                {
                    return pos - val;
                }
            }
            else
            {
                // A pos exactly equal to the arc's start lands here and matches only if the arc is
                // full, so it normally opens a new arc.
                if (pos + 360 >= val && pos + 360 <= val + curLen)
                {
                    return pos + 360 - val;
                }
            }
        }
        else {

            for (int i = 0; i < m_jinduList.Count; i++)
            {
                float val = m_jinduList[i].transform.localRotation.eulerAngles.z;

                float curLen = m_jinduList[i].GetComponent<Image>().fillAmount * 360;
                if (pos > val)
                {
                    if (pos <= val + curLen)
                    {
                        // Swaps the matched arc into the last slot, which makes it the one
                        // flushJindu grows; the previous last arc takes the matched arc's slot.
                        GameObject last = m_jinduList[m_jinduList.Count - 1];
                        m_jinduList[m_jinduList.Count - 1] = m_jinduList[i];
                        m_jinduList[i] = last;
                        return pos - val;
                    }
                }
                else
                {
                    if (pos + 360 >= val && pos + 360 <= val + curLen)
                    {
                        GameObject last = m_jinduList[m_jinduList.Count - 1];
                        m_jinduList[m_jinduList.Count - 1] = m_jinduList[i];
                        m_jinduList[i] = last;
                        return pos + 360 - val;
                    }
                }
            }
        }

        // No arc covers pos, so a new filled Image is built at the ring centre, rotated to pos
        // with fill 0, and appended so it becomes the current arc.
        GameObject arc = new GameObject();
        arc.AddComponent<Image>();
        arc.GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/0");
        arc.GetComponent<RectTransform>().sizeDelta = new Vector2(415, 415);
        m_jinduList.Add(arc);
        arc.transform.SetParent(m_jinduBg);
        arc.transform.localRotation = Quaternion.Euler(0, 0, pos);
        arc.transform.localPosition = new Vector3(0, 0, 0);
        // The negative x scale mirrors the image, so its clockwise radial fill grows
        // counter-clockwise on screen, the same way a positive z rotation turns. The bottom fill
        // origin matches the role's start at the bottom of the ring.
        arc.transform.localScale = new Vector3(-m_Size, m_Size, m_Size);
        arc.GetComponent<Image>().type = Image.Type.Filled;
        arc.GetComponent<Image>().fillMethod = Image.FillMethod.Radial360;
        arc.GetComponent<Image>().fillOrigin = (int)Image.Origin360.Bottom;
        arc.GetComponent<Image>().fillAmount = 0;
        return 0;
    }
    /// <summary>
    /// val is a distance in degrees from the current arc's start, in the same unit addJindu
    /// returns; val 90 sets fill to 0.25. The fill only grows, so a smaller val leaves it
    /// unchanged.
    /// </summary>
    public float flushJindu(float val)
    {
        if (m_jinduList.Count > 0)
        {
            GameObject lastObj = m_jinduList[m_jinduList.Count - 1];
            float fill = val / 360;
            if (lastObj.GetComponent<Image>().fillAmount <= fill)
            {
                lastObj.GetComponent<Image>().fillAmount = fill;
            }

            if (m_jinduList.Count > 1)
            {
                // After growing, the current arc's end angle, wrapped into 0..360, is checked
                // against each other arc. The first arc containing it is absorbed into the current
                // arc and the loop stops, so at most one merge happens per call.
                float nd = m_jinduList[m_jinduList.Count - 1].transform.localRotation.eulerAngles.z;
                float nLen = m_jinduList[m_jinduList.Count - 1].GetComponent<Image>().fillAmount * 360;
                float curVal = (nd + nLen) % 360;
                for (int i = 0; i < m_jinduList.Count - 1; i++)
                {
                    float val1 = m_jinduList[i].transform.localRotation.eulerAngles.z;
                    float curLen = m_jinduList[i].GetComponent<Image>().fillAmount * 360;
                    if (curVal >= val1)
                    {
                        if (curVal <= val1 + curLen)
                        {
                            // ins is the forward distance from the current start to the other
                            // arc's start. Example: a current start of 350 with length 30 ends at
                            // 20, and an arc at 10 with length 40 contains 20. ins becomes 10 +
                            // (360 - 350) = 20, and the new fill is (20 + 40) / 360, covering 350
                            // through 50.
                            float ins = val1 - nd;
                            if (val1 < nd)
                            {
                                ins = val1 + (360 - nd);
                            }
                            m_jinduList[m_jinduList.Count - 1].GetComponent<Image>().fillAmount = (ins + curLen) / 360;
                            // Only the list entry is removed; the absorbed arc's GameObject stays
                            // under m_jinduBg, covered by the extended arc, and no longer counts
                            // in isEnd.
                            m_jinduList.Remove(m_jinduList[i]);
                            break;
                        }
                    }
                    else {
                        if (curVal+360 >= val1 && curVal + 360 <= val1 + curLen)
                        {
                            float ins = val1 - nd;
                            if (val1 < nd) {
                                ins = val1 + (360 - nd);
                            }
                            m_jinduList[m_jinduList.Count - 1].GetComponent<Image>().fillAmount = (ins + curLen)/360;
                            m_jinduList.Remove(m_jinduList[i]);
                            break;
                        }
                    }
                }
            }
        }
        //判断进度结束
        if (isEnd())
        {
            // The check runs on every call, so the win fires as soon as the summed fill reaches a
            // full circle.
            endGame(true);
        }
        return val;
    }
    /// <summary>
    /// Sums the fill amounts of all listed arcs (0 when there are none) and writes the result to
    /// MainGameView as a whole percent, truncated and capped at 100. Fills 0.5 and 0.3 give 80%,
    /// 0.999 gives 99% and no win, and 1.05 gives 100%. Returns true once the sum reaches 1.
    /// </summary>
    private bool isEnd()
    {
        bool isEnd = false;
        float val = 0;
        if (m_jinduList.Count == 1)
        {
            val = m_jinduList[0].GetComponent<Image>().fillAmount;
        }
        else {
            for (int i = 0; i < m_jinduList.Count; i++)
            {
                val = val + m_jinduList[i].GetComponent<Image>().fillAmount;
            }
        }
        if (val >= 1)
            isEnd = true;

        int percent = (int)(val * 100);
        if (percent > 100) {
            percent = 100;
        }
        MainGameView.m_this.m_jinduVal = percent;
        MainGameView.m_this.m_jinduTxt.text = percent + "%";
        return isEnd;
    }

    public void endJindu(float pos)
    {
    }
    /// <summary>
    /// Called through the Invoke in Start. Starts the run and the ring animation, hides the guide
    /// text, and shows the guide markers only on mission 1; later missions hide them all.
    /// </summary>
    public void startGame()
    {
        m_roleObj.GetComponent<RoleView>().doRun();
        m_roleRunBg.GetComponent<Roata1Animation>().doEf();
        m_guidTxt.gameObject.SetActive(false);
        if (Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd == 1)
        {
            for (int i = 0; i < m_guidTram.Length; i++)
            {
                m_guidTram[i].gameObject.SetActive(true);
            }
        }
        else {
            for (int i = 0; i < m_guidTram.Length; i++)
            {
                m_guidTram[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Resumes play after a loss through RoleView.save, reached from MainGameView.saveRole, and
    /// restarts the ring animation that endGame stopped.
    /// </summary>
    public void saveGame() {
        m_roleObj.GetComponent<RoleView>().save();
        m_roleRunBg.GetComponent<Roata1Animation>().doEf();
    }
    /// <summary>
    /// A win arrives from flushJindu when the arcs fill the circle. Both outcomes stop the ring
    /// animation first.
    /// </summary>
    public void endGame(bool isWin)
    {

        m_roleRunBg.GetComponent<Roata1Animation>().doStop();

        if (isWin)
        {
            ControlsBase<AdControl>.Instance.ShowAd("2", delegate ()
            {
            }, delegate ()
            {
            });
            m_roleObj.GetComponent<RoleView>().m_isWin = true;
            m_roleObj.GetComponent<RoleView>().doReady(-1);
            // Missions below AppConst.m_missionsMax offer the next button; the last one offers the
            // mission and skin buttons instead.
            if (Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd < AppConst.m_missionsMax)
            {
                MainGameView.m_this.m_nextBtn.gameObject.SetActive(true);
            }
            else {
                MainGameView.m_this.m_missionBtn.gameObject.SetActive(true);
                MainGameView.m_this.m_skinBtn.gameObject.SetActive(true);
            }

            int winmusic = Random.Range(0, RoleView.MUSIC_WIN.Length);
            AudioManager.PlayEffectAudio(RoleView.MUSIC_WIN[winmusic], false, false);
            // MissData is indexed by mission number, as in LevelItemView, so winning mission n
            // writes 1 for n + 1 and unlocks it. The bounds check skips the write when n + 1 falls
            // outside the array.
            if (Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd + 1 < Util.Singleton<GameManager>.Instance.m_UserInfo.MissData.Length)
            {
                Util.Singleton<GameManager>.Instance.m_UserInfo.MissData[Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd + 1] = 1;
            }
            Util.Singleton<GameManager>.Instance.OnPause();
        }
        else {
            // A revive is offered only while GameManager.m_iSaveGame is false and progress has
            // reached at least 50%; otherwise the restart, mission and skin buttons appear.
            if (!Util.Singleton<GameManager>.Instance.m_iSaveGame && MainGameView.m_this.m_jinduVal >= 50)
            {
                m_roleObj.GetComponent<RoleView>().doDie();
                MainMenuView.m_this.m_saveView.gameObject.SetActive(true);
                MainMenuView.m_this.m_saveView.GetComponent<SaveView>().initShow();
            }
            else {
                m_roleObj.GetComponent<RoleView>().doDie();
                
                MainGameView.m_this.m_restartBtn.gameObject.SetActive(true);
                MainGameView.m_this.m_missionBtn.gameObject.SetActive(true);
                MainGameView.m_this.m_skinBtn.gameObject.SetActive(true);
            }
            // The counter is static, so every GameObjView shares it and it outlives a destroyed
            // level. The second loss shows an ad and resets the count, then the fourth does, and
            // so on.
            m_adInd++;
            if (m_adInd >= 2)
            {
                m_adInd = 0;
                ControlsBase<AdControl>.Instance.ShowAd("2", delegate ()
                {
                }, delegate ()
                {
                });
            }

        }
    }
    private static int m_adInd = 0;
    public void exitGame()
    {
        m_roleRunBg.GetComponent<Roata1Animation>().doStop();
    }

    public void clickJump()
    {
        m_roleObj.GetComponent<RoleView>().doJump();
    }

    public void clickDown()
    {
        m_roleObj.GetComponent<RoleView>().doDown();
    }

    /// <summary>
    /// Pauses game time and shows the guide text. Steps 1 to 3 each set their own text and hide
    /// their marker, m_guidTram at index step minus one. Any other step number only pauses and
    /// shows the text as it stands.
    /// </summary>
    public void showGuidStep(int stepInd)
    {
        Time.timeScale = 0;
        m_guidTxt.gameObject.SetActive(true);
        if (stepInd == 1)
        {
            m_guidTxt.text = "点击一下屏幕起跳";
            m_guidTram[0].gameObject.SetActive(false);
        }
        else if (stepInd == 2)
        {
            m_guidTxt.text = "按住屏幕跳的更高";
            m_guidTram[1].gameObject.SetActive(false);
        }
        else if (stepInd == 3)
        {
            m_guidTxt.text = "跑完这个圈吧";
            m_guidTram[2].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A touch first dismisses a visible guide text and restores game time, then always makes the
    /// role jump.
    /// </summary>
    public void OnTouchEnter()
    {

        if (m_guidTxt.gameObject.activeSelf)
        {
            Time.timeScale = 1;
            m_guidTxt.gameObject.SetActive(false);
        }
        clickJump();
    }
    /// <summary>
    /// Game time runs only while this level is enabled; disabling it freezes time until something
    /// enables a level again.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 1;
    }

    void OnDisable()
    {
        Time.timeScale = 0;
    }
    /// <summary>
    /// Releasing the touch calls RoleView.doDown, paired with the jump started in OnTouchEnter.
    /// </summary>
    public void OnTouchExit()
    {
        clickDown();
    }

    // Update is called once per frame
    void Update()
    {

    }



}
