/*
 * One shop slot that shows a price taken from its ItemData. Once the game has started and while
 * the player is not ill, a click passes the slot to ShopController. ResetPrice rolls for a
 * bargain, a spike or a normal change and rescales the item's stored price.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Shop : MonoBehaviour {
    public Text price_UI;
    public Image itemNameImage_UI;

    private ShopController m_ShopController;//商店界面控制器等
    private Player m_Player; //玩家

    public int price;//价格
    private ItemData data;  //物品数据



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()//选择到该物品对象
    {
        if (!GameDataController.isGameStart)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        GameSoundController._instance.PlayOnClickItemSound(data.m_ItemName);

        if (GameDataController.isill)//生病则无法操作，购买物品
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            return;
        }
        m_ShopController.OnClickItem(this);
    }

    
    //设置当前物品数据
    public void SetData(ItemData t_Data)
    {
        // Stores the reference, so price changes made through it are seen by every holder of the
        // same ItemData.
        data = t_Data;
    }

    //返回当前物品数据
    public ItemData GetData()
    {
        return data;
    }


    public void ResetPrice()//重设物品价格(在玩家回合交易过程中) Reset Item Price.
    {
        
        if(data != null)
        {
            int rate = 0;
            // Integer Range gives 0 to 99. With p_Low 10 and p_Height 5, rolls 0 to 9 are
            // bargains, 95 to 99 are spikes and 10 to 94 are normal.
            rate = Random.Range(0,100);
            if (rate < data.p_Low)//价格太低
            {             
                // Each call multiplies the price already stored in data, so repeated resets
                // compound until CalculateCurrentPrice sets a new base.
                data.CalculatePriceByX(data.x_Low);
                //产生特大优惠信息，更新当前物品价格
                GameHintController._instance.ShowItemEventHint(data.low_Text, false);
            }
            else if(rate >= (100-data.p_Height))//价格太高
            {
                //产生超涨价信息，价格更新当前物品价格
                data.CalculatePriceByX(data.x_Height);
                GameHintController._instance.ShowItemEventHint(data.height_Text, true);
            }
            else//价格正当
            {
                data.CalculatePriceByX(data.x_Normal);
            }
            price = data.GetCurrentPrice();//获取当前价格

            UpdateUIData();
        }
    }

    //更新物品购买界面
    public void UpdateUIData()
    {
        price_UI.text = price + string.Empty;//更新价格
    }

    //设置商店界面控制器
    public void SetMyShopController(ShopController t_ShopController)
    {
        m_ShopController = t_ShopController;
    }

    //设置玩家
    public void SetPlayer(Player t_Player)
    {
        m_Player = t_Player;
    }
}
