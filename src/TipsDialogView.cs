using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short tip over a dialog layer; it removes itself after two seconds of real time, so it also
/// goes while game time stands still.
/// </summary>
public class TipsDialogView : MonoBehaviour
{
    public Text m_tipsTxt;
    private float m_time = 0;

    public static void showTips(string str, Transform parent)
    {
        GameObject obj = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Dialog/TipsDialog"));
        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<TipsDialogView>().m_tipsTxt.text = str;
    }

    void Update()
    {
        m_time += Time.unscaledDeltaTime;
        if (m_time >= 2)
        {
            transform.SetParent(null);
            Destroy(gameObject);
        }
    }
}
