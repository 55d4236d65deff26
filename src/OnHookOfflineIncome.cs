/*
 * Works out income earned while away from the on-hook screen. GetOfflineIncome takes the seconds
 * since the last saved time. GetOfflineIncomeForPause sums income over unlocked items that have a
 * manager, adds the total to the current checkpoint and shows it in a window. Amounts are decimal
 * strings handled by BigNumCalculate, whose error flag is checked and reset after the sum.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 离线收益：有经理的条目在离线时间里按周期继续赚钱
/// </summary>
public class OnHookOfflineIncome : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public GameObject objOfflineTab;//离线收益窗口
    public Text txOfflineTime;
    public Text txOfflineIncome;

    [HideInInspector]
    public string lastOfflineIncome = "0";//上次获得的离线收益
    BigNumCalculate bigCal = new BigNumCalculate();

    /// <summary>
    /// 打开挂机系统时，获得距上次记录时间的离线收益
    /// </summary>
    public void GetOfflineIncome()
    {
        DateTime formerTime;
        // A saved time that cannot be parsed grants nothing.
        if (!DateTime.TryParse(PlayerPrfsTools.PlayData.onHookFormerTime, out formerTime))
        {
            return;
        }
        // Convert rounds to the nearest whole second, e.g. 90.6 seconds gives 91.
        int seconds = Convert.ToInt32((DateTime.Now - formerTime).TotalSeconds);
        GetOfflineIncomeForPause(seconds);
    }

    /// <summary>
    /// 获得指定秒数的离线收益
    /// </summary>
    public void GetOfflineIncomeForPause(int seconds)
    {
        StringBuilder total = new StringBuilder("0");
        foreach (OnHookItem item in m_OnHookController.curCheckPoint.listItems)
        {
            if (!item.saveData.tag_unlock || !item.saveData.tag_hasManager)
            {
                continue;
            }
            //离线时间内完成的周期数 * 单次收入 * 等级
            long count = Convert.ToInt64(Math.Floor(seconds / item.GetCountDown()));
            // One cycle pays income times the current level, e.g. income 50 at level 3 gives 150
            // per cycle.
            StringBuilder once = bigCal.Multiplication(new StringBuilder(item.saveData.income), new StringBuilder(item.saveData.curLv.ToString()));
            total = bigCal.Addition(total, bigCal.Multiplication(once, new StringBuilder(count.ToString())));
        }
        // A failed big-number step or a zero total shows nothing; the flag is reset so later sums
        // are not blocked.
        if (bigCal.tag_error || total.ToString() == "0")
        {
            bigCal.tag_error = false;
            return;
        }
        lastOfflineIncome = total.ToString();
        AddIncome(lastOfflineIncome);
        txOfflineTime.text = TimeTool.TranslateTimeFormat(seconds);
        txOfflineIncome.text = m_OnHookController.translateNumFormat(lastOfflineIncome);
        objOfflineTab.SetActive(true);
    }

    /// <summary>
    /// 收益加到当前档位并保存
    /// </summary>
    public void AddIncome(string income)
    {
        OnHookCheckPointSaveData saveData = m_OnHookController.curCheckPoint.saveData;
        // The spendable income and the lifetime AllIncome both grow by the same amount.
        saveData.income = bigCal.Addition(new StringBuilder(saveData.income), new StringBuilder(income)).ToString();
        saveData.AllIncome = bigCal.Addition(new StringBuilder(saveData.AllIncome), new StringBuilder(income)).ToString();
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData();
        m_OnHookController.UpdateUI();
    }

    public void Close()
    {
        objOfflineTab.SetActive(false);
    }
}
