/*
 * After an optional delay, spins the object about its local Y axis forever with DOTween, then
 * pauses after each cycle.
 */
using UnityEngine;
using DG.Tweening;

public class Roata1AnimationY : MonoBehaviour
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
        Vector3 tmpRotat = new Vector3 (0, 360 * m_desiner, 0);

        Sequence mySequence = DOTween.Sequence ();
        // LocalAxisAdd adds to the current angle, so 360 times m_desiner is that many full turns
        // and not a no-op.
        mySequence.Append (transform.DOLocalRotate (tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        mySequence.AppendInterval (m_pause);
        mySequence.SetLoops (-1);
        mySequence.SetEase (m_Ease);
    }

    void Update ()
    {
    }
}
