/*
 * Runs a sell dialog for one backpack item. SetData loads an Item_Pack and sets the slider to its
 * whole count. The slider listener shows the count times this year's price. Seal passes name,
 * count and price to Player.SealItem and closes the dialog only when that returns true. A
 * double-price sale goes through the ad manager: OnClickSealDoublePrice sets tag_ADTime and
 * requests an ad, and SealDoublePrice or ResetADTimeTag clears it again. Init must run before
 * SetData and any sale, since they use m_Player.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 出售窗口：按今年的价格卖出背包里的物品
/// </summary>
public class SealController : MonoBehaviour
{
    public Text name_UI;//物品名称
    public Text price_UI;//今年的价格
    public Text perPrice_UI;//买入均价
    public Slider count_Slider;//出售数量
    public Text count_UI;
    public Text total_UI;//出售总价

    private Player m_Player;
    private Item_Pack m_Item;//要出售的物品
    private bool tag_ADTime = false;//正在等待看广告双倍出售

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        count_Slider.minValue = 1;
        count_Slider.wholeNumbers = true;
        count_Slider.onValueChanged.AddListener(OnCountChanged);
    }

    public void SetData(Item_Pack t_Item)
    {
        m_Item = t_Item;
        name_UI.text = t_Item.GetData().name;
        price_UI.text = t_Item.GetData().GetCurrentPrice() + string.Empty;
        perPrice_UI.text = t_Item.GetPerPrice() + string.Empty;
        count_Slider.maxValue = t_Item.count;
        count_Slider.value = t_Item.count;
        // Called directly because the slider fires no event when the value is unchanged, so the
        // labels would keep the previous item's figures.
        OnCountChanged(count_Slider.value);
    }

    void OnCountChanged(float value)
    {
        if (m_Item == null)
        {
            return;
        }
        count_UI.text = (long)value + string.Empty;
        // For example, 4 items at price 30 show 120.
        total_UI.text = (long)value * m_Item.GetData().GetCurrentPrice() + string.Empty;
    }

    /// <summary>
    /// 确认出售
    /// </summary>
    public void OnClickSeal()
    {
        // A refused sale only plays the failure sound and leaves the dialog open.
        if (!Seal(m_Item.GetData().GetCurrentPrice()))
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
        }
    }

    /// <summary>
    /// 按给定价格卖出选定的数量，成功时关闭窗口
    /// </summary>
    private bool Seal(long price)
    {
        long count = (long)count_Slider.value;
        // The item is identified to the Player by its data name, not by the Item_Pack instance.
        if (m_Player.SealItem(m_Item.GetData().name, count, price))
        {
            GameSoundController._instance.PlayAddMoneySound();
            this.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 看广告以双倍价格出售
    /// </summary>
    public void OnClickSealDoublePrice()
    {
        // Repeat clicks are ignored while an ad is pending, so a second ad request is not sent.
        if (tag_ADTime)
        {
            return;
        }
        tag_ADTime = true;
        ADManager._instance.m_LeDouManager.SealItemDoublePrice();
    }

    /// <summary>
    /// 广告看完，以双倍价格出售
    /// </summary>
    public void SealDoublePrice()
    {
        tag_ADTime = false;
        // The unit price is doubled, so an item at 30 sells for 60 each. The flag is cleared
        // first, so a refused sale still allows a new ad request.
        Seal(m_Item.GetData().GetCurrentPrice() * 2);
    }

    /// <summary>
    /// 没有广告可看时，可以重新请求
    /// </summary>
    public void ResetADTimeTag()
    {
        // Without this, tag_ADTime would stay true and every later double-price click would be
        // ignored.
        tag_ADTime = false;
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }
}
