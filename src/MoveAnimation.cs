/*
 * Pushes the object forward along its own Z axis on every physics step while m_isStart is true.
 */
using UnityEngine;
using DG.Tweening;

public class MoveAnimation : MonoBehaviour
{
    public bool m_isStart;
    public float m_duration = 10;
    public Ease m_Ease = Ease.Linear;
    public float m_delay;
    public int m_desiner = 1;
    public Rigidbody m_rigid;
    void Start ()
    {
        if (m_delay > 0) {
            Invoke ("doEf", m_delay);
        } else
            doEf ();
    }

    void doEf ()
    {
    }

    void FixedUpdate ()
    {

        if (m_isStart) {
            // m_duration acts as a speed: the default 10 at a 0.02 s fixed step moves 0.2 units
            // per step.
            transform.Translate (new Vector3 (0, 0, m_duration * Time.fixedDeltaTime)); 
        } else {
        }
    }
}
