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
        StartCoroutine(UpdateEverySecond());
    }

    private IEnumerator UpdateEverySecond()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            OnHookMulTime mulTime = m_OnHookController.m_OnHookMulTime;
            if (!mulTime.tag_timeOver)
            {
                mulTime.MulTimeSurplus -= 1;
            }
            mulTime.UpdateUI();
            foreach (OnHookItem item in m_OnHookController.listItems)
            {
                item.UpdateUI();
                item.UpdateUnlockAndUpgradeBg();
            }
            m_OnHookController.UpdateUI();
        }
    }
}
