// Stand-in for the device (UnityEngine): audio output, vibration and the Android activity.
// Each call prints one line. The activity's ads are always watched: it answers the reward, then
// the close, as Unity's UnitySendMessage does, to the object and method named in the call.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[audio] play " + clip + " volume " + volume + (loop ? " loop" : ""));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("[audio] effect " + oneShot + " volume " + volume);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[device] vibrate");
        }
    }

    public class AndroidJavaObject
    {
        protected string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        // Arguments: the receiving object, its method, then the call's own parameter.
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "showAd" || methodName == "showClickAd")
            {
                Host.SendMessage((string)args[0], (string)args[1], "1");
                Host.SendMessage((string)args[0], (string)args[1], "3");
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(m_className + "." + fieldName);
        }
    }
}
