/// <summary>
/// 本地保存的玩家数据，以JSON形式存于PlayerPrefs
/// </summary>
public class LocalSelfJsonData
{
    // 已看过公告的服务器版本
    public string gameVersion = "0.0.0";
}
