using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 约会对象基类
/// </summary>
public abstract class Appointment_Person
{
    #region 相貌类
    /// <summary>
    /// -1 marks a newly added player; ID 0 takes the player's own name.
    /// </summary>
    public int ID;//-1说明设置为新增玩家
    public string name;//显示的名字,id为0的玩家配置为自身名字
    public string appearWords;//出现文字,“defalut”——属于默认出现者
    public bool tag_Marry;//已结婚
    public string rejectionWords;//拒绝文字
    public string afterMarriagePropertyWords;//婚后属性系数及属性描述
    public string afterMarriageWords;//婚后描述
    public int curGoodFeeling ;//当前好感度
    public int goodFeeling_Max;	//一次返回增加好感度的上限
    public int goodFeeling_Min;//	一次返回增加好感度的下限
    public long afterMarriage_Money;//	婚后每年金钱变化
    public int afterMarriage_Health;//婚后每年健康值变化
    public int afterMarriage_Reputation;//	婚后每年名望变化
    public GameObject objRedPoint;//红点
    public GameObject objKnapsackRedPoint;//背包红点
    public GameObject objAppointmentRedPoint;//约会红点
    public string strHeadSpritePath;//头像路径
    public Sprite spHead;//头像
    public float rollWeight;//抽取权重
    public float rollRate;//抽取权重换算后概率
    public string meetWords;//遇见表现语
    #endregion
    public long AssociateCost
    {
        get
        {
            // discountForAssociate is a percentage; e.g. 20 turns a cost of 1000 into 800.
            // Convert.ToInt64 rounds to the nearest value.
            double discount = (100 - m_Player.discountForAssociate) / 100.0;
            return System.Convert.ToInt64(associateCost * discount);
        }
        set
        {
            associateCost = value;
        }
    }
    private long associateCost;
    public bool tag_BelongFamilyInfluence = false;
    public bool tag_belongHeirloom = false;
    /// <summary>
    /// 是否显示
    /// </summary>
    public bool tag_Show = true;
    public Player m_Player;
    public GameObject objBtn;
    /// <summary>
    /// 人物子数值
    /// </summary>
    public List<int> listCharacterNum = new List<int>();
    /// <summary>
    /// 孩子列表
    /// </summary>
    public List<Child> children = new List<Child>();
    /// <summary>
    /// 每年的属性变化
    /// </summary>
    public void ChangeDefaultPropertyEveryYear()
    {
        m_Player.money += afterMarriage_Money;
        m_Player.SetYearCount();
        m_Player.ChangeReputation(afterMarriage_Reputation);
        // Yearly health change is skipped while the player is ill; money, year count and
        // reputation still change.
        if (!GameDataController.isill)
        {
            m_Player.ChangeHealth(afterMarriage_Health);
            // Icon bands: 80 and up high, 40 to 79 middle, 1 to 39 low; at zero or below the icon
            // is left as it is.
            if (m_Player.GetHealth() >= 80)
            {
                m_Player.imgHealthIcon.sprite = m_Player.sprHealth_High;
            }
            else if (m_Player.GetHealth() >= 40)
            {
                m_Player.imgHealthIcon.sprite = m_Player.sprHealth_Middle;
            }
            else if (m_Player.GetHealth() >= 1)
            {
                m_Player.imgHealthIcon.sprite = m_Player.sprHealth_Low;
            }
        }
    }
    /// <summary>
    /// 设置自身为当前操作人物
    /// </summary>
    public void SetMyself()
    {
        AppointmentController.curPerson = this;
    }
    /// <summary>
    /// 增加好感度
    /// </summary>
    public void ChangeGoodFeelingUp()
    {
        // Range upper bound is exclusive for ints, hence +1 so goodFeeling_Max can be rolled.
        int temGoodFeeling = UnityEngine.Random.Range(goodFeeling_Min, goodFeeling_Max + 1);
        curGoodFeeling += temGoodFeeling;
        // Unmarried affection stops at 99; marriage always sets it to 100.
        if (!tag_Marry)
        {
            if (curGoodFeeling >= 99)
            {
                curGoodFeeling = 99;
            }
        }
        else if (tag_Marry)
        {
            curGoodFeeling = 100;
        }
        // A negative roll can push affection down; it never goes below zero.
        if (curGoodFeeling <= 0)
        {
            curGoodFeeling = 0;
        }
        objBtn.transform.GetChild(1).GetComponent<Text>().text = curGoodFeeling + string.Empty;
    }
    /// <summary>
    /// 离婚时隐藏并解除配偶
    /// </summary>
    public void SetHideOnDivorcing()
    {
        objBtn.SetActive(false);
        m_Player.fere = null;
    }
    public void ResetDefaultData()
    {
        tag_Marry = false;
        curGoodFeeling = 0;
        if (objBtn != null)//是第二次存档时调用
        {
            objBtn.transform.GetChild(1).GetComponent<Text>().text = curGoodFeeling + string.Empty;
        }
        // Persons not marked "defalut" are hidden again on reset and must meet their appear
        // condition anew; the button is hidden only once it is assigned.
        if (appearWords != "defalut")
        {
            tag_Show = false;
            if (objBtn != null) objBtn.SetActive(false);
        }
    }
    /// <summary>
    /// 重置自身数据
    /// </summary>
    public abstract void ResetData();
    /// <summary>
    /// 约会监听事件
    /// </summary>
    public abstract void Associate();
    /// <summary>
    /// 结婚监听事件
    /// </summary>
    public abstract void Marry();
    /// <summary>
    /// 结婚条件
    /// </summary>
    /// <returns></returns>
    public abstract bool MarryCondition();
    /// <summary>
    /// 离婚监听事件
    /// </summary>
    public abstract void Divorce();
    /// <summary>
    /// 检测出现条件
    /// </summary>
    public abstract void CheckAppearCondition();
}
