using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One idle level. Links its items into a chain and starts each item's calculation.
/// </summary>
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
    /// Links each item to its neighbours, then calls Init on it. Items must be linked before Init.
    /// </summary>
    void RelateAndInitItem() //item之间相互关联
    {
        for (int i = 0; i < listItems.Count; i++)
        {
            OnHookItem item = listItems[i];
            // With exactly one item, i + 1 is out of range. With none, the loop does nothing.
            if (i == 0)
            {
                item.nextItem = listItems[i + 1];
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
    /// Kept as a string, like income and addition below, so large values are not limited to a
    /// numeric type's range.
    /// </summary>
    public string unlockMoney = "0";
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
    public List<OnHookItemSaveData> listItemSaveData = new List<OnHookItemSaveData>();

    /// <summary>
    /// Copies only the identity fields. Unlock state, income and items keep their saved values.
    /// </summary>
    public void Init(OnHookCheckPointOriData oriData)
    {
        ID = oriData.ID;
        checkPointType = oriData.checkPointType;
        name = oriData.name;
    }
}
