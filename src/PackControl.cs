/*
 * Redraws the pack from a list of Item_Pack entries by destroying every child and creating a fresh
 * prefab for each entry. The prefab is chosen by item name and given that entry's data, count and
 * total spent. After redrawing, it refreshes the capacity label and asks Player to recompute its
 * pack value. Clicking a drawn item opens the seal dialog through SealController, and the buy-room
 * button opens the room purchase window once the game has started.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包页面物品展示系统
/// </summary>
public class PackControl : MonoBehaviour
{
    public GameObject[] item_P;

    public GameObject seal_UI;
    public Text showPackCount_UI;
    public GameObject buyPackRoom_UI;

    private BuyPackRoom m_BuyPackRoom;
    private Player m_Player;
    private SealController m_SealController;

    private void Start()
    {
        // The player and both dialog controllers are resolved and initialized before the seal
        // dialog is hidden.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_SealController = seal_UI.GetComponent<SealController>();
        m_SealController.Init();
        m_BuyPackRoom = buyPackRoom_UI.GetComponent<BuyPackRoom>();
        m_BuyPackRoom.Init();
        seal_UI.SetActive(false);
    }

    private void Update()
    {

    }
    /// <summary>
    /// 更新背包UI界面
    /// </summary>
    /// <param name="m_Items"> 背包中物品的list </param>
    public void UpdatePack(List<Item_Pack> m_Items)
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            // New objects are built from the entries rather than by reparenting them, so the
            // passed list keeps its own Item_Pack objects.
            GameObject m_Prefab = RecognizeItemP(m_Items[i].GetData().m_ItemName);
            GameObject m_Go = Instantiate(m_Prefab, this.transform);
            m_Go.transform.SetParent(this.transform, true);
            Item_Pack m_Item_Pack = m_Go.GetComponent<Item_Pack>();
            m_Item_Pack.SetData(m_Items[i].GetData());
            m_Item_Pack.count = m_Items[i].count;
            m_Item_Pack.totalMoney = m_Items[i].totalMoney;
            // The average is recomputed before the UI update so the label reflects this entry's
            // count and total.
            m_Item_Pack.UpdatePerPrice();
            m_Item_Pack.UpdateUIData();//UI更新
            m_Item_Pack.SetPlayer(m_Player);
            m_Item_Pack.SetMyPackControl(this);
        }

        UpdatePackCount();//更新当前玩家背包中物品数量以便UI展示
        m_Player.UpdatePackTotalMoney();//更新背包物品总钱数
    }

    /// <summary>
    /// 更新UI背包容量展示
    /// </summary>
    public void UpdatePackCount()
    {
        // Shown as, for example, ( 3/10 ) with 3 held items and a maximum of 10.
        showPackCount_UI.text = "( " + m_Player.GetItemCurrentCount() + "/" + m_Player.item_MaxCount + " )";
    }



    /// <summary>
    /// 操作点击背包中的物品则弹出UI对话框
    /// </summary>
    /// <param name="t_data"></param>
    public void OnClickItem(Item_Pack t_data)
    {
        m_SealController.SetData(t_data);
        seal_UI.SetActive(true);
    }


    //根据物品的名字分配所对应的物品对象
    private GameObject RecognizeItemP(ItemName t_Itemname)
    {
        // An empty prefab array yields null. Otherwise item_P needs eight prefabs, in BTC, Car,
        // Domain, Goal, Jade, Phone, Seeds, White order, and an unlisted name falls back to the
        // first prefab.
        if(item_P.Length <= 0)
        {
            return null;
        }
        GameObject m_Go = item_P[0];
        switch (t_Itemname)
        {
            case ItemName.BTC:
                m_Go = item_P[0];
                break;
            case ItemName.Car:
                m_Go = item_P[1];
                break;
            case ItemName.Domain:
                m_Go = item_P[2];
                break;
            case ItemName.Goal:
                m_Go = item_P[3];
                break;
            case ItemName.Jade:
                m_Go = item_P[4];
                break;
            case ItemName.Phone:
                m_Go = item_P[5];
                break;
            case ItemName.Seeds:
                m_Go = item_P[6];
                break;
            case ItemName.White:
                m_Go = item_P[7];
                break;
            default:
                break;
        }
        return m_Go;
    }

    //重开的时候需要调用的函数  Destroy current all data.
    public void DestroyItems()
    {
        // Only the drawn children are removed; the capacity label and the player's totals are not
        // refreshed.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnClickBuyPackRoom()//打开购买背包窗口UI
    {
        if (!GameDataController.isGameStart)
        {
            return;
        }
        buyPackRoom_UI.SetActive(true);
    }
}
