using UnityEngine;
using UnityEngine.UI;

public class CameraFlow : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;
    public bool m_isRun = true;
    // Use this for initialization
    void Start ()
    {
        // The offset is taken once here, so the camera keeps its starting distance from the
        // target.
        offset = target.position - this.transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        this.transform.position = target.position - offset;
    }
}
