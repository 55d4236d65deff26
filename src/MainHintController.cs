using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首页的提示：收集提示后统一显示，一般提示过一会儿自动消失
/// </summary>
public class MainHintController : MonoBehaviour
{
    public static MainHintController _instance;

    public GameObject objHint;//提示窗口
    public Text txHint;//提示内容
    public float showTime = 2f;//自动消失的时间

    private List<string> m_HintList = new List<string>();
    private bool tag_good = true;
    private bool tag_stay = false;
    private Coroutine cHide;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 加入一条提示 state:好消息或坏消息 stay:是否一直显示直到关闭
    /// </summary>
    public void ShowMainOtherHint(string str, bool state, bool stay = false, HintType_MainOther type = HintType_MainOther.Common)
    {
        m_HintList.Add(str);
        // The last call decides the color and sound for the whole batch.
        tag_good = state;
        // Sticky: one stay request keeps the whole batch open until it is closed.
        tag_stay = tag_stay || stay;
    }

    /// <summary>
    /// 显示收集到的提示
    /// </summary>
    public void ShowHintText()
    {
        if (m_HintList.Count == 0)
        {
            return;
        }
        txHint.text = string.Join("\n", m_HintList.ToArray());
        // Bad news is shown in light red.
        txHint.color = tag_good ? Color.white : new Color(1f, 0.53f, 0.53f);
        objHint.SetActive(true);
        if (tag_good)
        {
            GameSoundController._instance.PlayEventGoodSound();
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
        }
        // Otherwise an older timer would hide this new hint early.
        if (cHide != null)
        {
            StopCoroutine(cHide);
            cHide = null;
        }
        if (!tag_stay)
        {
            cHide = StartCoroutine(HideLater());
        }
        m_HintList.Clear();
        // Reset so the next batch starts without stay.
        tag_stay = false;
    }

    private IEnumerator HideLater()
    {
        yield return new WaitForSeconds(showTime);
        objHint.SetActive(false);
    }

    public void CloseHint()
    {
        objHint.SetActive(false);
    }
}
