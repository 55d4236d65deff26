using LitJson;
using UnityEngine;

/// <summary>
/// 玩家本地数据的读写工具
/// </summary>
public class PlayerPrfsTools
{
    public static readonly PlayerPrfsTools Instance = new PlayerPrfsTools();

    private const string key_UserData = "LocalSelfJsonData";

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
}
