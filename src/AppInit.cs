using UnityEngine;

public class AppInit : MonoBehaviour
{

    private bool m_isLoad;

	// Use this for initialization
	void Start ()
    {
        // Start the timed-task scheduler before anything is queued, so later steps can rely on it.
        Util.Singleton<TimeTaskManager>.Instance.start ();
        Invoke ("LoadPool", 2f);
   	}

    private void Init()
    {
    }

    private void LoadPool()
    {
    }

    private void ToLogin()
    {
    }

	// Update is called once per frame
	void Update () {
		if(!m_isLoad)
        {
            // Set the flag first so the login step is queued once, not every frame.
            m_isLoad = true;

            Invoke("ToLogin", 2f);
        }
	}
}
