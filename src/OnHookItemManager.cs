using UnityEngine;
using System;
/// <summary>
/// 条目经理数据
/// </summary>
[Serializable]
public class OnHookItemManager
{
    /// <summary>
    /// 经理类型
    /// </summary>
    public OnHookManager_Type type;

    /// <summary>
    /// 经理给予的加成
    /// </summary>
    public long additiong = 0;

}
