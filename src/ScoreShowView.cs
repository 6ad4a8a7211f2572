using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreShowView : MonoBehaviour
{
    public Text m_Txt;
    // Start is called before the first frame update
    void Start()
    {
        Sequence seq = DOTween.Sequence();
        // Both tweens begin at 0.2 s. The popup rises 50 units and fades over 1 s, then is removed
        // at 1.2 s.
        seq.Insert(0.2f,   
                transform.DOLocalMoveY(transform.localPosition.y + 50, 1f));
        seq.Insert(0.2f,
                    m_Txt.DOFade(0, 1f));
        seq.AppendCallback(showEnd);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void showEnd()
    {
        // The popup is detached before Destroy so it leaves its parent immediately.
        transform.SetParent(null);
        Destroy(gameObject);
    }
}
