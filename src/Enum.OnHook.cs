#region 数据中心使用的Enum结构体
//数据中心专用Enum
public enum OnHookOfflineType
{
    None,
    RestartGame,
    InGame,
}
#endregion

#region 挂机系统专用Enum
//挂机关卡状态Enum
[System.Serializable]
public enum OnHookCheckPoint_State
{
    /// <summary>
    /// None is the zero value, so a field of this type that is never assigned reads as None.
    /// </summary>
    None,
    Waiting,
    Open,
    Running,
    Finished,
    Restart,
}
#endregion

/// <summary>
/// 委托界面--委托入口的委托内容类型
/// </summary>
enum OnHookEntrustIn_Type
{
    /// <summary>
    /// Declared without an access modifier, so this enum is internal.
    /// </summary>
    None,
    Default,
    AD,
    Diamond
}
