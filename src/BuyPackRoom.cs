/*
 * Runs the bag-expansion window. Init looks up the tagged Player and PackControl objects and wires
 * the count slider. After that, OnClickBuy charges the count times perRoomPrice, or AddRoomByAD
 * grants adRoomCount slots at price 0; both then refresh the pack count and hide the window. Init
 * has to run before either button handler, because both use the references it looks up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扩充背包窗口：购买背包位置
/// </summary>
public class BuyPackRoom : MonoBehaviour
{
    public long perRoomPrice = 500;//每个位置的价格
    public int adRoomCount = 10;//看广告获得的位置
    public Slider count_Slider;//购买数量
    public Text count_UI;
    public Text price_UI;//单价
    public Text total_UI;//总价

    private Player m_Player;
    private PackControl m_PackControl;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_PackControl = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();
        price_UI.text = perRoomPrice + string.Empty;
        count_Slider.minValue = 1;
        count_Slider.maxValue = 100;
        count_Slider.wholeNumbers = true;
        // The listener is added before the value is set, so setting 10 fires OnCountChanged
        // whenever it differs from the current value and fills the count and total texts, e.g. 10
        // x 500 shows 5000.
        count_Slider.onValueChanged.AddListener(OnCountChanged);
        count_Slider.value = 10;
    }

    void OnCountChanged(float value)
    {
        count_UI.text = (long)value + string.Empty;
        total_UI.text = (long)value * perRoomPrice + string.Empty;
    }

    /// <summary>
    /// 确认购买背包位置
    /// </summary>
    public void OnClickBuy()
    {
        int count = (int)count_Slider.value;
        // The product is a long because perRoomPrice is a long, e.g. 100 rooms x 500 = 50000 is
        // compared with the player's money.
        if (m_Player.money < count * perRoomPrice)
        {
            GameHintController._instance.ShowError("钱不够了！");
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        m_Player.BuyPackRoom(count, perRoomPrice);
        m_PackControl.UpdatePackCount();
        GameSoundController._instance.PlayCostMoneySound();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 看广告免费获得背包位置
    /// </summary>
    public void AddRoomByAD()
    {
        m_Player.BuyPackRoom(adRoomCount, 0);
        m_PackControl.UpdatePackCount();
        GameSoundController._instance.PlayAchievemtnShowSound();
        this.gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }
}
