/*
 * Runs the buy window for one industry: Init finds the Player and hooks the slider, SetData loads
 * the industry's name and price and sets the slider range, and OnClickBuy checks money before
 * buying. The slider counts lots, and every total is lots × 100 × price. Init must run before a
 * purchase, since OnClickBuy reads m_Player.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 买入窗口：创立公司或追加投资，以手为单位（一手100股）
/// </summary>
public class BuyIndustryController : MonoBehaviour
{
    public Text name_UI;//行业名称
    public Text price_UI;//当前价格
    public Slider count_Slider;//买入手数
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

    /// <summary>
    /// 新创立的公司至少买入首次创建个数
    /// </summary>
    public void SetData(Industry_Type t_IndustryType)
    {
        m_IndustryType = t_IndustryType;
        IndustryData data = t_IndustryType.GetData();
        name_UI.text = data.name;
        price_UI.text = t_IndustryType.GetPrice() + string.Empty;
        // A company still in the create state starts at createCount / 100 lots with integer
        // division, so createCount 1050 gives 10; otherwise 1. The range always spans 100 lots
        // above this minimum.
        int minCount = t_IndustryType.GetCurrentState() == IndustryState.create ? data.createCount / p_K : 1;
        count_Slider.minValue = minCount;
        count_Slider.maxValue = minCount + 100;
        count_Slider.value = minCount;
        OnCountChanged(count_Slider.value);
    }

    long GetTotal(float count)
    {
        // The count is truncated to whole lots first: 3 lots at price 12 give 3 × 100 × 12 = 3600.
        return (long)((long)count * p_K * m_IndustryType.GetPrice());
    }

    void OnCountChanged(float value)
    {
        if (m_IndustryType == null)
        {
            return;
        }
        count_UI.text = (long)value + "手";
        total_UI.text = GetTotal(value) + string.Empty;
    }

    /// <summary>
    /// 确认买入
    /// </summary>
    public void OnClickBuy()
    {
        long count = (long)count_Slider.value;
        if (GetTotal(count) > m_Player.money)
        {
            GameHintController._instance.ShowError("钱不够了！");
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        IndustryState state = m_IndustryType.GetCurrentState();
        m_Player.BuyIndustry(m_IndustryType.GetIndustryNo(), count * p_K, m_IndustryType.GetPrice(), state);
        if (state == IndustryState.create)
        {
            // Only opening a new company is recorded, judged by the state read before the
            // purchase.
            m_Player.RecordOpenCompany(m_IndustryType.GetData().name);
        }
        m_IndustryType.UpdateIndustryCountUI();
        GameSoundController._instance.PlayCostMoneySound();
        this.gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }
}
