/*
 * Builds one card per entry of GameDataController.IndustryDatas under this transform. Each card
 * gets a prefab picked by industry name and is wired with its data, this controller, its list
 * index and the player. The index is also the key each card uses to ask Player for holdings, so
 * card order must match the data list. Cards call back into OnClickBuy or OnClickSale, which hand
 * the card to the shared buy or sale window and show it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 行业控制器
/// </summary>
public class IndustryController : MonoBehaviour
{
    public GameObject[] IndustryType_Obj;//行业预设对象
    public GameObject buy_Industry_Obj;//买入窗口
    public GameObject sale_Industry_Obj;//卖出窗口

    private Player m_Player;

    private BuyIndustryController m_BuyController;
    private SaleIndustryController m_SaleController;

    private List<Industry_Type> m_IndustryTypes = new List<Industry_Type>();//行业list


    // Use this for initialization
    void Start()
    {
        // Both windows are hidden and initialized once here; later clicks only reuse them through
        // SetData.
        buy_Industry_Obj.SetActive(false);
        m_BuyController = buy_Industry_Obj.GetComponent<BuyIndustryController>();
        m_BuyController.Init();
        sale_Industry_Obj.SetActive(false);
        m_SaleController = sale_Industry_Obj.GetComponent<SaleIndustryController>();
        m_SaleController.Init();
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void UpdateIndustryPanel()//更新行业UI界面
    {
        // Old cards are removed before rebuilding. Destroy takes effect at the end of the frame,
        // so the list is cleared separately to stop those cards from being refreshed.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        m_IndustryTypes.Clear();

        for (int i = 0; i < GameDataController.IndustryDatas.Count; i++)
        {
            GameObject m_Prefab = RecognizeIndustryType(GameDataController.IndustryDatas[i].m_IndustryName);
            GameObject m_Go = Instantiate(m_Prefab, this.transform);
            m_Go.transform.SetParent(this.transform, true);
            Industry_Type m_Industry = m_Go.GetComponent<Industry_Type>();
            m_Industry.SetData(GameDataController.IndustryDatas[i]);
            m_Industry.SetController(this);
            // The data index becomes the card's industry number, which it uses to query the
            // player's holdings.
            m_Industry.SetIndustryNo(i);
            m_Industry.SetMyPlayer(m_Player);
            // Refreshing right away also runs the card's bankruptcy and freeze checks for the
            // current year.
            m_Industry.UpdateIndustryUI();
            m_IndustryTypes.Add(m_Industry);
        }
    }

    public void UpdateIndustryUI()//更新行业数据
    {
        for(int i = 0; i < m_IndustryTypes.Count; i++)
        {
            m_IndustryTypes[i].UpdateIndustryUI();
        }
    }

    public void OnClickBuy(Industry_Type t_IndustryType)//点击买入UI展示
    {
        m_BuyController.SetData(t_IndustryType);
        buy_Industry_Obj.SetActive(true);
    }

    public void OnClickSale(Industry_Type t_IndustryType)//点击卖出UI展示
    {
        m_SaleController.SetData(t_IndustryType);
        sale_Industry_Obj.SetActive(true);
    }

    private GameObject RecognizeIndustryType(IndustryName t_IndustyrName)//识别并返回行业类型
    {
        // IndustryType_Obj needs at least five prefabs, in Game, Estate, Elec, Drink, Online
        // order. An unknown name falls back to the first prefab.
        GameObject m_Obj = IndustryType_Obj[0];
        switch(t_IndustyrName)
        {
            case IndustryName.Game:
                m_Obj = IndustryType_Obj[0];
                break;
            case IndustryName.Estate:
                m_Obj = IndustryType_Obj[1];
                break;
            case IndustryName.Elec:
                m_Obj = IndustryType_Obj[2];
                break;
            case IndustryName.Drink:
                m_Obj = IndustryType_Obj[3];
                break;
            case IndustryName.Online:
                m_Obj = IndustryType_Obj[4];
                break;
            default:
                m_Obj = IndustryType_Obj[0];
                break;
        }

        return m_Obj;
    }

    public void DestroyIndustryTypes()//销毁行业对象 重开时使用
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        m_IndustryTypes.Clear();
    }
}
