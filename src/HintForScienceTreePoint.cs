using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得科技点的提示，可以分享或看广告翻倍
/// </summary>
public class HintForScienceTreePoint : MonoBehaviour
{
    public Text txMsg;
    //本次获得的科技点
    public float curPoint = 0;

    /// <summary>
    /// 翻倍之后的提示
    /// </summary>
    public void SetMsgAfterShare()
    {
        txMsg.text = "科技点翻倍，共获得" + curPoint * 2;
    }
}
