/*
 * Represents one stack in the pack: count and totalMoney are the player's holding, and the
 * displayed average is derived from them. Clicks are ignored before the game starts and blocked
 * with a hint while the player is ill; otherwise the stack is handed to PackControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Pack : MonoBehaviour
{
    public Text count_UI;
    public Text perPrice_UI;
    public Image itemNameImage_UI;

    public long count;  //主人拥有的数量
    public long totalMoney; //主人拥有的总金额
    private long perPrice;  //均价

    private ItemData data;  //物品数据
    private PackControl m_PackControl;  //背包界面控制器
    private Player m_Player;  //玩家



    //更新购买物均价
    public void UpdatePerPrice()
    {
        // Integer division truncates the average, so 1000 spent on 3 units gives 333. count must
        // be nonzero here.
        perPrice = totalMoney / count;
    }

    //点击购买物对象事件
    public void OnClick()
    {
        //游戏没有开始，失败提示音
        if (!GameDataController.isGameStart)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        //选取物品的提示音
        GameSoundController._instance.PlayOnClickItemSound(data.m_ItemName);
        //没有生病时才能操作
        if (GameDataController.isill)//生病不能操作
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            return;
        }
        m_PackControl.OnClickItem(this);
    }

    //设置购买物数据
    public void SetData(ItemData t_Data)
    {
        data = t_Data;      
    }

    //返回物品的数据
    public ItemData GetData()
    {
        return data;
    }

    //更新购买物的UI界面
    public void UpdateUIData()
    {
        count_UI.text = count + string.Empty;//当前数量
        perPrice_UI.text = perPrice + string.Empty;//均价
    }

    //设置均价
    public void SetPerPrice(int price)
    {
        // Overwrites the derived average until the next UpdatePerPrice call.
        perPrice = price;
    }

    //获取均价
    public long GetPerPrice()
    {
        return perPrice;
    }

    //设置背包界面控制器
    public void SetMyPackControl(PackControl t_PackControl)
    {
        m_PackControl = t_PackControl;
    }

    //设置玩家
    public void SetPlayer(Player t_Player)
    {
        m_Player = t_Player;
    }
}
