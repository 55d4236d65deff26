/*
 * Once started, a coroutine saves the current local time each real-time second as the starting
 * point for offline income, and writes the checkpoint data along with it.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 离线计算器：挂机运行时不断记录当前时间，作为下次计算离线收益的起点
/// </summary>
public class OnHookOfflineCalculator : MonoBehaviour
{
    [HideInInspector]
    public OnHookController m_OnHookController;

    private Coroutine cTime;

    public void StartCalculating()
    {
        // Guards against starting a second loop when this is called again.
        if (cTime == null)
        {
            cTime = StartCoroutine(RecordTime());
        }
    }

    private IEnumerator RecordTime()
    {
        while (true)
        {
            // A real-time wait keeps recording even when timeScale is paused.
            yield return new WaitForSecondsRealtime(1f);
            LocalSelfJsonData localPlayData = PlayerPrfsTools.PlayData;
            localPlayData.onHookFormerTime = DateTime.Now.ToString();
            //记录时间的同时保存档位收益
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(localPlayData);
        }
    }
}
