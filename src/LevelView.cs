/*
 * Builds the level list once in Start, one LevelItemView per mission numbered 1 to
 * AppConst.m_missionsMax, with m_itemList[n - 1] holding mission n. Opening the list hides the
 * main menu and moves the selection marker to the current mission; closing it shows the menu
 * again. Picking an unlocked mission makes it current and closes the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelView : MonoBehaviour {

    public static LevelView m_this;
    public Transform m_Group;
    private List<LevelItemView> m_itemList;

    /// <summary>
    /// Counts openings of this list; unlike GameObjView's static counter, it belongs to this
    /// instance.
    /// </summary>
    private int m_adInd = 0;
    // Use this for initialization
    void Start ()
    {
        m_this = this;
        m_itemList = new List<LevelItemView>();
        for (int i = 0; i < AppConst.m_missionsMax; i++) {
            GameObject prefab = GameObject.Instantiate( ResourcesLoad.Load< GameObject>("Prefab/Level/LevelItem"));
            prefab.GetComponent<LevelItemView>().m_ind = (i + 1);
            prefab.transform.SetParent(m_Group);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.one;

            if (i == Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd-1) {
                prefab.GetComponent<LevelItemView>().m_selectLogo.gameObject.SetActive(true);
            }
            
            m_itemList.Add(prefab.GetComponent<LevelItemView>());
        }
	}
    void OnEnable() {
        // OnEnable runs before Start on the first opening, when the list does not exist yet; in
        // that case Start marks the current mission itself.
        if (m_itemList != null) {
            for (int i = 0; i < m_itemList.Count; i++)
            {
                m_itemList[i].m_selectLogo.gameObject.SetActive(false);
            }
            m_itemList[Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd - 1].m_selectLogo.gameObject.SetActive(true);
        }
        MainMenuView.m_this.gameObject.SetActive(false);

        m_adInd++;
        // Every fourth opening shows ad "7" and resets the count.
        if (m_adInd >= 4)
        {
            m_adInd = 0;
            ControlsBase<AdControl>.Instance.ShowAd("7", delegate ()
            {
            }, delegate ()
            {
            });
        }
    }
    void OnDisable()
    {
        MainMenuView.m_this.gameObject.SetActive(true);
    }
    public void clickItem(int ind)
    {
        // Locked missions, with MissData 0, ignore the click.
        if (Util.Singleton<GameManager>.Instance.m_UserInfo.MissData[ind] == 1)
        {
            m_itemList[Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd - 1].m_selectLogo.gameObject.SetActive(false);
            Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd = ind;
            m_itemList[Util.Singleton<GameManager>.Instance.m_UserInfo.MissonInd - 1].m_selectLogo.gameObject.SetActive(true);
            clickClose();
            Util.Singleton<GameManager>.Instance.OnPause();
        }
    }
    public void clickClose() {
        this.gameObject.SetActive(false);
        // Closing also hides MainMenuView's m_mainView, then calls the menu's two refresh methods
        // after the mission change.
        MainMenuView.m_this.m_mainView.gameObject.SetActive(false);

        MainMenuView.m_this.reflushUi();
        MainMenuView.m_this.reflushMis();
        AudioManager.PlayEffectAudio("button", false, false);
    }
    void Update () {
		
	}
}
