/*
 * Shows one mission in the level list with its number. It uses a locked sprite while MissData for
 * that mission is 0 and otherwise the mission's colour sprite, scaled by the mission's size.
 * Clicking forwards the number to LevelView.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelItemView : MonoBehaviour {

    public Image m_indView;
    public Image m_selectLogo;
    public Text m_levInd;

    public int m_ind;
	// Use this for initialization
	void Start () {
        m_levInd.text = m_ind + "";
        reView();
        m_indView.transform.localScale = new Vector3(AppConst.m_missionStrData[m_ind].m_size, AppConst.m_missionStrData[m_ind].m_size, AppConst.m_missionStrData[m_ind].m_size);
    }
    void OnEnable() {
        reView();
    }
    private void reView() {
        // Skips m_ind 0: LevelView numbers cells from 1, but OnEnable can run inside Instantiate
        // before that assignment.
        if (m_ind == 0) {
            return;
        }
        if (Util.Singleton<GameManager>.Instance.m_UserInfo.MissData[m_ind] == 0)
        {
            m_indView.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/0_02");
        }
        else {
            int index = m_ind % 21;
            if (index == 0)
            {
                index = 1;
            }
            m_indView.sprite = ResourcesLoad.Load<Sprite>("Texture/Ui/public/color_" + index);
        }
    }
    public void clickSelect() {
        LevelView.m_this.clickItem(m_ind);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
