/*
 * After an optional delay, spins the object about its local Z axis forever with DOTween, with no
 * pause between turns.
 */
using UnityEngine;
using DG.Tweening;

public class Roata1AnimationZ2 : MonoBehaviour
{
    public float m_duration = 1;
    public Ease m_Ease = Ease.Linear;
    public float m_pause;
    public float m_delay;
    public int m_desiner = 1;
    void Start ()
    {
        if (m_delay > 0) {
            Invoke ("doEf", m_delay);
        } else
            doEf ();
    }

    void doEf ()
    {
        // Each turn is -360 times m_desiner degrees added to the current angle, so 2 gives -720
        // per cycle.
        Vector3 tmpRotat = new Vector3 (0, 0, -360 * m_desiner);

        Sequence mySequence = DOTween.Sequence ();
        mySequence.Append (transform.DOLocalRotate (tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        mySequence.SetLoops (-1);
        mySequence.SetEase (m_Ease);
    }

    void Update ()
    {
    }
}
