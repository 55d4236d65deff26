/*
 * StartUpdate restores the target-time cooldown from the save. A loop then ticks once per
 * real-time second: it counts down the multiplier time and the cooldown, clears the
 * background-time flags, and refreshes every item and the controller display.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 每秒刷新挂机界面：收益时间倒计时、条目时间、解锁与升级按钮、资产
/// </summary>
public class OnHookUpdateUI : MonoBehaviour
{
    [HideInInspector]
    public OnHookController m_OnHookController;

    public void StartUpdate()
    {
        m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus = PlayerPrfsTools.PlayData.onHookADIncomeTimeSurplus;
        StartCoroutine(UpdateEverySecond());
    }

    private IEnumerator UpdateEverySecond()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            OnHookMulTime mulTime = m_OnHookController.m_OnHookMulTime;
            // The multiplier time counts down only while it is running; its UI refreshes either
            // way.
            if (!mulTime.tag_timeOver)
            {
                mulTime.MulTimeSurplus -= 1;
            }
            mulTime.UpdateUI();
            //目标时间收益的冷却
            OnHookTargetTimeIncome targetTime = m_OnHookController.m_OnHookTargetTimeIncome;
            if (targetTime.TimeSurplus > 0)
            {
                targetTime.TimeSurplus -= 1;
                targetTime.UpdateUI();
                // SetUI runs once, on the tick where the cooldown reaches exactly zero.
                if (targetTime.TimeSurplus == 0)
                {
                    targetTime.SetUI();
                }
            }
            //后台时间已经在回到游戏时计算过了
            GameDataController.tag_outside = false;
            GameDataController.time_outside = 0;
            foreach (OnHookItem item in m_OnHookController.listItems)
            {
                item.UpdateUI();
                item.UpdateUnlockAndUpgradeBg();
            }
            m_OnHookController.UpdateUI();
        }
    }
}
