using UnityEngine;
using DG.Tweening;

/// <summary>
/// Like Roata1AnimationZ2, but driven from outside: doEf starts the endless turn, doStop ends it
/// and reStart changes its speed.
/// </summary>
public class Roata1Animation : MonoBehaviour
{
    public float m_duration = 1;
    public Ease m_Ease = Ease.Linear;
    public int m_desiner = 1;
    Sequence mySequence;

    public void doEf ()
    {
        // Adds 360 times m_desiner degrees around Z every m_duration seconds, from where it stands.
        mySequence.Kill ();
        Vector3 tmpRotat = new Vector3 (0, 0, 360 * m_desiner);

        mySequence = DOTween.Sequence ();
        mySequence.Append (transform.DOLocalRotate (tmpRotat, 
            m_duration, RotateMode.LocalAxisAdd).SetEase (m_Ease));
        mySequence.SetLoops (-1);
        mySequence.SetEase (m_Ease);
    }

    public void doStop ()
    {
        mySequence.Kill ();
    }

    /// <summary>
    /// Speed factor of the running turn: 1.5 while the runner jumps, 1 on landing.
    /// </summary>
    public void reStart (float speed)
    {
        if (mySequence != null) {
            mySequence.timeScale = speed;
        }
    }
}
