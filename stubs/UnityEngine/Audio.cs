// Stand-in for Unity's AudioSource and Animator, which record what was played, and for the
// Android Java bridge, which has no Android VM behind it here: calls answer null or default.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Engine.Record("sound", gameObject.name);
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
            Engine.Record("animation", gameObject.name + " " + name + " = " + value);
        }

        public void Play(string stateName)
        {
            Engine.Record("animation", gameObject.name + " plays " + stateName);
        }
    }

    /// <summary>Java objects come back as empty stand-ins, every other answer is null or default.</summary>
    public class AndroidJavaObject
    {
        static T Answer<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject();
            }
            return default(T);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>();
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
