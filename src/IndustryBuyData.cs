/*
 * Tracks the player's holding in one industry: units owned, money put in, a two-decimal average
 * price and a freeze countdown. currentFreezeTime is -1 when nothing is held. ResetFreezeTime sets
 * it to the industry's freezeTime, each UpdateIndustryData call lowers it by one down to 0, and
 * income is paid only at exactly 0. Income, the closing payout and the total value all use the
 * price cached by the industry's last GetCurrentPriceByYear call.
 */
using System.Collections.Generic;
using System;


[System.Serializable]
public class IndustryBuyData
{
    public IndustryData m_Data;//行业数据信息引用
    public long total_Money;//行业总投入
    public long total_Count;//总数
    public float perPrice;//均价
    public int currentFreezeTime = -1;
    public List<Industry_BuyRecord> m_RecordList = new List<Industry_BuyRecord>();


    public void ResetFreezeTime()//重置冻结时间
    {
        currentFreezeTime = m_Data.freezeTime;
    }

    public void CalculatePrice()//计算均价
    {
        if (total_Count != 0)
        {     
            perPrice = (float)total_Money / (float)total_Count;
            // Rounds to two decimals: 1000 / 3 = 333.333, times 100 is 33333.3, rounded to 33333,
            // then divided by 100 gives 333.33.
            perPrice = Convert.ToInt64((perPrice * 100)) / (float)100;
        }
        else
        {
            perPrice = 0;
        }
    }

    public void RecoedBuyData(long count, float price)//记录行业买入数据
    {
        total_Count += count;
        total_Money += Convert.ToInt64(count * price);
        CalculatePrice();
    }

    public void UpdateIndustryData()//更新行业信息
    {
        if (currentFreezeTime > 0)
        {
            currentFreezeTime--;
        }
    }

    public long CalculateIncome()//计算行业收益
    {
        if (currentFreezeTime == 0)
        {
            return Convert.ToInt64(total_Count * m_Data.GetCurrentPrice() * m_Data.GetIncomK());
        }
        return 0;
    }

    public void SaleIndustry(long t_count)//卖出行业
    {
        total_Count -= t_count;
        // Selling removes money at the average price, so the average stays roughly the same until
        // the holding is emptied and the fields reset.
        total_Money -= Convert.ToInt64(t_count * perPrice);
        CalculatePrice();
        if(total_Count <= 0)
        {
            currentFreezeTime = -1;
            total_Money = 0;
        }
    }

    public long CloseIndustry()//行业关闭
    {
        if (total_Count > 0)
        {
            long income = Convert.ToInt64(total_Count * m_Data.GetCurrentPrice() * m_Data.sale_K);
            total_Count = 0;
            total_Money = 0;
            perPrice = 0;
            currentFreezeTime = -1;
                return income;
        }
        return 0;
    }

    public long GetTotalIndustryMoney()//获取行业总价格
    {
        return Convert.ToInt64(m_Data.GetCurrentPrice() * total_Count);
    }
}
