using UnityEngine;
using System;
/// <summary>
/// 挂机条目等级数据
/// </summary>
[Serializable]
public class OnHookItemLvData
{
    /// <summary>
    /// 挂机条目Id
    /// </summary>
    public int ID;
    /// <summary>
    /// 每个阶段等级
    /// </summary>
    public int Lv;
    /// <summary>
    /// 入场总等级
    /// </summary>
    public int cumulativeLv;
    /// <summary>
    /// 前一个阶段数据
    /// </summary>
    public OnHookItemLvData formerLvData;
    /// <summary>
    /// 后一个阶段数据
    /// </summary>
    public OnHookItemLvData nextLvData;
    /// <summary>
    /// 当前阶段的加成
    /// </summary>
    public string addition = "0";
}
