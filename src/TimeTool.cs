/*
 * Formats seconds as TimeSpan text: 3900 becomes 01:05:00, after Convert.ToInt32 rounds off any
 * fraction.
 */
using System;
using UnityEngine;

/// <summary>
/// 转时间显示格式的工具
/// </summary>
public static class TimeTool
{
    public static string TranslateTimeFormat(float time)
    {
        TimeSpan timeSpan = new TimeSpan(0, 0, Convert.ToInt32(time));
        return timeSpan.ToString();
    }
}
