using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// A run of the game through the host's own scene and commands, with the game-server stand-in on
/// loopback and PlayerPrefs in a file of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public const string Notice = "{\"notice\":[{\"title\":\"旧公告\",\"content\":\"旧内容\",\"titleUpdate\":\"旧更新\",\"updateContent\":\"旧更新内容\",\"date\":\"2026-01-01\"},"
        + "{\"title\":\"开服公告\",\"content\":\"欢迎\",\"titleUpdate\":\"新版本\",\"updateContent\":\"请更新\",\"date\":\"2026-12-01\"}],\"activity\":[]}";

    public readonly string dir;
    public readonly GameServer.Server server = new GameServer.Server();
    public Session session;

    public Play(string notice = Notice, bool serverUp = true, string dir = null)
    {
        this.dir = dir ?? Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(this.dir);
        server.httpPort = 0;
        server.socketPort = 0;
        server.noticeFile = Path.Combine(this.dir, "notice.json");
        File.WriteAllText(server.noticeFile, notice);
        server.Start();
        if (!serverUp)
        {
            server.Stop();
        }
        Restart();
    }

    static Dictionary<System.Reflection.FieldInfo, object> freshStatics;

    /// <summary>A new process starts with the game's static data as declared: put back what earlier runs changed.</summary>
    static void ResetStatics()
    {
        System.Reflection.FieldInfo[] fields = typeof(GameDataController).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (freshStatics == null)
        {
            freshStatics = new Dictionary<System.Reflection.FieldInfo, object>();
            foreach (System.Reflection.FieldInfo f in fields)
            {
                freshStatics[f] = f.GetValue(null);
            }
        }
        foreach (KeyValuePair<System.Reflection.FieldInfo, object> kv in freshStatics)
        {
            if (kv.Key.FieldType.IsValueType)
            {
                kv.Key.SetValue(null, kv.Value);
            }
        }
    }

    /// <summary>Starts the game again, as a player relaunching it, with the same PlayerPrefs.</summary>
    public void Restart()
    {
        if (session != null)
        {
            session.Dispose();
        }
        ResetStatics();
        Settings settings = new Settings();
        settings.prefsFile = Path.Combine(dir, "prefs.txt");
        settings.server = "http://127.0.0.1:" + server.httpPort;
        NetManager.funcDict.Clear();
        NetManager.waitforSend.Clear();
        session = new Session(settings);
        Engine.TakeRecords();
    }

    public List<string> Do(params string[] commands)
    {
        List<string> output = new List<string>();
        foreach (string c in commands)
        {
            output.AddRange(session.Execute(c));
        }
        return output;
    }

    /// <summary>The n-th T, numbered as the host's commands number it: among active ones first.</summary>
    public static T Get<T>(int n = 1)
    {
        return Active<T>()[n - 1];
    }

    public static List<T> Active<T>()
    {
        List<T> all = Scene.All<T>();
        List<T> active = all.FindAll(delegate (T c) { return ((Component)(object)c).gameObject.activeInHierarchy; });
        return active.Count > 0 ? active : all;
    }

    /// <summary>Loads the game and begins a new run, as a player clicks through.</summary>
    public List<string> Begin()
    {
        return Do("GameLoadingController.EnterGame", "UIController.OnClickBeginGame");
    }

    /// <summary>Names the player, skips the on-hook guide unless asked, loads the game and opens the on-hook screen.</summary>
    public List<string> EnterOnHook(bool withGuide = false)
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        data.playerName = "小明";
        data.tag_onHookGuid = !withGuide;
        PlayerPrfsTools.Instance.SaveUserData(data);
        return Do("GameLoadingController.EnterGame", "OnHookController.ShowOnHookSystem");
    }

    public static OnHookCheckPointSaveData CheckPoint
    {
        get { return GameDataController.listOnHookCheckPoints[0].saveData; }
    }

    public static Player Player
    {
        get { return Get<Player>(); }
    }

    public static GameObject Obj(string name)
    {
        foreach (GameObject go in Scene.AllObjects())
        {
            if (go.name == name)
            {
                return go;
            }
        }
        return null;
    }

    public void Dispose()
    {
        session.Dispose();
        server.Stop();
    }
}
