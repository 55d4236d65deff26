// Stand-in for the Unity player loop: the frame loop on a simulated clock, the messages Unity
// sends (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable, OnDestroy,
// OnApplicationPause, OnApplicationQuit), coroutines, destruction at the end of the frame, and a
// record of what the game did that a player would see or hear (sounds, opened addresses, logs,
// errors). Not part of Unity's API: the console host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public struct Record
    {
        public string kind;
        public string text;

        public Record(string kind, string text)
        {
            this.kind = kind;
            this.text = text;
        }

        public override string ToString()
        {
            return kind + ": " + text;
        }
    }

    public static class Engine
    {
        /// <summary>Length of one frame on the simulated clock (30 frames a second).</summary>
        public static float frameTime = 1f / 30f;
        public static readonly List<Record> records = new List<Record>();
        public static bool quitRequested;
        public static bool paused;
        public static int frameCount;

        internal static bool loading;
        internal static bool inFixedUpdate;
        internal static double time;
        internal static double realtime;
        internal static float deltaTime;
        static float fixedAccumulator;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<double, Action>> later = new List<KeyValuePair<double, Action>>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

        /// <summary>Forgets every object, coroutine and record, and restarts the clock.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            later.Clear();
            records.Clear();
            quitRequested = false;
            paused = false;
            loading = false;
            frameCount = 0;
            time = 0f;
            realtime = 0f;
            deltaTime = 0f;
            fixedAccumulator = 0f;
        }

        public static void Record(string kind, string text)
        {
            lock (records)
            {
                records.Add(new Record(kind, text));
            }
        }

        /// <summary>Takes the records made since the last call.</summary>
        public static List<Record> TakeRecords()
        {
            lock (records)
            {
                List<Record> list = new List<Record>(records);
                records.Clear();
                return list;
            }
        }

        /// <summary>While a scene is built, no messages are sent; EndScene wakes it as a scene load does.</summary>
        public static void BeginScene()
        {
            loading = true;
        }

        public static void EndScene()
        {
            loading = false;
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                {
                    Awaken(go);
                }
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Every live object, in the order they were made.</summary>
        public static List<GameObject> Objects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        /// <summary>Every component of type T, active or not, walking the hierarchy from the roots.</summary>
        public static List<T> FindAll<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null)
                {
                    Collect(go, list);
                }
            }
            return list;
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            list.AddRange(go.GetComponents<T>());
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Collect(go.transform.GetChild(i).gameObject, list);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return FindAll<MonoBehaviour>();
        }

        static List<MonoBehaviour> BehavioursUnder(GameObject root)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(root, list);
            return list;
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (messageCache.TryGetValue(key, out m))
            {
                return m;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == message && candidate.GetParameters().Length <= 1)
                    {
                        m = candidate;
                        break;
                    }
                }
                if (m != null)
                {
                    break;
                }
            }
            messageCache[key] = m;
            return m;
        }

        /// <summary>Sends a message; an exception is recorded and the game goes on, as in Unity.</summary>
        internal static object Send(MonoBehaviour mb, string message, object arg = null)
        {
            MethodInfo m = FindMessage(mb.GetType(), message);
            if (m == null)
            {
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
            object result = null;
            Guard(delegate { result = m.Invoke(mb, args); });
            // Unity runs only some messages, such as Start, as coroutines and rejects an
            // IEnumerator returned by Awake or Update; here the result of any message is started
            // as a coroutine when the object is active.
            if (result is IEnumerator && mb.gameObject.activeInHierarchy)
            {
                mb.StartCoroutine((IEnumerator)result);
            }
            return result;
        }

        /// <summary>Runs an action as Unity runs script code: an exception is recorded, not thrown.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                RecordError(e);
            }
        }

        public static void RecordError(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            // Unity logs the whole exception with its stack trace to the console; here only a
            // record of the type, the message and the first stack line outside reflection and this
            // engine is kept.
            Record("error", e.GetType().Name + ": " + e.Message + FirstFrame(e));
        }

        static string FirstFrame(Exception e)
        {
            string trace = e.StackTrace ?? string.Empty;
            foreach (string line in trace.Split('\n'))
            {
                string l = line.Trim();
                if (l.Length > 0 && !l.Contains("System.Reflection") && !l.Contains("UnityEngine.StandIn"))
                {
                    return " (" + l + ")";
                }
            }
            return string.Empty;
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableSent = true;
                Send(mb, "OnEnable");
            }
        }

        /// <summary>Awake and OnEnable for every script that has just become active, parents first.</summary>
        internal static void Awaken(GameObject root)
        {
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour mb in BehavioursUnder(root))
            {
                if (mb.gameObject.activeInHierarchy)
                {
                    AwakeAndEnable(mb);
                }
            }
        }

        internal static void Deactivated(GameObject root)
        {
            foreach (MonoBehaviour mb in BehavioursUnder(root))
            {
                if (!mb.gameObject.activeInHierarchy)
                {
                    StopCoroutines(mb);
                    if (mb.onEnableSent)
                    {
                        mb.onEnableSent = false;
                        Send(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value)
            {
                AwakeAndEnable(mb);
            }
            else if (mb.onEnableSent)
            {
                mb.onEnableSent = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (loading)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                Awaken(go);
            }
            else if (!now && wasActive)
            {
                Deactivated(go);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<MonoBehaviour> list = BehavioursUnder(go);
                foreach (MonoBehaviour mb in list)
                {
                    StopCoroutines(mb);
                    if (mb.onEnableSent)
                    {
                        mb.onEnableSent = false;
                        Send(mb, "OnDisable");
                    }
                }
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                go.transform.DetachFromParent();
                MarkDestroyed(go);
                return;
            }
            Component c = (Component)obj;
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                StopCoroutines(b);
                if (b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Send(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            c.gameObject.Detach(c);
            c.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.AllComponents())
            {
                c.destroyed = true;
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                MarkDestroyed(go.transform.GetChild(i).gameObject);
            }
        }

        internal static void StartCoroutine(Coroutine c)
        {
            Step(c);
            if (!c.finished)
            {
                coroutines.Add(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    c.stopped = true;
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            object w = c.waitingFor;
            if (w == null)
            {
                return c.steppedFrame != frameCount;
            }
            if (w is WaitForSeconds)
            {
                return time >= c.resumeAt - 1e-4;
            }
            Coroutine inner = w as Coroutine;
            if (inner != null)
            {
                return inner.finished || inner.stopped;
            }
            return c.steppedFrame != frameCount;
        }

        /// <summary>Runs a coroutine until it next waits; nested routines run inside it.</summary>
        static void Step(Coroutine c)
        {
            c.steppedFrame = frameCount;
            c.waitingFor = null;
            while (!c.stopped && c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    RecordError(e);
                    c.stack.Clear();
                    break;
                }
                if (c.stopped)
                {
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                WWW www = y as WWW;
                if (www != null)
                {
                    // Unity keeps playing frames while a download runs; this stub blocks the frame
                    // loop until the request has finished, and then the same coroutine steps on at
                    // once, so no simulated time passes during the download.
                    www.WaitForCompletion();
                    continue;
                }
                if (y is IEnumerator)
                {
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                WaitForSeconds wfs = y as WaitForSeconds;
                if (wfs != null)
                {
                    c.waitingFor = wfs;
                    c.resumeAt = time + wfs.seconds;
                    return;
                }
                c.waitingFor = y as Coroutine;
                return;
            }
            c.finished = true;
        }

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, OnGUI, then destruction.</summary>
        public static void Frame()
        {
            if (paused)
            {
                return;
            }
            frameCount++;
            deltaTime = frameTime;
            // Unity's time advances by the real length of each frame; here every frame adds the
            // fixed frameTime, so 30 frames make one second however long the scripts took.
            time += frameTime;
            realtime += frameTime;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            fixedAccumulator += frameTime;
            // Unity caps these catch-up steps with Time.maximumDeltaTime; this loop has no cap, so
            // a large frameTime runs every fixed step it covers.
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedUpdate = true;
                SendToStarted("FixedUpdate");
                inFixedUpdate = false;
            }
            SendToStarted("Update");
            foreach (Coroutine c in new List<Coroutine>(coroutines))
            {
                if (!c.stopped && !c.finished && Ready(c))
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(delegate (Coroutine c) { return c.stopped || c.finished; });
            foreach (KeyValuePair<double, Action> due in new List<KeyValuePair<double, Action>>(later))
            {
                if (realtime >= due.Key - 1e-4)
                {
                    later.Remove(due);
                    Guard(due.Value);
                }
            }
            SendToStarted("OnGUI");
            EndOfFrame();
        }

        /// <summary>
        /// Runs an action on the main thread once the given real seconds have passed, as a native
        /// plug-in (an ad SDK, say) answers the game later.
        /// </summary>
        public static void Later(float seconds, Action action)
        {
            later.Add(new KeyValuePair<double, Action>(realtime + seconds, action));
        }

        /// <summary>Objects destroyed since the last frame go now.</summary>
        public static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            objects.RemoveAll(delegate (GameObject go) { return go.destroyed; });
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    Send(mb, message);
                }
            }
        }

        /// <summary>Runs frames for the given simulated seconds; while paused only real time passes.</summary>
        public static void Run(float seconds)
        {
            if (paused)
            {
                realtime += seconds;
                return;
            }
            int frames = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < frames && !quitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>The player leaves the game (true) or comes back (false).</summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.awoken && mb.isActiveAndEnabled)
                {
                    Send(mb, "OnApplicationPause", pause);
                }
            }
        }

        /// <summary>Sends OnApplicationQuit and then destroys every object, as Unity does on exit.</summary>
        public static void Quit()
        {
            quitRequested = true;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.awoken && mb.isActiveAndEnabled)
                {
                    Send(mb, "OnApplicationQuit");
                }
            }
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null)
                {
                    ScheduleDestroy(go);
                }
            }
            EndOfFrame();
        }
    }
}
