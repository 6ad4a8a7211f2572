/*
 * After an optional delay, turns the object about its local Z axis once by m_rVal times m_desiner
 * degrees, then optionally by m_rrVal; it does not loop.
 */
using UnityEngine;
using DG.Tweening;

public class Roata1AnimationZ_a : MonoBehaviour
{
    public float m_duration = 1;
    public Ease m_Ease = Ease.Linear;
    public float m_delay;
    public int m_desiner = 1;
    public int m_rVal=30;
    public int m_rrVal;
    Sequence mySequence;
    void Start ()
    {
        if (m_delay > 0) {
            Invoke ("doEf", m_delay);
        } else
            doEf ();
    }

    void doEf ()
    {
        Vector3 tmpRotat = new Vector3 (0, 0, m_rVal * m_desiner);

        mySequence = DOTween.Sequence ();
        mySequence.Append (transform.DOLocalRotate (tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));

        // Zero skips the second turn; m_rVal 30 with m_rrVal -30 swings out and back to the start.
        if (m_rrVal != 0) {
            Vector3 tmpRotat1 = new Vector3 (0, 0, m_rrVal * m_desiner);
            mySequence.Append (transform.DOLocalRotate (tmpRotat1, 
                m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        }
    }
  
    void Update ()
    {
    }
}
