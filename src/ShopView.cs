/*
 * Freezes game time while the shop is open and restores it when closed.
 */
using UnityEngine;

public class ShopView : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    public void clickClose()
    {
        this.gameObject.SetActive(false);
        AudioManager.PlayEffectAudio("button", false, false);
    }

    public void clickAd()
    {
        // The first and third callbacks each add 10 coins. The second and third close the shop.
        AdControl.Instance.ShowClickAd("6", delegate ()
        {
            Util.Singleton<GameManager>.Instance.addCoin(10);
        }, delegate ()
        {
            this.clickClose();
        }, delegate ()
        {
            Util.Singleton<GameManager>.Instance.addCoin(10);
            this.clickClose();
        });
    }
}
