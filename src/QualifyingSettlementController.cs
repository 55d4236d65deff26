/*
 * Adds rewardPoint science points to the saved player data once more and shows the doubled reward.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排位赛结算：奖励的科技点可以分享或看广告翻倍
/// </summary>
public class QualifyingSettlementController : MonoBehaviour
{
    public Text txReward;
    //本次结算获得的科技点
    public int rewardPoint = 0;

    /// <summary>
    /// 分享或看广告后再得一份奖励
    /// </summary>
    public void ShareOrAdReward()
    {
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        playData.sciencePoint += rewardPoint;
        PlayerPrfsTools.Instance.SaveUserData(playData);
        // With rewardPoint 50 the label reads +100, though this call adds only 50.
        txReward.text = "奖励翻倍：+" + rewardPoint * 2;
    }
}
