/*
 * Gathers in-round event messages into a list and shows them together in one hint window when
 * ShowHintText runs. Errors, identity notices and illness notices replace the window text at once
 * instead. Init clears the list and the identity flag at the start of each round. Most of the
 * message adders also play a good or bad event sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏提示控制器：每回合收集提示信息，回合结束时统一显示
/// </summary>
public class GameHintController : MonoBehaviour
{
    public static GameHintController _instance;

    public GameObject hint_Obj;//提示窗口
    public Text hint_Text;//提示内容

    private List<string> m_HintList = new List<string>();//本回合的提示
    private bool tag_identity = false;//新一局的身份提示正在显示，首年的物品事件随它一起显示

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 新回合开始，清空提示
    /// </summary>
    public void Init()
    {
        m_HintList.Clear();
        tag_identity = false;
    }

    /// <summary>
    /// 显示本回合收集到的提示
    /// </summary>
    public void ShowHintText()
    {
        if (m_HintList.Count == 0)
        {
            return;
        }
        // Messages are joined one per line, and the list is cleared after showing so nothing
        // repeats; an empty list leaves the window as it is.
        ShowAtOnce(string.Join("\n", m_HintList.ToArray()));
        m_HintList.Clear();
    }

    /// <summary>
    /// 立即显示一条提示，不影响本回合收集的提示
    /// </summary>
    void ShowAtOnce(string str)
    {
        // Overwrites any text already in the window, including collected hints that have not been
        // closed yet.
        hint_Text.text = str;
        hint_Obj.SetActive(true);
    }

    public void CloseHint()
    {
        hint_Obj.SetActive(false);
    }

    //身份提示 0-屌丝，1-中产阶级，2-富二代
    public void ShowIdentity(int type)
    {
        string str = string.Empty;
        switch (type)
        {
            case 0:
                str = "你出身贫寒，只能白手起家";
                break;
            case 1:
                str = "你出身于中产阶级家庭";
                break;
            case 2:
                str = "你是富二代，家族财力雄厚";
                break;
            // Any other type shows an empty window but still sets the identity flag.
            default:
                break;
        }
        ShowAtOnce(str);
        // While this flag is set, item events are appended to the visible identity text instead of
        // waiting in the list; Init clears it.
        tag_identity = true;
    }

    //健康事件 1-劳累过度，2-资产缩水
    public void ShowHealthEvent(int type, int health)
    {
        if (type == 1)
        {
            m_HintList.Add("赚钱太拼，劳累过度，健康值降为" + health);
        }
        else
        {
            m_HintList.Add("资产大幅缩水，忧虑成疾，健康值降为" + health);
        }
        GameSoundController._instance.PlayEventBadSound();
    }

    //住院时间
    public void ShowIllTimeEvent(int illTime)
    {
        if (illTime > 0)
        {
            m_HintList.Add("正在住院疗养，还需" + illTime + "年才能出院");
        }
        else
        {
            m_HintList.Add("你已康复出院，健康值恢复到100");
        }
    }

    //公司分红
    public void ShowIndustryIncome(string incomeStr)
    {
        m_HintList.Add(incomeStr);
        GameSoundController._instance.PlayAddMoneySound();
    }

    //公司倒闭
    public void ShowIndusCloseHint(string industryName, float sale_K, long income)
    {
        // sale_K is a fraction shown as a whole percent, e.g. 0.35 gives 35%.
        m_HintList.Add(industryName + "经营不善倒闭了，资产按" + Mathf.RoundToInt(sale_K * 100) + "%变卖，收回" + income + "元");
        GameSoundController._instance.PlayEventBadSound();
    }

    //物品价格事件 isHeight-暴涨，否则暴跌
    public void ShowItemEventHint(string eventStr, bool isHeight)
    {
        if (tag_identity)
        {
            // Appends straight to the visible text, so the event joins whatever ShowAtOnce last
            // put there.
            hint_Text.text += "\n" + eventStr;
        }
        else
        {
            m_HintList.Add(eventStr);
        }
        if (isHeight)
        {
            GameSoundController._instance.PlayEventGoodSound();
        }
        else
        {
            GameSoundController._instance.PlayEventBadSound();
        }
    }

    //生病时无法操作
    public void ShowIsill(int illTime)
    {
        ShowAtOnce("你正在住院，还需" + illTime + "年才能出院，无法进行交易");
    }

    //其他提示 state-好消息或坏消息 后两个开关和提示类型在这个版本只显示文本
    public void ShowOtherInformEventHint(string str, bool state, bool tag_text, bool tag_skill = false, HintType_Other type = HintType_Other.Common)
    {
        m_HintList.Add(str);
        // A bad message plays the failed-button sound, not the event-bad sound.
        if (state)
        {
            GameSoundController._instance.PlayEventGoodSound();
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
        }
    }

    //错误提示
    public void ShowError(string errorStr)
    {
        ShowAtOnce(errorStr);
    }
}
