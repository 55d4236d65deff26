/*
 * Drives a sell dialog for shares of one industry. Init finds the Player and hooks the slider.
 * SetData loads an Industry_Type and sizes the slider by the lots the player holds. OnClickSale
 * sells the chosen lots at the current price and closes the dialog. Init must run before SetData,
 * since SetData reads m_Player.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卖出窗口：按当前价格卖出持有的股份，以手为单位（一手100股）
/// </summary>
public class SaleIndustryController : MonoBehaviour
{
    public Text name_UI;//行业名称
    public Text price_UI;//当前价格
    public Text hold_UI;//持有手数
    public Slider count_Slider;//卖出手数
    public Text count_UI;
    public Text total_UI;//总价

    private Player m_Player;
    private Industry_Type m_IndustryType;
    private int p_K = 100;//一手的股数

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        count_Slider.wholeNumbers = true;
        count_Slider.onValueChanged.AddListener(OnCountChanged);
    }

    public void SetData(Industry_Type t_IndustryType)
    {
        m_IndustryType = t_IndustryType;
        // Integer division drops leftover shares: 250 shares give 2 lots, so at most 200 shares
        // can be sold here.
        long hold = m_Player.GetIndustryTotalCountByNo(t_IndustryType.GetIndustryNo()) / p_K;
        name_UI.text = t_IndustryType.GetData().name;
        price_UI.text = t_IndustryType.GetPrice() + string.Empty;
        hold_UI.text = hold + "手";
        // With no lots the slider range is 0 to 0, and OnClickSale then shows the no-shares error.
        count_Slider.minValue = hold > 0 ? 1 : 0;
        count_Slider.maxValue = hold;
        count_Slider.value = hold;
        // Called directly because Unity's Slider fires onValueChanged only when the value actually
        // changes, so the labels would stay stale if hold equals the old value.
        OnCountChanged(count_Slider.value);
    }

    void OnCountChanged(float value)
    {
        // Slider events can arrive before SetData has chosen an industry.
        if (m_IndustryType == null)
        {
            return;
        }
        count_UI.text = (long)value + "手";
        // For example, 3 lots at price 20 show 3 × 100 × 20 = 6000.
        total_UI.text = (long)((long)value * p_K * m_IndustryType.GetPrice()) + string.Empty;
    }

    /// <summary>
    /// 确认卖出
    /// </summary>
    public void OnClickSale()
    {
        long count = (long)count_Slider.value;
        if (count <= 0)
        {
            GameHintController._instance.ShowError("你还没有这家公司的股份！");
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // The player is asked to sell shares, not lots, so the count is multiplied back by p_K.
        m_Player.SaleIndustry(m_IndustryType.GetIndustryNo(), count * p_K, m_IndustryType.GetPrice());
        m_IndustryType.UpdateIndustryCountUI();
        GameSoundController._instance.PlayAddMoneySound();
        this.gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }
}
