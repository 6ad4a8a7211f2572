/*
 * Hosts the running level. It keeps one instance of the GameLevelView1 prefab under
 * m_gameObjViewBg, along with the progress label and value that GameObjView writes and the
 * end-of-level buttons GameObjView turns on. Restart and next destroy the current level, create a
 * fresh one, hide the buttons and ask GameManager to start the mission. Escape discards the level
 * and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainGameView : MonoBehaviour {

    public Transform m_restartBtn;
    public Transform m_nextBtn;
    public Transform m_missionBtn;
    public Transform m_skinBtn;

    public Transform m_gameObjViewBg;
    public static MainGameView m_this;

    private GameObject m_gameObj;

    public Text m_jinduTxt;
    /// <summary>
    /// Whole-number progress percent; GameObjView.endGame reads it to decide whether a revive is
    /// offered at 50% or more.
    /// </summary>
    public int m_jinduVal = 0;
    void Start() {
        m_this = this;
    }

    /// <summary>
    /// Replaces the level instance with a fresh one and resets the progress label to 0%. Detaching
    /// from the parent first keeps the old object out of the hierarchy before Destroy runs at end
    /// of frame; deactivating it first runs its OnDisable (game time 0) before the new level's
    /// OnEnable (game time 1), not after.
    /// </summary>
    private void addGameObj(int ind) {
        try {
            if (m_gameObj != null)
            {
                m_gameObj.transform.parent = null;
                m_gameObj.SetActive(false);
                Destroy(m_gameObj);
                m_gameObj = null;
            }
        }
        catch (System.Exception) {

        }
        m_jinduVal = 0;
        m_jinduTxt.text = m_jinduVal + "%";
        m_gameObj = GameObject.Instantiate(ResourcesLoad.Load< GameObject>("Prefab/MainGame/GameLevelView1"));
        m_gameObj.transform.SetParent(m_gameObjViewBg);
        m_gameObj.transform.localPosition = new Vector3(0, 0, 0);
        m_gameObj.transform.localScale = Vector3.one;

        Util.Singleton<GameManager>.Instance.OnPause();
    }

    /// <summary>
    /// Does nothing unless a level exists. The old level is destroyed here, so addGameObj finds
    /// none and only builds the new one; the same mission is then started again.
    /// </summary>
    public void clickRestart() {
        if (m_gameObj != null)
        {
            m_gameObj.transform.parent = null;
            m_gameObj.SetActive(false);
            Destroy(m_gameObj);
            m_gameObj = null;
            m_restartBtn.gameObject.SetActive(false);
            m_nextBtn.gameObject.SetActive(false);
            addGameObj(1);
            Util.Singleton<GameManager>.Instance.startGame(Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd);

            m_this.m_missionBtn.gameObject.SetActive(false);
            m_this.m_skinBtn.gameObject.SetActive(false);
        }
    }
    public void clickNext() {
        if (m_gameObj != null)
        {
            m_gameObj.transform.parent = null;
            m_gameObj.SetActive(false);
            Destroy(m_gameObj);
            m_gameObj = null;
            m_restartBtn.gameObject.SetActive(false);
            m_nextBtn.gameObject.SetActive(false);
            addGameObj(1);
            // Moves to the next mission, capped at AppConst.m_missionsMax: with a maximum of 10,
            // mission 9 goes to 10 and mission 10 stays at 10.
            int ind = Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd + 1;
            if (ind >= AppConst.m_missionsMax)
            {
                ind = AppConst.m_missionsMax;
            }
            Util.Singleton<GameManager>.Instance.startGame(ind);

            MainMenuView.m_this.reflushUi();
            MainMenuView.m_this.reflushMis();

            m_this.m_missionBtn.gameObject.SetActive(false);
            m_this.m_skinBtn.gameObject.SetActive(false);
        }
        Util.Singleton<GameManager>.Instance.OnPause();
    }

    /// <summary>
    /// Hides the result buttons and lets the running level bring the role back through
    /// GameObjView.saveGame.
    /// </summary>
    public void saveRole() {
        m_restartBtn.gameObject.SetActive(false);
        m_nextBtn.gameObject.SetActive(false);
        GameObjView.m_this.saveGame();
    }

    public void initGame() {
        addGameObj(1);
        m_restartBtn.gameObject.SetActive(false);
        m_nextBtn.gameObject.SetActive(false);
        m_missionBtn.gameObject.SetActive(false);
        m_skinBtn.gameObject.SetActive(false);
    }

    public void exitGame()
    {
        m_gameObj.transform.parent = null;
        Destroy(m_gameObj);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape tears down the level and swaps this view for the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitGame();
            this.gameObject.SetActive(false);
            MainMenuView.m_this.transform.gameObject.SetActive(true);
        }
    }
}
