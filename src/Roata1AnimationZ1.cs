/*
 * After an optional delay, rocks the object about its local Z axis in an endless DOTween loop of
 * four equal swings and a pause.
 */
using UnityEngine;
using DG.Tweening;

public class Roata1AnimationZ1 : MonoBehaviour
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
        // With m_desiner 1 the angle goes 0, 50, 0, -50, 0, so each cycle ends where it began.
        Vector3 tmpRotat = new Vector3 (0, 0, 50 * m_desiner);

        Sequence mySequence = DOTween.Sequence ();
        mySequence.Append (transform.DOLocalRotate (tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        mySequence.Append (transform.DOLocalRotate (-tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        // The repeated negative step carries the swing past the start to the other side.
        mySequence.Append (transform.DOLocalRotate (-tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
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
