// Stand-in for Unity's Application, Screen, Time, Debug, PlayerPrefs (kept in a file whose path
// can be set), Resources (read from a Resources folder beside the game), TextAsset and WWW (a real
// HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The bundle version; Unity takes it from the player settings, the host sets it.</summary>
        public static string version = "1.0.0";
        /// <summary>
        /// Unity's internetReachability is a read-only property that reports the device's actual
        /// network; here it is a field the host sets, and it reports a local network until changed.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // Unity opens the address in the device's browser; this stub opens nothing and only
            // records it.
            Engine.Record("url", url);
        }

        /// <summary>Ends the frame loop; the host then sends OnApplicationQuit.</summary>
        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        /// <summary>The frame's length; inside FixedUpdate the fixed step, as in Unity.</summary>
        public static float deltaTime
        {
            get { return Engine.inFixedUpdate ? fixedDeltaTime : Engine.deltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float realtimeSinceStartup
        {
            // Unity's realtimeSinceStartup follows the wall clock; this one advances only with the
            // simulated clock, by whole frames or by Engine.Run while paused.
            get { return (float)Engine.realtime; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Unity writes the message to its console log; here it only becomes a record that the
            // host or a test can take.
            Engine.Record("log", message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.Record("error", message == null ? "Null" : message.ToString());
        }
    }

    /// <summary>Saved in a text file, one entry a line; written on every change.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;

        /// <summary>The file the preferences live in; runs and tests each set their own.</summary>
        public static string filePath
        {
            get { return path ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "playerprefs.txt"); }
            set
            {
                path = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values()
        {
            if (values != null)
            {
                return values;
            }
            values = new Dictionary<string, string>();
            if (File.Exists(filePath))
            {
                foreach (string line in File.ReadAllLines(filePath, Encoding.UTF8))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
            }
            return values;
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in values)
            {
                sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s;
            int v;
            return Values().TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Unity keeps ints and strings apart, so GetString on an int key gives the default;
            // here the int is stored as its text, so GetString returns the digits and GetInt
            // parses any string key that holds a number.
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string s;
            return Values().TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Write();
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class Material : Object
    {
    }

    /// <summary>Reads assets from the Resources folder beside the game: text files by name without
    /// extension, and every file of a folder as a sprite of that name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public static string root
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file)
                {
                    continue;
                }
                if (typeof(T) == typeof(TextAsset))
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(f));
                    asset.name = file;
                    return (T)(Object)asset;
                }
                if (typeof(T) == typeof(Sprite))
                {
                    return (T)(Object)SpriteFor(f);
                }
            }
            // Unity can load any asset type; this stub only makes TextAsset and Sprite, so any
            // other T gives null even when a matching file exists.
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(root, path);
            if (typeof(T) == typeof(Sprite) && Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string f in files)
                {
                    list.Add((T)(Object)SpriteFor(f));
                }
            }
            return list.ToArray();
        }

        static Sprite SpriteFor(string file)
        {
            Sprite sp;
            if (!sprites.TryGetValue(file, out sp))
            {
                sp = new Sprite();
                sp.name = Path.GetFileNameWithoutExtension(file);
                sprites[file] = sp;
            }
            return sp;
        }
    }

    /// <summary>A real HTTP GET, started when made; a coroutine waiting on it resumes once it is done.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Thread thread;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        volatile bool done;

        public WWW(string url)
        {
            this.url = url;
            thread = new Thread(Fetch);
            thread.IsBackground = true;
            thread.Start();
        }

        public string url { get; private set; }

        void Fetch()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 10000;
                request.ReadWriteTimeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream s = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    m_Bytes = ms.ToArray();
                }
            }
            catch (WebException e)
            {
                HttpWebResponse r = e.Response as HttpWebResponse;
                m_Error = r != null ? (int)r.StatusCode + " " + r.StatusDescription : e.Message;
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            done = true;
        }

        internal void WaitForCompletion()
        {
            thread.Join();
        }

        public bool isDone
        {
            get { return done; }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public byte[] bytes
        {
            get { return m_Error == null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public string error
        {
            get { return m_Error; }
        }
    }
}
