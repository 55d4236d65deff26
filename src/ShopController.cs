/*
 * Builds the shop list from GameDataController.itemDatas and runs the buy dialog. UpdateShop
 * replaces every row with a prefab picked by the item's m_ItemName and wires the row to this
 * controller and the Player. OnClickItem fills the buy dialog for one row. OnClickBuy checks
 * money, builds an Item_Pack and hands it to Player.BuyItemToPack. Start must have run before
 * these calls, since it finds the Player and creates the hidden holder that new Item_Pack
 * components are added to.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店控制器：展示今年在售的物品，购买物品放入背包
/// </summary>
public class ShopController : MonoBehaviour
{
    /// <summary>
    /// UpdateShop indexes this array by (int)data.m_ItemName, so it needs an entry for each name in
    /// use; an index past its end throws.
    /// </summary>
    public GameObject[] item_S;//商店物品预设，顺序同ItemName
    public Transform content;//商店物品列表

    public GameObject buy_UI;//购买窗口
    public Text buyName_UI;//物品名称
    public Text buyPrice_UI;//单价
    public Slider buyCount_Slider;//购买数量
    public Text buyCount_UI;//购买数量
    public Text buyTotal_UI;//总价

    private Player m_Player;
    private Item_Shop m_CurrentItem;//当前选中的物品
    /// <summary>
    /// Parent of the Item_Pack components that purchases create; it is made a child of the shop and
    /// kept inactive.
    /// </summary>
    private GameObject m_BoughtItems;//存放购买数据的对象

    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_BoughtItems = new GameObject("ShopController.boughtItems");
        m_BoughtItems.transform.SetParent(transform, false);
        m_BoughtItems.SetActive(false);
        buyCount_Slider.minValue = 1;
        buyCount_Slider.wholeNumbers = true;
        buyCount_Slider.onValueChanged.AddListener(OnCountChanged);
        buy_UI.SetActive(false);
    }

    /// <summary>
    /// 刷新商店：今年在售的物品，价格可能暴涨或暴跌
    /// </summary>
    public void UpdateShop()
    {
        foreach (Transform child in content)
        {
            // Destroy takes effect at the end of the frame, so the old rows stay under content
            // until then, alongside the new ones.
            Destroy(child.gameObject);
        }
        for (int i = 0; i < GameDataController.itemDatas.Count; i++)
        {
            ItemData data = GameDataController.itemDatas[i];
            // The prefab is chosen by item name, not by the loop index, so itemDatas can be in any
            // order.
            GameObject m_Go = Instantiate(item_S[(int)data.m_ItemName], content);
            Item_Shop m_Item = m_Go.GetComponent<Item_Shop>();
            m_Item.SetData(data);
            m_Item.SetMyShopController(this);
            m_Item.SetPlayer(m_Player);
            m_Item.ResetPrice();
        }
    }

    /// <summary>
    /// 点击物品，打开购买窗口
    /// </summary>
    public void OnClickItem(Item_Shop t_Item)
    {
        m_CurrentItem = t_Item;
        buyName_UI.text = t_Item.GetData().name;
        buyPrice_UI.text = t_Item.price + string.Empty;
        // The slider runs from 1 to the player's item_MaxCount; money is checked only when the
        // purchase is confirmed.
        buyCount_Slider.maxValue = m_Player.item_MaxCount;
        buyCount_Slider.value = 1;
        OnCountChanged(buyCount_Slider.value);
        buy_UI.SetActive(true);
    }

    void OnCountChanged(float value)
    {
        if (m_CurrentItem == null)
        {
            return;
        }
        buyCount_UI.text = (long)value + string.Empty;
        // For example, 3 items at price 25 show 75.
        buyTotal_UI.text = (long)value * m_CurrentItem.price + string.Empty;
    }

    /// <summary>
    /// 确认购买
    /// </summary>
    public void OnClickBuy()
    {
        long count = (long)buyCount_Slider.value;
        // For example, 5 items at price 40 cost 200. The purchase is refused only when money is
        // below that, so equal money is enough.
        long total = count * m_CurrentItem.price;
        if (total > m_Player.money)
        {
            GameHintController._instance.ShowError("钱不够了！");
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // Each purchase adds another component to the hidden holder; a refused one removes it
        // again below.
        Item_Pack t_Item = m_BoughtItems.AddComponent<Item_Pack>();
        t_Item.SetData(m_CurrentItem.GetData());
        t_Item.count = count;
        t_Item.totalMoney = total;
        t_Item.UpdatePerPrice();
        int result = m_Player.BuyItemToPack(t_Item);
        // A result of 1 means the item went into the backpack. -2 gives the backpack-full message,
        // and any other value gives the too-many-kinds message.
        if (result == 1)
        {
            GameSoundController._instance.PlayCostMoneySound();
            buy_UI.SetActive(false);
        }
        else
        {
            // Removes the refused component so it does not stay on the holder.
            Destroy(t_Item);
            if (result == -2)
            {
                GameHintController._instance.ShowError("背包放不下了，去扩充背包吧！");
            }
            else
            {
                GameHintController._instance.ShowError("背包里的物品种类太多了！");
            }
            GameSoundController._instance.PlayOnClickButtonFailedSound();
        }
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        buy_UI.SetActive(false);
    }
}
