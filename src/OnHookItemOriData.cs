using UnityEngine;
using System;
/// <summary>
/// 挂机条目原始数据
/// </summary>
[Serializable]
public class OnHookItemOriData
{
    /// <summary>
    /// 条目ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 名称
    /// </summary>
    public string name = string.Empty;
    /// <summary>
    /// 条目所属档位
    /// </summary>
    public OnHookCheckPoint_Type checkPointType;
    /// <summary>
    /// 周期
    /// </summary>
    public float countDown;
    /// <summary>
    /// 解锁金额，以后可能增加商店中的金额获取
    /// </summary>
    public string unlockMoney = "0";
    /// <summary>
    /// 初始收益
    /// </summary>
    public string initIncome = "0";
    /// <summary>
    /// ｙ＝ｂ×ｌｏｇａＸ中的ａ
    /// </summary>
    public double a;
    /// <summary>
    /// ｙ＝ｂ×ｌｏｇａＸ中的ｂ
    /// </summary>
    public double b;
    /// <summary>
    /// 经理名额
    /// </summary>
    public int managerCount = 1;
    /// <summary>
    /// 条目图片
    /// </summary>
    public string iconName = string.Empty;
}
/// <summary>
/// 挂机条目保存数据
/// </summary>
[Serializable]
public class OnHookItemSaveData
{
    /// <summary>
    /// 条目ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 名称
    /// </summary>
    public string name = string.Empty;
    /// <summary>
    /// 条目所属档位
    /// </summary>
    public OnHookCheckPoint_Type checkPointType;
    /// <summary>
    /// 周期
    /// </summary>
    public float countDown;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public float surplusSec;
    /// <summary>
    /// 周期乘数
    /// </summary>
    public float countDownMul = 1;
    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool tag_unlock;
    /// <summary>
    /// 对应档位收益
    /// </summary>
    public string income = "0";
    /// <summary>
    /// 等级加成
    /// </summary>
    public string addition = "1";
    /// <summary>
    /// 挂机系统额外加成
    /// </summary>
    public string exAddition = "0";
    /// <summary>
    /// 当前等级
    /// </summary>
    public int curLv = 1;
    /// <summary>
    /// 是否有经理
    /// </summary>
    public bool tag_hasManager;
    /// <summary>
    /// 经理１
    /// </summary>
    public OnHookItemManager manager1 = new OnHookItemManager();
    /// <summary>
    /// 经理２
    /// </summary>
    public OnHookItemManager manager2 = new OnHookItemManager();
    /// <summary>
    /// 经理３
    /// </summary>
    public OnHookItemManager manager3 = new OnHookItemManager();
    /// <summary>
    /// 单独加成倍数
    /// </summary>
    public double soloAdditionMul = 1;

    /// <summary>
    /// 初始化为原始数据
    /// </summary>
    public void Init(OnHookItemOriData oriData)
    {
        // Only the fields copied here are set. Everything else keeps its current value, which on a
        // new instance means curLv 1, countDownMul 1, a locked item and empty managers.
        ID = oriData.ID;
        checkPointType = oriData.checkPointType;
        name = oriData.name;
        countDown = oriData.countDown;
        // income is the per-level amount, so a cycle pays income × curLv.
        income = oriData.initIncome;
    }
}
