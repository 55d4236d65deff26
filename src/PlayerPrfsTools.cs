/*
 * Keeps two saves in Unity PlayerPrefs as LitJson text under fixed keys: the player's
 * LocalSelfJsonData record and the list of on-hook checkpoint save data. When a key holds nothing,
 * a read gives a new object or an empty list. PlayData parses a new object on every get, so
 * changes to the returned object stay in memory until SaveUserData writes it back.
 * WriteOnHookCheckPointData builds its list from GameDataController.listOnHookCheckPoints, so that
 * list must be filled before it is called.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 玩家本地数据的读写工具
/// </summary>
public class PlayerPrfsTools
{
    public static readonly PlayerPrfsTools Instance = new PlayerPrfsTools();

    /// <summary>
    /// Renaming either key leaves saves under the old name unread.
    /// </summary>
    private const string key_UserData = "LocalSelfJsonData";
    private const string key_OnHookCheckPoint = "OnHookCheckPointSaveData";

    /// <summary>
    /// 读取保存的玩家数据，没有时返回新数据
    /// </summary>
    public static LocalSelfJsonData PlayData
    {
        get
        {
            string json = PlayerPrefs.GetString(key_UserData, string.Empty);
            if (json == string.Empty)
            {
                return new LocalSelfJsonData();
            }
            return JsonMapper.ToObject<LocalSelfJsonData>(json);
        }
    }

    /// <summary>
    /// 保存玩家数据
    /// </summary>
    public void SaveUserData(LocalSelfJsonData data)
    {
        PlayerPrefs.SetString(key_UserData, JsonMapper.ToJson(data));
    }

    /// <summary>
    /// 保存挂机档位数据，有玩家数据时先保存玩家数据
    /// </summary>
    public void WriteOnHookCheckPointData(LocalSelfJsonData data = null)
    {
        if (data != null)
        {
            SaveUserData(data);
        }
        List<OnHookCheckPointSaveData> list = new List<OnHookCheckPointSaveData>();
        // Each checkpoint adds its saveData, so the list keeps the order of listOnHookCheckPoints.
        foreach (OnHookCheckPoint point in GameDataController.listOnHookCheckPoints)
        {
            list.Add(point.saveData);
        }
        PlayerPrefs.SetString(key_OnHookCheckPoint, JsonMapper.ToJson(list));
    }

    /// <summary>
    /// 读取保存的挂机档位数据
    /// </summary>
    public List<OnHookCheckPointSaveData> ReadOnHookCheckPointData()
    {
        string json = PlayerPrefs.GetString(key_OnHookCheckPoint, string.Empty);
        if (json == string.Empty)
        {
            return new List<OnHookCheckPointSaveData>();
        }
        return JsonMapper.ToObject<List<OnHookCheckPointSaveData>>(json);
    }
}
