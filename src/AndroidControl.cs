/*
 * Forwards ad requests to the Android activity and runs the matching callback when the activity
 * answers. CallAndroidFunc stores up to three callbacks, then calls the named Java method on the
 * current activity with this object's name, the reply method and the parameter. The reply, a digit
 * string, picks which stored callback runs.
 */
using UnityEngine;

/// <summary>
/// Calls the Android activity. The activity answers, as Unity's UnitySendMessage, to this object's
/// onAndroidCall with the number of the callback to run: 1, 2 or 3.
/// </summary>
public class AndroidControl : MonoBehaviour
{
    private static AndroidControl m_instance;

    public static AndroidControl Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Made on first use, on a new object whose name is what the activity answers to.
                m_instance = new GameObject("AndroidControl").AddComponent<AndroidControl>();
            }
            return m_instance;
        }
    }

    private System.Action m_call1;
    private System.Action m_call2;
    private System.Action m_call3;

    public void CallAndroidFunc(string funcName, string param, System.Action call1, System.Action call2, System.Action call3)
    {
        // Every call overwrites all three slots, so only the latest request's callbacks can
        // answer; a null slot makes that answer do nothing.
        m_call1 = call1;
        m_call2 = call2;
        m_call3 = call3;
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(funcName, gameObject.name, "onAndroidCall", param);
    }

    void onAndroidCall(string ind)
    {
        System.Action call;
        if (ind == "1")
        {
            call = m_call1;
        }
        else if (ind == "2")
        {
            call = m_call2;
        }
        else
        {
            call = m_call3;
        }
        if (call != null)
        {
            call();
        }
    }
}
