/*
 * ResetDatas rebuilds the solo-addition list with one entry for each on-hook item, numbered by
 * item index and given a multiplier of 1.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂机条目的单独加成
/// </summary>
public class OnHookSoloAddition : MonoBehaviour
{
    public OnHookController m_OnHookController;
    [HideInInspector]
    public List<OnHookSoloAdditionItemData> listSoloDatas = new List<OnHookSoloAdditionItemData>();

    /// <summary>
    /// 委托后单独加成重置：每个条目一份，未使用
    /// </summary>
    public void ResetDatas()
    {
        listSoloDatas = new List<OnHookSoloAdditionItemData>();
        for (int i = 0; i < m_OnHookController.listItems.Count; i++)
        {
            OnHookSoloAdditionItemData data = new OnHookSoloAdditionItemData();
            // num matches the item's position in listItems, so entries line up with items by
            // index.
            data.num = i;
            data.mul = 1;
            listSoloDatas.Add(data);
        }
    }
}
