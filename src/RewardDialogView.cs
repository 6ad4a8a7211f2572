using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A single-instance dialog; Instance is assigned in ViewBase.Awake.
/// </summary>
public class RewardDialogView : ViewBase<RewardDialogView>
{
    public Text m_Content;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

}
