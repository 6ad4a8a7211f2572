/*
 * Builds the 15-cell skin grid and keeps the selected skin in the user's SkinInd, which must lie
 * in 1 to 15 because list slot i holds skin i+1. Cells and the info panel reach this view through
 * the static m_this, set once every cell exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinView : MonoBehaviour
{
    public static SkinView m_this;
    public SkinInfoView m_skinInfoView;
    List<SkinItemView> m_itemList;
    public Transform m_Group;
    // Start is called before the first frame update
    void Start()
    {
        m_itemList = new List<SkinItemView>();
        for(int i = 1; i <= 15; i++)
        {
            GameObject obj = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Skin/SkinItem"));
            obj.GetComponent<SkinItemView>().m_ind = i;
            obj.transform.SetParent(m_Group);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.one;
            m_itemList.Add(obj.GetComponent<SkinItemView>());
        }
        m_this = this;

        clickItem(GameManager.Instance.m_UserInfo.SkinInd);
    }
    void reView()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            m_itemList[i].reView();

        }
    }
    public void clickClose()
    {
        gameObject.SetActive(false);
        // On close the main menu receives the chosen skin index.
        MainMenuView.m_this.changgeInd(GameManager.Instance.m_UserInfo.SkinInd);
        AudioManager.PlayEffectAudio("button");
    }
    public void clickItem(int ind)
    {
        // The old marker is hidden before SkinInd changes; with SkinInd 3 and a click on 7, slot
        // 2's marker is hidden and slot 6's shown.
        m_itemList[GameManager.Instance.m_UserInfo.SkinInd - 1].m_select.gameObject.SetActive(false);
        m_itemList[ind - 1].m_select.gameObject.SetActive(true);
        GameManager.Instance.m_UserInfo.SkinInd = ind;
        AudioManager.PlayEffectAudio("button");
        m_itemList[ind - 1].reView();
        GameManager.Instance.OnPause();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
