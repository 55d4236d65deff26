// Stand-in for Unity's events (UnityEngine.Events) and pointer handlers (UnityEngine.EventSystems).
// A UnityEvent holds persistent calls, which Instantiate copies and points at the copied objects,
// as the editor's listeners are, and runtime listeners added by code, which are not copied.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener set up with the scene: a method of an object, with fixed arguments.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object[] arguments;

        public void Invoke(object[] dynamicArgs)
        {
            MethodInfo m = Method();
            if (m == null || !target)
            {
                return;
            }
            object[] args = arguments != null && arguments.Length > 0 ? arguments : dynamicArgs;
            if (m.GetParameters().Length == 0)
            {
                args = null;
            }
            m.Invoke(target, args);
        }

        public MethodInfo Method()
        {
            int count = arguments != null && arguments.Length > 0 ? arguments.Length : -1;
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name == methodName && (count < 0 || m.GetParameters().Length == count))
                {
                    return m;
                }
            }
            return null;
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized]
        protected List<Delegate> runtime = new List<Delegate>();

        /// <summary>Stand-in for the editor's wiring of a listener to a method of a scene object.</summary>
        public void AddPersistentListener(Object target, string methodName, params object[] arguments)
        {
            PersistentCall call = new PersistentCall();
            call.target = target;
            call.methodName = methodName;
            call.arguments = arguments;
            persistentCalls.Add(call);
        }

        protected List<Delegate> Runtime()
        {
            if (runtime == null)
            {
                runtime = new List<Delegate>();
            }
            return runtime;
        }

        public void RemoveAllListeners()
        {
            Runtime().Clear();
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall call in new List<PersistentCall>(persistentCalls))
            {
                call.Invoke(args);
            }
            foreach (Delegate d in new List<Delegate>(Runtime()))
            {
                d.DynamicInvoke(args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Runtime().Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Runtime().Remove(call);
        }

        public void Invoke()
        {
            InvokeAll(new object[0]);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Runtime().Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Runtime().Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokeAll(new object[] { arg0 });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scene is built by the host; nothing here is called by the scripts.</summary>
    public static class SceneManager
    {
    }
}
