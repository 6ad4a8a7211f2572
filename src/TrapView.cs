/*
 * Runs one trap in the main game: configures it from its TrapData entries, blinks a warning image
 * while its collider is off, then arms it and starts its motion, shooting or timed removal.
 * Control goes Start, showEf, showTrap repeating through Invoke, then starMove, which may schedule
 * autoRemove; a multi-angle trap loops from autoRemove back into showTrap. m_trapInd picks the
 * behavior: 4 bounces, 3 and 5 fire projectile prefabs, 11 and 12 rise and destroy themselves.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class TrapView:MonoBehaviour
{
    public int m_trapInd = 1;
    public BoxCollider m_Collider;
    public Transform m_trapObj;
    /// <summary>
    /// Seconds before autoRemove; -1, or any value not above 0, leaves the trap in place.
    /// </summary>
    int m_stayTimes = -1;
    float m_shotTimes = 3;
    public Image m_showEf;
    int m_showTimes = 0;
    int m_showEfInd = 0;
    int m_posInd = 0;
    float m_size = 1;
    /// <summary>
    /// Number of blink steps, 0.2 seconds each, before the trap arms.
    /// </summary>
    float m_showEfMax = 10;
    public TrapData m_data;
    /// <summary>
    /// Rotation angles for a trap that turns between several positions; null when it has one.
    /// </summary>
    List<int> m_posList;
    public Roata1Animation m_RAni; // 旋转或摆动动画
    Sequence m_bounce;
    void Start()
    {
        m_size = AppConst.m_missionStrData[GameManager.Instance.m_UserInfo.MissonInd].m_size;
        if(m_trapInd == 4)
        {

        }
        else if (m_trapInd == 3)
        {
            transform.localRotation = Quaternion.Euler(0, 0, -90);
            Invoke("ShotTrap", 1f);
        }
        else if(m_trapInd == 5)
        {

            
        }
        else if(m_trapInd == 11)
        {
            Sequence seq = DOTween.Sequence();

            // Type 11 rises to y = 240 × m_size and type 12 below to 480 × m_size, both in 2.2
            // seconds at constant speed, and each is destroyed when the move ends.
            seq.Append(m_trapObj.transform.DOLocalMoveY(240f * m_size, 2.2f).SetEase(Ease.Linear));

            seq.AppendCallback(breakTrap);
        }
        else if (m_trapInd == 12)
        {
            Sequence seq = DOTween.Sequence();

            seq.Append(m_trapObj.transform.DOLocalMoveY(480f * m_size, 2.2f).SetEase(Ease.Linear));

            seq.AppendCallback(breakTrap);
        }
        // Without data the trap never passes through showTrap or starMove, so its collider and
        // animation keep their prefab state.
        if (m_data != null)
        {
            showEf();
        }
    }
    private void showEf()
    {
        // Each entry is a key and a string value; values go through float.Parse or int.Parse,
        // which throw on text they cannot read.
        for(int i = 0; i < m_data.vals.Count; i++)
        {
            TrapInerData iner = m_data.vals[i];
            if(iner.ind == "a")
            {
                float xs = float.Parse(iner.val);
                if (m_trapObj)
                {
                    // Key "a" scales the object uniformly; value 1.5 turns a scale of (2,2,2) into
                    // (3,3,3).
                    m_trapObj.transform.localScale = new Vector3(m_trapObj.transform.localScale.x * xs, m_trapObj.transform.localScale.y * xs, m_trapObj.transform.localScale.z * xs);
                }
            }else if (iner.ind == "b" || iner.ind == "m")
            {

                // Keys "b" and "m" give angles that become z rotation 180 minus the value: "30-90"
                // stores [150, 90] and starts at 150, a single "30" gives 150. Trap 3 always gets
                // 150.
                if (m_trapInd != 3)
                {
                    if (iner.val.Contains("-"))
                    {
                        m_posList = new List<int>();
                        string[] strs = iner.val.Split('-');
                        for (int j = 0; j < strs.Length; j++)
                        {
                            int posInd = int.Parse(strs[j]);
                            m_posList.Add(180 - posInd);
                        }
                        transform.localRotation = Quaternion.Euler(0, 0, m_posList[0]);

                    }
                    else
                    {
                        int posInd = int.Parse(iner.val);
                        transform.localRotation = Quaternion.Euler(0, 0, 180 - posInd);
                    }
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 180 - 30);

                }
            }
            else if (iner.ind == "c")
            {
                float val = float.Parse(iner.val);
                if(m_RAni)
                {
                    // Keys "c" and "f" divide the animation duration, so a value of 2 halves it.
                    m_RAni.m_duration = m_RAni.m_duration / val;
                }
            }
            else if (iner.ind == "d" || iner.ind == "n")
            {
                int val = int.Parse(iner.val);
                if (m_RAni)
                {
                    // Keys "d" and "n" multiply m_desiner by a whole number.
                    m_RAni.m_desiner = m_RAni.m_desiner * val;
                }
            }
            else if (iner.ind == "e")
            {
                int val = int.Parse(iner.val);
                m_stayTimes = val;
            }
            else if (iner.ind == "f")
            {
                float val = float.Parse(iner.val);
                if(m_RAni)
                {
                    m_RAni.m_duration = m_RAni.m_duration / val;
                }
            }else if(iner.ind == "g")
            {
            }
            else if (iner.ind == "h")
            {
            }
            else if (iner.ind == "i")
            {

            }
            else if (iner.ind == "j")
            {
                float val = float.Parse(iner.val);
                m_shotTimes = val;
            }else if(iner.ind == "k")
            {
                float val = float.Parse(iner.val);
                // Key "k" sets the blink steps to five times its value, so 2 gives 10 steps, about
                // 2 seconds.
                m_showEfMax = val * 5;
            }
        }
        m_showEfInd = 0;
        showTrap();
    }
    private void showTrap()
    {
        if(m_showEf == null)
        {
            starMove();
        }
        else
        {
        if (m_Collider != null)
        {
            m_Collider.enabled = false;
        }
        // Each call toggles the warning image, odd steps hiding it and even steps showing it, then
        // queues itself 0.2 seconds later; with 10 steps the image appears five times and the trap
        // arms on the eleventh call.
        if(m_showEfInd < m_showEfMax)
        {
            m_showEfInd++;
            if(m_showEfInd % 2 == 0)
            {
                m_showEf.gameObject.SetActive(true);
            }
            else
            {
                m_showEf.gameObject.SetActive(false);
            }
            Invoke("showTrap", 0.2f);
        }
        else
        {
            starMove();
        }
        }
       
    }
    private void starMove()
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = true;
        }
        if (m_showEf != null)
        {
            m_showEf.gameObject.SetActive(false);
        }
        if(m_RAni != null)
        {
            m_RAni.doEf();
        }
        if (m_trapInd == 4)
        {
            // A cycling trap comes here on each activation: the bounce before ends first.
            m_bounce.Kill();
            Sequence seq = DOTween.Sequence();
            m_bounce = seq;
            
            // With m_size 1 the object moves to -80 in 0.6 seconds, drops back to -200 in 0.4,
            // plays the bounce sound and repeats.
            seq.Append(m_trapObj.DOLocalMoveY(-200f * m_size + 120, 0.6f).SetEase(Ease.OutSine));

            seq.Append(m_trapObj.DOLocalMoveY(-200f * m_size, 0.4f).SetEase(Ease.InSine));

            seq.AppendCallback(() =>
            {
               AudioManager.PlayEffectAudio("jumping_ball");
            });


            // SetLink ties the looping sequence to this GameObject, so destroying the trap kills
            // it.
            seq.SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);//整个序列循环执行-1无限

        }
        if (m_trapInd == 5)
        {
            // Likewise the shots before stop, so each activation keeps one chain of shots.
            CancelInvoke("ShotTrap");
            Invoke("ShotTrap", 1f);
        }
        if(m_stayTimes > 0)
        {
            // autoRemove is rescheduled on every arming, which is how a multi-angle trap keeps
            // turning.
            Invoke("autoRemove", m_stayTimes);
        }
    }
    private void autoRemove()
    {
        if(m_posList == null)
        {
            transform.parent = null;
            Destroy(this.gameObject);
        }
        else
        {
            if(m_RAni != null)
            {
                // The animation stops while the trap turns and blinks again.
                m_RAni.doStop();
            }
            m_posInd ++;
            m_posInd = m_posInd % m_posList.Count;
            transform.localRotation = Quaternion.Euler(0, 0, m_posList[m_posInd]);
            m_showEfInd = 0;
            showTrap();
        }
    }
    private void breakTrap()
    {
        transform.parent = null;
        Destroy(this.gameObject);
    }
    void ShotTrap()
    {
        if (m_trapInd == 3)
        {
            // Trap 3 spawns its projectile at its parent's origin and trap 5 at m_trapObj's world
            // position; both copy this trap's z rotation.
            GameObject prefab = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap11"));
            prefab.transform.SetParent(transform.parent);
            prefab.transform.localPosition = new Vector3(0, 0, 0);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localRotation = Quaternion.Euler(0, 0, transform.localRotation.eulerAngles.z);
        }
        else if (m_trapInd == 5)
        {
            GameObject prefab = Instantiate(ResourcesLoad.Load<GameObject>("Prefab/MainGame/Trap12"));
            prefab.transform.SetParent(transform.parent);
            prefab.transform.position = m_trapObj.transform.position;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localRotation = Quaternion.Euler(0, 0, transform.localRotation.eulerAngles.z);
        }
        // The next shot is queued for every type, m_shotTimes seconds later.
        Invoke("ShotTrap", m_shotTimes);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
