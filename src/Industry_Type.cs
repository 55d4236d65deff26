/*
 * Drives one industry card. Each refresh reads the price for the current year from IndustryData
 * and compares it with the previous price to choose a plain, growth or reduce text style. It also
 * pulls the player's unit count and average price by the card's index. It then shows one of four
 * panels (closed, open, developing or create), and it forces a liquidation through Player when the
 * price drops below the bankruptcy line. Buy and sell clicks are checked for game state and
 * illness before they are passed to IndustryController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Industry_Type : MonoBehaviour
{
    public Text name_UI;
    public Text income_UI;
    public Text perPrice_UI;
    public Text price_UI;
    public Text totalCount_UI;

    public Image industryImage_UI;
    public GameObject openObj_UI;
    public GameObject closeObj_UI;
    public GameObject createObi_UI;
    public GameObject freezeObj_UI;
    public Text freezeText_UI;

    private IndustryData m_Data;//行业数据对象应用
    private float currentPrice;//当前价格
    private long totalCount;//总数
    private float perPrice;//均价
    private int IndusTypeNo;//行业编号
    private IndustryController m_IndustryController;//控制脚本
    private Player m_Player;//玩家对象索引
    private IndustryState m_State;//行业状态
    private priceState m_priceState;//行业价格变化状态

    private bool ifOpen = true;

    /// <summary>
    /// Unit counts are displayed divided by this using integer division, so 250 units show as 2.
    /// </summary>
    private int p_K = 100;//单位转化系数


    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(IndustryData t_Data)
    {
        m_Data = t_Data;
        
    }

    private void UpdateIndustryText()//根据价格变化状态更新行业UI界面展示
    {
        switch (m_priceState)
        {
            case priceState.perform://价格无变化展示
                price_UI.text = currentPrice + string.Empty;
                totalCount_UI.text = (totalCount / p_K) + string.Empty;
                perPrice_UI.text = perPrice + string.Empty;
                break;
            case priceState.growth://价格增长展示
                price_UI.text = "<color=#c4473dFF>" + currentPrice + "</color>";
                totalCount_UI.text = "<color=#c4473dFF>" + (totalCount / p_K) + "</color>";
                perPrice_UI.text = "<color=#c4473dFF>" + perPrice + "</color>";
                break;
            case priceState.reduce://价格降低展示
                price_UI.text = "<color=#3d6e53FF>" + currentPrice + "</color>";
                totalCount_UI.text = "<color=#3d6e53FF>" + (totalCount / p_K) + "</color>";
                perPrice_UI.text = "<color=#3d6e53FF>" + perPrice + "</color>";
                break;
            default:
                price_UI.text = currentPrice + string.Empty;
                totalCount_UI.text = (totalCount / p_K) + string.Empty;
                perPrice_UI.text = perPrice + string.Empty;
                break;
        }
    }

    public void UpdateIndustryUI()
    {
        float m_lastPrice = currentPrice;
        // Prices are looked up with the year offset by 20, so the year must be at least 20 and the
        // offset must stay within the stored price list.
        currentPrice = m_Data.GetCurrentPriceByYear((GameDataController.year - 20));
        // currentPrice starts at 0, so a card's first refresh with a positive price is shown in
        // the growth style.
        if (m_lastPrice == currentPrice)
        {
            m_priceState = priceState.perform;
        }
        else if (m_lastPrice < currentPrice)
        {
            m_priceState = priceState.growth;
        }
        else
        {
            m_priceState = priceState.reduce;
        }
        name_UI.text = m_Data.name;
        income_UI.text = m_Data.income + "%";

        perPrice = m_Player.GetIndustryPerPrice(IndusTypeNo);

        UpdateIndustryState();
        UpdateIndustryText();
    }

    private void UpdateIndustryState()//更新行业展示状态
    {
        totalCount = m_Player.GetIndustryTotalCountByNo(IndusTypeNo);
        perPrice = m_Player.GetIndustryPerPrice(IndusTypeNo);
        // A closed industry stays closed until the price reaches basePrice × start_K. For example,
        // with basePrice 100, stop_K 0.3 and start_K 0.5, a price of 40 keeps a closed card
        // closed, while 55 passes both checks and reopens it.
        if(m_State == IndustryState.close && currentPrice < m_Data.basePrice * m_Data.start_K)
        {

            openObj_UI.SetActive(false);
            closeObj_UI.SetActive(true);
            createObi_UI.SetActive(false);
            freezeObj_UI.SetActive(false);
            return;
        }

        // Below basePrice × stop_K, the player's holding is closed out through
        // Player.IndustryClose. The hint and the closed-company record only appear when that call
        // returns a positive amount, after which count and average are reloaded.
        if (currentPrice< m_Data.basePrice * m_Data.stop_K)
        {
            //与玩家数据同步
            long perResult = m_Player.IndustryClose(IndusTypeNo);
            if (perResult > 0)
            {
                GameHintController._instance.ShowIndusCloseHint(m_Data.name, m_Data.sale_K, perResult);
                m_Player.RecordCloseCompany(m_Data.name);
                totalCount = m_Player.GetIndustryTotalCountByNo(IndusTypeNo);
                perPrice = m_Player.GetIndustryPerPrice(IndusTypeNo);
            }
            openObj_UI.SetActive(false);
            closeObj_UI.SetActive(true);
            createObi_UI.SetActive(false);
            freezeObj_UI.SetActive(false);
            m_State = IndustryState.close;
            return;
        }

        closeObj_UI.SetActive(false);
        if (totalCount > 0)
        {
            // A freeze time above zero means the company is still developing, so the open panel is
            // withheld and the remaining years are shown instead.
            if(m_Player.GetIndustryCurrentFreezeTime(IndusTypeNo) <= 0)
            {
                openObj_UI.SetActive(true);
                createObi_UI.SetActive(false);
                freezeObj_UI.SetActive(false);
                m_State = IndustryState.open;
            }
            else
            {
                openObj_UI.SetActive(false);
                createObi_UI.SetActive(false);
                freezeObj_UI.SetActive(true);
                freezeText_UI.text = "发展中(" + m_Player.GetIndustryCurrentFreezeTime(IndusTypeNo) + "年)";
                m_State = IndustryState.freeze;
            }
        }
        else
        {
            // With no units held, the card offers to create a company.
            openObj_UI.SetActive(false);
            createObi_UI.SetActive(true);
            freezeObj_UI.SetActive(false);
            m_State = IndustryState.create;
        }
    }

    //当买卖成功后 更新行业数量和钱数
    public void UpdateIndustryCountUI()//买卖操作完成后根据数据更新UI
    {
        //重新计算行业均价，与人物数据同步等
        UpdateIndustryState();
        UpdateIndustryText();
        // After a trade, only holdings and panels are reloaded. The price stays the one cached by
        // the last UpdateIndustryUI, and then the player's total industry value is recomputed.
        m_Player.UpdateTotalIndustryMoney();

    }

    public void OnClickBuy()//UI操作buy
    {
        
        if (!GameDataController.isGameStart)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        if (GameDataController.isill)//生病则无法购买和售出
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // Only one company per industry is allowed, so an existing holding blocks buying with an
        // error hint.
        if (m_Player.ifHasIndustry(IndusTypeNo))
        {
            GameHintController._instance.ShowError("您已经创立了一家公司了！");
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        GameSoundController._instance.PlayOnClickButtonSound();

        m_IndustryController.OnClickBuy(this);
    }

    public void OnClickSale()//UI操作sale
    {
        // Unlike buying, selling fails silently before the game starts and plays no sound when the
        // player is ill.
        if (!GameDataController.isGameStart)
        {
            return;
        }
        if (GameDataController.isill)//生病则无法购买和售出
        {
            GameHintController._instance.ShowIsill(m_Player.GetCurrentillTime());
            return;
        }
        m_IndustryController.OnClickSale(this);
    }

    public void SetController(IndustryController t_IndustryController)
    {
        m_IndustryController = t_IndustryController;
    }

    public IndustryData GetData()
    {
        return m_Data;
    }

    public float GetPrice()//获取当前价格
    {
        return currentPrice;
    }



    public void SetIndustryNo(int t_No)
    {
        IndusTypeNo = t_No;
    }

    public int GetIndustryNo()
    {
        return IndusTypeNo;
    }


    public void SetMyPlayer(Player t_Player)
    {
        m_Player = t_Player;
    }

    public IndustryState GetCurrentState()//获取当前行业状态
    {
        return m_State;
    }
}
