/*
 * One cell of the skin grid, showing skin m_ind; SkinView sets m_ind before Start runs reView. A
 * click selects an owned skin or opens the purchase panel for a locked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItemView : MonoBehaviour
{
    public Transform m_select;
    public Image m_role;
    public Text m_nameTxt;
    public int m_ind = 0;
    // Start is called before the first frame update
    void Start()
    {
        reView();
    }
    public void reView()
    {
        // Only owned skins swap in the unlocked picture, with the same zero-padding as the info
        // panel; locked cells keep the prefab's sprite.
        if (GameManager.Instance.m_UserInfo.SkinData[m_ind] == 1)
        {
            if (m_ind < 10)
            {
                m_role.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/Matchman_unlock/matchman_unlock_0" + m_ind);
            }
            else
            {
                m_role.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/Matchman_unlock/matchman_unlock_" + m_ind);
            }
            m_role.SetNativeSize();
        }

        m_nameTxt.text = AppConst.m_skinNames[m_ind];
    }
    public void clickItem()
    {
        if (GameManager.Instance.m_UserInfo.SkinData[m_ind] == 1)
        {
            SkinView.m_this.clickItem(m_ind);
        }
        else
        {
            SkinView.m_this.m_skinInfoView.gameObject.SetActive(true);
            // The displayed name is passed along, so the panel shows the same text as the cell.
            SkinView.m_this.m_skinInfoView.GetComponent<SkinInfoView>().showView(m_nameTxt.text, m_ind);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
