using UnityEngine;

public class GuidView : MonoBehaviour {

    /// <summary>
    /// Current tutorial step, starting at 1.
    /// </summary>
    public int m_guitStep = 1;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
