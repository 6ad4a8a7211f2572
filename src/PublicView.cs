using UnityEngine;

/// <summary>
/// Shared top-bar buttons that open the settings and shop panels.
/// </summary>
public class PublicView : MonoBehaviour {

    public Transform m_sysView;
    public Transform m_shopView;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void clickSysBtn()
    {
        m_sysView.gameObject.SetActive(true);
    }

    public void clickShopBtn()
    {
        m_shopView.gameObject.SetActive(true);
    }
}
