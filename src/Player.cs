/*
 * Holds one player's state in a money-management game: cash, a starting identity, stocked items
 * with limited slots, holdings in each industry, health and illness, and a list of story records.
 * Start must run before Init, because Init pushes the emptied item list to the PackControl found
 * in Start and builds one IndustryBuyData per GameDataController.IndustryDatas entry, which the
 * industry methods index by type number. Total assets are cash plus two cached sums that change
 * only when UpdateTotalIndustryMoney and UpdatePackTotalMoney run, so refresh those before reading
 * totals. Each milestone is recorded at most once per Init, tracked by boolean flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Starting backgrounds picked at random by CalculateIndentity; each one sets a different opening
/// cash amount.
/// </summary>
public enum Identity
{
    Difficult,
    Normal,
    simple,

}
public class Player : MonoBehaviour {

    #region 常量
    /// <summary>
    /// Percent chances out of 100. If difficult_P and simple_P add up to more than 100 the ranges
    /// overlap, and Difficult wins because it is tested first.
    /// </summary>
    public int difficult_P = 5;//屌丝概率
    public int simple_P = 10;//富二代概率
    public int difficult_Money = 5000;//屌丝开局资金
    public int normal_Money = 10000;//普通人开局资金
    public int simple_Money = 100000;//有资产阶级开局资金
    #endregion

    #region 私有变量
    private Identity m_Identity = Identity.Normal;
    /// <summary>
    /// Cached sums, rebuilt only by UpdateTotalIndustryMoney and UpdatePackTotalMoney and read by
    /// every total-asset calculation.
    /// </summary>
    private long totalIndustryMoney = 0;//总产业资金
    private long totalPackMoney = 0;//总药店资金

    /// <summary>
    /// Snapshot taken by UpdateLastTotalMoney, compared with currentTotalMoney to detect sharp
    /// asset swings.
    /// </summary>
    private long lastTotalMoney = 0;
    private long currentTotalMoney = 0;
    #endregion
    #region 公有变量
    public long money = 5000;//货币
    public int year_Max = 70;//规定年限
    /// <summary>
    /// ChangeHealth keeps this between 0 and 100; Hospital and the end of an illness set it back to
    /// 100.
    /// </summary>
    private int health = 100;//健康值

    private int illFreezeTime = 2;//疾病持续时间
    /// <summary>
    /// -1 means no illness is running; while ill it counts down once per UpdateillTime call.
    /// </summary>
    private int currentillTime = -1;//当前疾病时间

    /// <summary>
    /// ill_P is a percent chance; ill_Money is the total-asset floor below which swings never hurt
    /// health.
    /// </summary>
    public int ill_P = 25;//生病概率
    public int ill_Money = 500000;//生病阈值
    public int ill_decHealth = 10;//生病减少的健康值
    /// <summary>
    /// Ratios of current to last total assets: above ill_Height counts as overwork, below ill_low
    /// as a heavy loss.
    /// </summary>
    public float ill_Height = 1.5f;//货币大幅增减 判定值
    public float ill_low = 0.5f;//货币大幅增减 判定值

    #region 卖药相关变量
    private PackControl m_Pack;//药店控制类
    /// <summary>
    /// One entry per item name, at most packItemType_Conut entries; the list is passed to
    /// PackControl after each change.
    /// </summary>
    private List<Item_Pack> m_Items = new List<Item_Pack>();//药品列表
    /// <summary>
    /// Sum of counts over all entries, compared against item_MaxCount when buying.
    /// </summary>
    private long item_CurrentCount = 0;//药品总数

    public int packItemType_Conut = 5;//药品种类个数

    public int item_MaxCount = 100;//可放置药品的最大个数
    #endregion

    #region 投资建厂相关变量
    private IndustryController m_IndustryController;//投资建厂控制类
    /// <summary>
    /// Index i matches GameDataController.IndustryDatas[i], so a type number is a list index.
    /// </summary>
    private List<IndustryBuyData> m_IndustryBuyData = new List<IndustryBuyData>();//拥有的工厂总数据
    #endregion

    #region  创业故事相关变量
    //用于记录玩家整个游戏过程中的关键点
    private List<string> m_RecordList = new List<string>();
    #endregion
    #endregion
    // Use this for initialization
    void Start () {
        // Both objects are found by tag; if either tag is missing, GetComponent is called on null
        // and Start throws.
        m_Pack = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();
        m_IndustryController = GameObject.FindGameObjectWithTag("IndustryPanel").GetComponent<IndustryController>();
    }

    #region 玩家基本数据
    //计算玩家身份
    void CalculateIndentity()
    {
        // The integer overload excludes the maximum, so P is 0 to 99.
        int P = Random.Range(0,100);

        int type = 0;//0-屌丝，1-中产阶级，2-有资产的富二代；

        // P is between 0 and 99. The default values give a 5% Difficult range (0 to 4) and a 10%
        // simple range (90 to 99).
        if (P < difficult_P)
        {
            type = 0;
            m_Identity = Identity.Difficult;
        }
        else if (P >= 100 - simple_P)
        {
            type = 2;
            m_Identity = Identity.simple;
        }
        else
        {
            type = 1;
            m_Identity = Identity.Normal;
        }

        // Sets opening cash and builds the first story record from the chosen type and the current
        // age.
        string str = string.Empty;
        switch (type)
        {
            case 0:
                money = difficult_Money;
                str = GameDataController.year + "岁时白手起家，揣着" + difficult_Money + "元在社会闯荡";
                break;
            case 1:
                money = normal_Money;
                str = GameDataController.year + "岁时作为一名中产阶级家庭的孩子，攒了" + normal_Money + "元开始在社会打拼";
                break;
            case 2:
                money = simple_Money;
                str = GameDataController.year + "岁时家族财力雄厚，家里给了" + simple_Money + "元学做生意";
                break;
            default:
                break;
        }

        //创业记录
        addPlayerRecord(str);

        // Passes the numeric type (0, 1 or 2) to the hint display, not the enum.
        GameHintController._instance.ShowIdentity(type);
    }
    public void Init()
    {
        m_RecordList.Clear();
        CalculateIndentity();
        // The highest total seen starts at the opening cash.
        totalMoneyMax =  money;

        isMillionaire = false;
        isMultimillionaire = false;
        isBillionaire = false;


        isTop_1 = false;
        isTop_2 = false;
        isTop_3 = false;

        isCreateCompany = false;
        isCloseCompany  = false;
        
        // Resets year_Max and item_MaxCount to fixed values, overriding anything set in the
        // Inspector.
        year_Max = 70;

        //药店数据
        item_MaxCount = 100;
        item_CurrentCount = 0;

        //个人健康数据
        health = 100;

        //总产业数据
        totalIndustryMoney = 0;

        //药品数据
        totalPackMoney = 0;
        m_Items.Clear();
        // Requires m_Pack, so Init fails if called before Start.
        m_Pack.UpdatePack(m_Items);


        //拥有的工厂
        m_IndustryBuyData.Clear();
        // Builds a fresh holding record for every industry, so earlier holdings are dropped.
        for (int i = 0; i < GameDataController.IndustryDatas.Count; i++)
        {
            IndustryBuyData t_BuyData =new IndustryBuyData();
            t_BuyData.m_Data = GameDataController.IndustryDatas[i];
            m_IndustryBuyData.Add(t_BuyData);
        }
    }
   
    #endregion
    #region 药品
    //购买药店位置
    public void BuyPackRoom(int count,long perRoomPrice)
    {
        // Adds count slots and deducts their combined price, e.g. 3 slots at 200 cost 600; cash is
        // not checked first.
        item_MaxCount += count;
        money -= perRoomPrice * count;
    }
    //购买药品
    public int BuyItemToPack(Item_Pack t_Item)
    {
        // Result codes: 1 bought, -1 too many item kinds, -2 not enough slots.
        int result = 0;
        if (item_MaxCount >= item_CurrentCount + t_Item.count)
        {
            //判断背包里是否已经有该药品
            int index = 0;
            for (; index < m_Items.Count; index++)
            {
                if (t_Item.GetData().name == m_Items[index].GetData().name)
                {
                    break;
                }
            }
            // After the search, index is the match position or m_Items.Count if the name is new.
            // With 5 kinds held, a sixth name gives index 5 and returns -1, while a name already
            // held passes.
            if (index >= packItemType_Conut)
            {
                //超过了药品种类数量
                return -1;
            }
            if (m_Items.Count == 0 || index >= m_Items.Count)
            {
                //种类还没有该药品
                m_Items.Add(t_Item);
            }
            else
            {
                // Merges count and cost into the existing entry, then has it recompute its
                // per-unit price.
                m_Items[index].count += t_Item.count;
                m_Items[index].totalMoney += t_Item.totalMoney;
                m_Items[index].UpdatePerPrice();
            }
            item_CurrentCount += t_Item.count;
            // Cash is deducted without checking the balance.
            money -= t_Item.totalMoney;
            m_Pack.UpdatePack(m_Items);
            result = 1;
        }
        else
        {
            //药品数量超出了，放不下了
            result = -2;
        }
        return result;

       
    }
    //出售药品
    public bool SealItem(string itemName,long count,long sealPrice)
    {
        // Returns false when no item has that name.
        int t_index = GetIndexByName(itemName);
        if (t_index != -1)
        {
            long leftCount = m_Items[t_index].count - count;

            // leftCount is at most count only when the sold amount is zero or more. Selling all the
            // units held, or more, takes the else-branch: it removes the whole entry and pays only
            // for the units held.
            if (leftCount > 0 && leftCount <= m_Items[t_index].count)
            {
                m_Items[t_index].count = leftCount;
                // The cost basis drops at the held per-unit price while cash rises at sealPrice;
                // e.g. holding 10, selling 4 at 30 leaves 6 and adds 120.
                m_Items[t_index].totalMoney -= count * m_Items[t_index].GetPerPrice();
                money += count * sealPrice; 

                item_CurrentCount -= count;

                m_Pack.UpdatePack(m_Items);
                return true;
            }
            else if (leftCount <= 0)
            {
                // Selling the whole stock or more is capped at what is held; asking for 15 of 10
                // pays for 10 and removes the entry.
                count = m_Items[t_index].count;
                m_Items.RemoveAt(t_index);
                money += count * sealPrice;
                item_CurrentCount -= count;

                m_Pack.UpdatePack(m_Items);
                return true;
            }
            else if (leftCount > m_Items[t_index].count)
            {
                return false;
            }
        }
        return false;

    }
    //通过药品名获取药品在药品列表的位置
    int GetIndexByName(string itemName)
    {
        //找到该药品
        int index = -1;
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i].GetData().name == itemName)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    //更新药品数据
    public void UpdatePackTotalMoney()
    {
        // Values stock at each item's current price, not what was paid.
        totalPackMoney = 0;

        for (int i = 0; i < m_Items.Count; i++)
        {
            totalPackMoney += m_Items[i].count * m_Items[i].GetData().GetCurrentPrice();
        }
    }
    //获取药品资金
    public long GetPackTotalMoney()
    {
        return totalPackMoney;
    }
    #endregion
    #region 投资建厂
    //购买公司股份
    public void BuyIndustry(int typeNo,long count,float price,IndustryState t_State)
    {
        //扣除相关费用，并记录购买数量
        money -= (long)(count * price);
        m_IndustryBuyData[typeNo].RecoedBuyData(count, price);

        //如果是新股，重置投资时间
        if (t_State == IndustryState.create)
        {
            m_IndustryBuyData[typeNo].ResetFreezeTime();
        }
    }
    //产业状态更新
    public void UpdateAllIndustryBuyData()
    {
        for (int i = 0; i < m_IndustryBuyData.Count; i++)
        {
            m_IndustryBuyData[i].UpdateIndustryData();
        }
    }
    //玩家公司的进度和盈利
    public string UpdateAllIndustryIncom()
    {
        string str = string.Empty;
        for (int i = 0; i < m_IndustryBuyData.Count; i++)
        {
            // Each industry's income is computed once per call, so calling this twice credits
            // income twice.
            long income = m_IndustryBuyData[i].CalculateIncome();
            // Every industry's income is added to money, including zero or negative amounts. Only
            // positive dividends are added to the text, one a line.
            money += income;

            if (income > 0)
            {
                string incomeStr = m_IndustryBuyData[i].m_Data.name + "获得分红：\n" + income;
                // Adds a newline only between entries, so the text has no leading separator.
                str += (str == string.Empty ? string.Empty : "\n") + incomeStr;
            }
        }

        return str;
    }
    //卖出公司
    public bool SaleIndustry(int typeNo,long count,float salePrice)
    {
        // Returns false for a type number past the end of the list; negative numbers are not
        // caught here.
        if (typeNo < m_IndustryBuyData.Count)
        {
            m_IndustryBuyData[typeNo].SaleIndustry(count);
            money += (long)(count*salePrice);

            return true;
        }
        else
        {
            return false;
        }

    }
    //药品个数
    public long GetItemCurrentCount()
    {
        return item_CurrentCount;
    }
    //无论在股市还是药店 不同产业的投资个数
    public long GetIndustryTotalCountByNo(int t_No)
    {
        // These getters index the list directly and throw for a type number outside it.
        return m_IndustryBuyData[t_No].total_Count;
    }
    //不同产业总投资金额
    public long GetIndustryTotalMoney(int t_No)
    {
        return m_IndustryBuyData[t_No].total_Money;
    }
    //不同产业平均投资金额
    public float GetIndustryPerPrice(int t_No)
    {
        return m_IndustryBuyData[t_No].perPrice;
    }
    //不同公司的冻结时间 控制可购买日期
    public int GetIndustryCurrentFreezeTime(int t_No)
    {
        return m_IndustryBuyData[t_No].currentFreezeTime;
    }
    //关闭公司
    public long IndustryClose(int typeNo)
    {
        long income = 0;
        if (typeNo < m_IndustryBuyData.Count)
        {
            // Whatever CloseIndustry returns is added to cash, including a negative amount.
            income = m_IndustryBuyData[typeNo].CloseIndustry();
            money += income;
            return income;
        }
        return 0;
    }
    //总产业资金
    public long GetTotalIndustryMoney()
    {
        return totalIndustryMoney;
    }
    //更新总产业资金
    public void UpdateTotalIndustryMoney()
    {
        totalIndustryMoney = 0;
        for (int i = 0; i < m_IndustryBuyData.Count; i++)
        {
            totalIndustryMoney += m_IndustryBuyData[i].GetTotalIndustryMoney();
        }
    }
    //判断不同产业子玩法是否解锁
    public bool ifHasIndustry(int t_No)
    {
        // True only when some industry other than t_No has holdings; holding only industry 2 and
        // asking about 2 gives false.
        bool hasIndustry = false;
        for (int i = 0; i < m_IndustryBuyData.Count; i++)
        {
            if (m_IndustryBuyData[i].total_Count > 0 && t_No != i)
            {
                hasIndustry = true;
                break;
            }
        }
        return hasIndustry;
    }
    #endregion
    #region 健康
    //获取健康信息
    public int GetHealth()
    {
        return health;
    }
    //改变健康值
    public void ChangeHealth(int t_health)
    {
        health += t_health;
        if (health> 100)
        {
            health = 100;
        }
        if (health < 0)
        {
            health = 0;
        }
    }
    //更新玩家疾病时间
    public void UpdateillTime()
    {
        // With illFreezeTime 2, the countdown goes 2, 1, 0; reaching 0 ends the illness, restores
        // health to 100 and the hint receives -1.
        if (GameDataController.isill)
        {
            currentillTime--;
            if (currentillTime <= 0)
            {
                GameDataController.isill = false;
                currentillTime = -1;
                health = 100;
            }
            GameHintController._instance.ShowIllTimeEvent(currentillTime);
        }
        else
        {
            // Health below 60 starts an illness; the countdown begins on the next call, not this
            // one.
            if (health < 60)
            {
                currentillTime = illFreezeTime;
                GameDataController.isill = true;
            }
        }
    }
    //记录“生病”之前的总资产
    public void UpdateLastTotalMoney()
    {
        
        // Uses the cached sums, so they must be refreshed before this snapshot is taken.
        lastTotalMoney = money + totalIndustryMoney + totalPackMoney;

    }
    //更新“生病”之后的总资产
    public void UpdateCurrentTotalMoney()
    {
        // The current total is stored even when the checks below are skipped.
        currentTotalMoney = money + totalIndustryMoney + totalPackMoney;
        if (GameDataController.isill)
        {
            return;
        }
        if (currentTotalMoney < ill_Money)
        {
            return;
        }
        // E.g. last 1,000,000 and current 1,600,000 give 1.6, above 1.5. If lastTotalMoney is 0
        // the float division yields infinity, which counts as a large gain.
        float ratio = (float)currentTotalMoney / (float)lastTotalMoney;
        if (ratio > ill_Height)
        {
            //劳累过度

            int p = Random.Range(0,100);
            // Health is lowered directly, not through ChangeHealth, so no 0 to 100 clamp applies
            // here.
            if (p < ill_P)
            {
                health -= ill_decHealth;
                GameHintController._instance.ShowHealthEvent(1, health);
            }
        }

        // At most one of the two checks can pass, since ill_low is below ill_Height.
        if (ratio < ill_low)
        {
            int p = Random.Range(0,100);
            if( p < ill_P)
            {
                health -= ill_decHealth;
                GameHintController._instance.ShowHealthEvent(2, health);
            }
        }
    }
    #endregion

    //身份查询
    public Identity GetIdentity()
    {
        return m_Identity;
    }


    #region 增加时间
    //举办宴会
    public void AddMaxYear(int year_count)
    {
        // Extends the age limit by year_count; Init resets it to 70.
        year_Max += year_count;
    }
    //去医院
    public void Hospital(long costMoney)
    {
        // Deducts the cost whatever the cash balance and fully restores health.
        money -= costMoney;
        health = 100;
    }
    #endregion

    #region 记录玩家历程
    public void addPlayerRecord(string t_Record)
    {
        m_RecordList.Add(t_Record);
    }

    public List<string> GetPlayerRecord()
    {
        // Returns the live list, so changes by the caller alter the stored records.
        return m_RecordList;
    }

    /// <summary>
    /// Highest total seen since Init, raised by RecordByTotalMoney.
    /// </summary>
    private long totalMoneyMax;
    bool isMillionaire = false;
    bool isMultimillionaire = false;
    bool isBillionaire = false;


    bool isTop_1 = false;
    bool isTop_2 = false;
    bool isTop_3 = false;
    //检查是否达到目标
    public void RecordByTotalMoney()
    {
        //这个地方主要是判断总资产是否达到某一个值，进入百万富翁、千万富翁或首富
        long totalMoney = money + totalIndustryMoney + totalPackMoney;

        // Uses the cached sums, so a stale industry or pack total gives a stale peak and stale
        // milestones.
        if (totalMoney > totalMoneyMax)
        {
            totalMoneyMax = totalMoney;
        }

        string str = string.Empty;

        // Each threshold is tested on its own, so one large jump can add several records in a
        // single call, in the order written.
        if (totalMoney >= 10000000000 && !isTop_1)
        {
            str = GameDataController.year + "岁进入富豪榜Top 1";
            addPlayerRecord(str);
            isTop_1 = true;
        }

        if (totalMoney >= 5000000000 && !isTop_2)
        {
            str = GameDataController.year + "岁进入富豪榜Top 2";
            addPlayerRecord(str);
            isTop_2 = true;
        }

        if (totalMoney >= 1000000000 && !isTop_3)
        {
            str = GameDataController.year + "岁进入富豪榜Top 3";
            addPlayerRecord(str);
            isTop_3 = true;
        }
        
        // Integer division is positive only from 1,000,000 up, so 999,999 does not count.
        if (totalMoney/1000000 > 0 && !isMillionaire)
        {
            str = GameDataController.year + "岁崭露头角，成为百万富翁";
            addPlayerRecord(str);
            isMillionaire = true;
            AddManagerTime(OnHookManager_Type.Millionaire);
        }

        if (totalMoney/10000000 > 0 && !isMultimillionaire)
        {
            str = GameDataController.year + "岁被评为商界新秀，资产过千万";
            addPlayerRecord(str);
            isMultimillionaire = true;
            AddManagerTime(OnHookManager_Type.Multimillionaire);
        }

        if (totalMoney / 100000000 > 0 && !isBillionaire)
        {
            str = GameDataController.year + "岁成为业界大咖，完成一个亿的小目标";
            addPlayerRecord(str);
            isBillionaire = true;
            AddManagerTime(OnHookManager_Type.Billionaire);
        }
    }
    //成为百万、千万、亿万富翁时获得一个挂机经理名额
    void AddManagerTime(OnHookManager_Type type)
    {
        // Updates the saved per-user counters and writes them at once, so they build up across
        // games, unlike the flags Init clears.
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        if (type == OnHookManager_Type.Millionaire) data.millionaireTime++;
        if (type == OnHookManager_Type.Multimillionaire) data.multimillionaireTime++;
        if (type == OnHookManager_Type.Billionaire) data.oneHundredMillion++;
        PlayerPrfsTools.Instance.SaveUserData(data);
    }
    /// <summary>
    /// Only the first company opened after Init is recorded; later calls do nothing.
    /// </summary>
    public void RecordOpenCompany(string companyName)
    {
        //这个地方主要是记下玩家开的第一家公司,进入创业故事
        if (!isCreateCompany)
        {
            string str =  GameDataController.year + "岁正式开始创业，创立了一家" + companyName;

            isCreateCompany = true;
            addPlayerRecord(str);
        }
    }

    bool isCreateCompany = false;
    /// <summary>
    /// Records only the first closure after Init.
    /// </summary>
    public void RecordCloseCompany(string companyName)
    {
        //这个地方主要是当某家公司关门了，记一下导致了创业挫折
        if (!isCloseCompany)
        {
            string str =  GameDataController.year + "岁第一次遇到了事业挫折，投资的" + companyName + "倒闭了";
            isCloseCompany = true;
            addPlayerRecord(str);
        }
    }
    bool isCloseCompany = false;
    #endregion

    //总资产：现金 + 产业 + 背包
    public long GetTotalMoney()
    {
        // Same sum as the other totals, built from the cached industry and pack values.
        return money + totalIndustryMoney + totalPackMoney;
    }

    public long GetTotalMoneyMax()
    {
        return totalMoneyMax;
    }

    public int GetCurrentillTime()
    {
        return currentillTime;
    }
}
