/*
 * Shows a locked skin's name and picture and lets the player buy it for 20 coins. showView must
 * run first, because it stores the index that clickBuy unlocks and hands to SkinView for
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinInfoView : MonoBehaviour
{
    public Text m_nameTxt;
    public Text m_tjTxt;
    public Image m_role;
    int m_ind = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void showView(string str, int ind)
    {
        m_nameTxt.text = str;
        // Indexes below 10 get a leading zero, so 7 loads matchman_unlock_07 and 12 loads
        // matchman_unlock_12.
        if(ind < 10)
        {
            m_role.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/Matchman_unlock/matchman_unlock_0" + ind);
        }
        else
        {
            m_role.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/Matchman_unlock/matchman_unlock_" + ind);
        }
        
        m_ind = ind;
        m_role.SetNativeSize();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void clickClose()
    {
        gameObject.SetActive(false);
    }
    public void clickBuy()
    {
        // The result of addCoin(-20) decides the purchase; when it returns false nothing is
        // unlocked and only a tip appears over the main menu's dialog background.
        if (GameManager.Instance.addCoin(-20))
        {
            GameManager.Instance.m_UserInfo.SkinData[m_ind] = 1;
            gameObject.SetActive(false);
            SkinView.m_this.clickItem(m_ind);

            ControlsBase<AdControl>.Instance.ShowAd("4", delegate () {

            }, delegate () {

            });
        }
        else
        {
            TipsDialogView.showTips("金币不足哦!", MainMenuView.m_this.m_dialogBg);
        }
    }
}
