/*
 * Runs the timer for one item. A coroutine ticks every tenth of a real second, lowers
 * item.surplusSec, and at zero adds income × curLv to the checkpoint's balance and lifetime total.
 * Without a manager the payout waits for a click recorded in tag_workByHand. With one, the cycle
 * is paid and restarted at once. Ticks do nothing until item is linked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 条目计算器
/// </summary>
public class OnHookItemCalculator : MonoBehaviour
{
    [HideInInspector]
    public OnHookItem item;
    public Coroutine cTime;
    [HideInInspector]
    public bool tag_workByHand;

    BigNumCalculate bigCal = new BigNumCalculate();

    private StringBuilder incomeSB = new StringBuilder();
    private StringBuilder earnSB = new StringBuilder();
    private StringBuilder newIncomeSB = new StringBuilder();

    /// <summary>
    /// 计时器
    /// </summary>
    public void StartCalculating()
    {
        cTime = StartCoroutine(CalTime());
    }

    private IEnumerator CalTime()
    {
        while (true)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the timer keeps running while time
            // scale is zero.
            yield return new WaitForSecondsRealtime(0.1f);
            if (item != null)
            {
                #region 手动赚钱
                // The mode is read on every tick, so setting tag_hasManager switches modes without
                // restarting the coroutine.
                if (item.saveData.tag_hasManager == false)
                {
                    WorkByHand();
                }
                #endregion
                #region 经理模式
                else
                {
                    WordByManager();
                }
                #endregion
            }
        }
    }
    /// <summary>
    /// 没有经理的情况下
    /// 点击获得金钱
    /// </summary>
    private void WorkByHand()
    {
        // Each tick removes 0.1 s and clamps at zero. The progress slider shows elapsed time as
        // GetCountDown() minus surplusSec.
        if (item.surplusSec > 0)
        {
            item.surplusSec -= 0.1f;
        }
        else
        {
            item.surplusSec = 0;
        }
        //只要时间在计时，都把时间链接到存储里面
        item.saveData.surplusSec = item.surplusSec;
        item.sdProgress.value = item.GetCountDown() - item.surplusSec;
        // At zero, the collect button appears unless a click is already pending.
        if (item.surplusSec <= 0 && !item.btn_incomeByHand.gameObject.activeSelf && !tag_workByHand)
        {
            item.btn_incomeByHand.gameObject.SetActive(true);
        }
        // The cycle restarts first. income × curLv is then added to both income and AllIncome, but
        // only if the big-number sum reported no error. For example, balance 1000 with income 50
        // at level 4 becomes 1200.
        if (item.surplusSec <= 0 && tag_workByHand)
        {
            tag_workByHand = false;
            //重置计时器状态
            item.btn_incomeByHand.gameObject.SetActive(false);

            item.surplusSec = item.GetCountDown();
            //更新档位金额
            incomeSB.Remove(0, incomeSB.Length);
            earnSB.Remove(0, earnSB.Length);
            incomeSB.Append(item.ownCheckPoint.saveData.income);
            earnSB = bigCal.Multiplication(new StringBuilder(item.saveData.income), new StringBuilder(item.saveData.curLv.ToString()));
            newIncomeSB = bigCal.Addition(incomeSB, earnSB);
            if (!bigCal.tag_error)
            {
                item.ownCheckPoint.saveData.income = newIncomeSB.ToString();
                item.ownCheckPoint.saveData.AllIncome = bigCal.Addition(new StringBuilder(item.ownCheckPoint.saveData.AllIncome), earnSB).ToString();
            }
        }
        bigCal.tag_error = false;
    }
    /// <summary>
    /// 有经理的情况下自动赚钱
    /// </summary>
    private void WordByManager()
    {
        //隐藏点击获取金额按钮
        if (item.btn_incomeByHand.gameObject.activeSelf) { item.btn_incomeByHand.gameObject.SetActive(false); }

        if (item.surplusSec > 0)
        {
            item.surplusSec -= 0.1f;
        }
        else
        {
            item.surplusSec = 0;
        }
        //只要时间在计时，都把时间链接到存储里面
        item.saveData.surplusSec = item.surplusSec;
        item.sdProgress.value = item.GetCountDown() - item.surplusSec;
        // With a manager, each cycle that reaches zero pays out and restarts without waiting for a
        // click.
        if (item.surplusSec <= 0)
        {
            item.surplusSec = item.GetCountDown();
            //更新档位金额
            incomeSB.Remove(0, incomeSB.Length);
            earnSB.Remove(0, earnSB.Length);
            incomeSB.Append(item.ownCheckPoint.saveData.income);
            earnSB = bigCal.Multiplication(new StringBuilder(item.saveData.income), new StringBuilder(item.saveData.curLv.ToString()));
            newIncomeSB = bigCal.Addition(incomeSB, earnSB);
            if (!bigCal.tag_error)
            {
                item.ownCheckPoint.saveData.income = newIncomeSB.ToString();
                item.ownCheckPoint.saveData.AllIncome = bigCal.Addition(new StringBuilder(item.ownCheckPoint.saveData.AllIncome), earnSB).ToString();
            }
        }
        bigCal.tag_error = false;
    }
}
