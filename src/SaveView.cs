/*
 * Offers a revive with a countdown from 5, refilling a ring image each second, and revives through
 * an ad or by spending 10 coins. If time runs out it hides itself and shows MainGameView's
 * restart, mission and skin buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SaveView : MonoBehaviour {

    public Text m_timeTxt;
    public Image m_timeImg;
    private int m_times = 5;

    void Start()
    {
    }

    /// <summary>
    /// Must be called each time the panel opens; the Invoke chain it starts drives the count.
    /// </summary>
    public void initShow()
    {
        m_times = 5;
        m_timeTxt.text = m_times + string.Empty;
        m_timeImg.fillAmount = 0;
        m_timeImg.DOFillAmount(1, 1);
        this.Invoke("timeCall",1);
    }

    void timeCall()
    {
        m_times--;
        m_timeImg.fillAmount = 0;
        m_timeImg.DOPause();
        m_timeImg.DOFillAmount(1, 1);
        // Shows 4, 3, 2, 1 and 0 on successive seconds. The call after 0 makes the count -1, so
        // the panel closes about 6 s after initShow.
        if(m_times >= 0)
        {
            m_timeTxt.text = m_times + string.Empty;
            this.Invoke("timeCall", 1);

        }
        else
        {
            m_timeImg.DOPause();
            this.gameObject.SetActive(false);
            MainGameView.m_this.m_restartBtn.gameObject.SetActive(true);
            MainGameView.m_this.m_missionBtn.gameObject.SetActive(true);
            MainGameView.m_this.m_skinBtn.gameObject.SetActive(true);
        }
    }
    
    // Update is called once per frame
    void Update () {
		
	}

    public void clickClose()
    {
        m_timeImg.DOPause();
        this.gameObject.SetActive(false);
        this.CancelInvoke();
        // Declining cancels the countdown, sets m_iSaveGame and ends the game as a loss.
        Util.Singleton<GameManager>.Instance.m_iSaveGame = true;
        GameObjView.m_this.endGame(false);
    }

    public void clickAdSave()
    {
        m_timeImg.DOPause();
        bool isClick = true;
        // The second callback declines as clickClose does. The third resumes the ring and revives
        // through saveGame.
        AdControl.Instance.ShowClickAd("4", delegate ()
        {
            isClick = true;
        }, delegate ()
        {
            m_timeImg.DOPause();
            this.gameObject.SetActive(false);
            this.CancelInvoke();
            Util.Singleton<GameManager>.Instance.m_iSaveGame = true;
            GameObjView.m_this.endGame(false);
        }, delegate ()
        {
            m_timeImg.DOPlay();
            if (isClick)
            {
                this.CancelInvoke();
                Util.Singleton<GameManager>.Instance.saveGame();
                this.gameObject.SetActive(false);
            }
        });
    }

    public void clickCoinSave()
    {
        // addCoin(-10) returns false when the spend fails, and a tip then shows over the menu's
        // dialog background.
        if(Util.Singleton<GameManager>.Instance.addCoin(- 10))
        {
            this.CancelInvoke();
            m_timeImg.DOPause();
            this.gameObject.SetActive(false);
            Util.Singleton<GameManager>.Instance.saveGame();
        }
        else
        {
            TipsDialogView.showTips("金币不足哦!",MainMenuView.m_this.m_dialogBg);
        }
    }
}
