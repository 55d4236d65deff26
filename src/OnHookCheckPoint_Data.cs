/*
 * Models one idle-income checkpoint: the runtime object with its list of items, its fixed
 * configuration and its saved progress. Init links the items into a former/next chain and
 * initializes each one, and StartCalculating then starts every item. Money values are stored as
 * strings and converted where needed. The light value, derived from total income, gives the bonus
 * the current state would earn.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class OnHookCheckPoint
{
	[HideInInspector]
    public OnHookController m_OnHookController;

	[HideInInspector]
    public OnHookCheckPointOriData oriData;
    
	[HideInInspector]
	public OnHookCheckPointSaveData saveData;

    public OnHookCheckPoint formerCheckPoint;
    public OnHookCheckPoint nextCheckPoint;

    public bool tag_unlock = false;
    public List<OnHookItem> listItems = new List<OnHookItem>();
    
    public void Init()
    {
        RelateAndInitItem();
    }

    public void StartCalculating()
    {
        foreach (var item in listItems)
        {
            item.StartCalculating();
        }
    }

    /// <summary>
    /// 光辉值：累计收益每到1万的平方倍加1
    /// </summary>
    public double GetLastLight()
    {
        // Example: AllIncome "90000" gives 9, whose square root is 3, so light is 3; "39999" still
        // gives 1. Light n needs n² × 10000 total income.
        return System.Math.Floor(System.Math.Sqrt(System.Convert.ToDouble(saveData.AllIncome) / 10000));
    }

    /// <summary>
    /// 上次委托得到的加成
    /// </summary>
    public double GetFormerAddition()
    {
        // A stored formerLight of 0 gives a multiplier of 1.
        return 1 + saveData.formerLight;
    }

    /// <summary>
    /// 现在委托能得到的加成
    /// </summary>
    public double GetLastAddition()
    {
        // Example: light 3 gives 4.
        return 1 + GetLastLight();
    }

    /// <summary>
    /// 清空档位的资金
    /// </summary>
    public void ResetSelfData()
    {
        // Only the two income strings are reset; formerLight and item data are left as they are.
        saveData.income = "0";
        saveData.AllIncome = "0";
    }

    /// <summary>
    /// 条目回到初始状态，经理保留
    /// </summary>
    public void ResetItemDataIn()
    {
        foreach (OnHookItemSaveData sd in saveData.listItemSaveData)
        {
            // Looks up each item's original data by ID; an ID missing from dicOnHookItemData
            // throws KeyNotFoundException.
            sd.Init(GameDataController.dicOnHookItemData[sd.ID]);
            sd.curLv = 1;
            sd.tag_unlock = false;
            sd.surplusSec = 0;
            sd.countDownMul = 1;
            sd.addition = "1";
            sd.exAddition = "0";
            sd.soloAdditionMul = 1;
        }
    }

    /// <summary>
    /// 按保存数据重新初始化条目，并重新开始计时
    /// </summary>
    public void InitItem()
    {
        foreach (OnHookItem item in listItems)
        {
            // Stops a running timer coroutine first, so the restart below leaves one timer per
            // item.
            if (item.calculator.cTime != null)
            {
                item.calculator.StopCoroutine(item.calculator.cTime);
                item.calculator.cTime = null;
            }
            item.listManager.Clear();
            item.Init();
        }
        StartCalculating();
    }

    void RelateAndInitItem() //item之间相互关联
    {
        // For items A, B and C: A gets next B, B gets former A and next C, and C gets former B.
        // A's formerItem and C's nextItem are not set here. Each item is initialized right after
        // its own links are set.
        for (int i = 0; i < listItems.Count; i++)
        {
            OnHookItem item = listItems[i];
            // With exactly one item it has no next item. With none, the loop does nothing.
            if (i == 0)
            {
                item.nextItem = listItems.Count > 1 ? listItems[i + 1] : null;
            }
            else if (i == listItems.Count - 1) /////处理最后一个item关联
            {
                item.formerItem = listItems[i - 1];
            }
            else
            {
                item.formerItem = listItems[i - 1];
                item.nextItem = listItems[i + 1];
            }
            item.Init();
        }
    }


}
[System.Serializable]
public class OnHookCheckPointOriData
{
    public int ID;
    public OnHookCheckPoint_Type checkPointType;
    public string name = string.Empty;
    /// <summary>
    /// Money amounts are kept as strings, like the income fields of the save data.
    /// </summary>
    public string unlockMoney = "0";
    /// <summary>
    /// 委托需要的百万、千万、亿万富翁经理数量
    /// </summary>
    public int costMillionaire;
    public int costMultiMmillionaire;
    public int costBillionaire;
}

[System.Serializable]
public class OnHookCheckPointSaveData
{
    public int ID;
    public OnHookCheckPoint_Type checkPointType;
    public bool tag_unlock = false;
    public string name = string.Empty;
    public string income = "0";
    public string addition = "0";
    /// <summary>
    /// 上次委托时的光辉值
    /// </summary>
    public double formerLight = 0;
    /// <summary>
    /// 累计赚到的收益，花钱不会减少
    /// </summary>
    public string AllIncome = "0";
    public List<OnHookItemSaveData> listItemSaveData = new List<OnHookItemSaveData>();

    /// <summary>
    /// Copies only ID, type and name; income, light and the item list keep their current values.
    /// </summary>
    public void Init(OnHookCheckPointOriData oriData)
    {
        ID = oriData.ID;
        checkPointType = oriData.checkPointType;
        name = oriData.name;
    }
}
