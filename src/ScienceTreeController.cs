/*
 * Shows the saved science-point total, read again from PlayerPrefs through
 * PlayerPrfsTools.PlayData on each call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 科技树：显示拥有的科技点
/// </summary>
public class ScienceTreeController : MonoBehaviour
{
    public Text txSciencePoint;

    public void ShowSciencePoint()
    {
        txSciencePoint.text = PlayerPrfsTools.PlayData.sciencePoint.ToString();
    }
}
