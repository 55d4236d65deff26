using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class IndustryData
{
    public string name;
    public string r_Price_DataName;//价格数据名称
    public float income;//收益
    public int freezeTime;//冻结时间
    //Temperature
    public float T_Max; //最高温
    public float T_Min;//最低温
    private float T;//温度

    //Normal
    public float N_Max;//最高概率值
    public float N_Min;//最低概率值
    private float N;//概率N值

    //perform
    public float P_Max;//最高表现值
    public float P_Min;//最低表现值
    private float P;//表现

    public float basePrice;//基础价格
    public float stop_K;//破产系数

    public float sale_K;//变卖系数

    public float start_K;//启动系数

    public int createCount;//首次创建个数

    public float F_Min;//波动最小值
    public float F_Max;//波动最高值
    private float F;//波动

    public float price_Min_K;//最低价格系数

    private int years = 80;
    private int k = 10000;


    //all data
    public List<float> r_Price_Data = new List<float>();
    public IndustryName m_IndustryName;
    #region 每回合的数据 Data of per turn
    private float currentPrice;
    #endregion

    public void Init()
    {
        LoadPriceData();
    }

    /// <summary>
    /// 随机初始化生成每年价格 Init price data of every year
    /// </summary>
    public void LoadPriceData()
    {
        r_Price_Data.Clear();
        // Builds one price per year for 80 years as a random walk: each year multiplies the
        // previous by 1 + F.
        for (int i = 0; i < years; i++)
        {
            float m_Price = basePrice;
            if (i == 0)
            {
                F = UnityEngine.Random.Range(F_Min, F_Max);
                m_Price = basePrice * (1 + F);
            }
            else
            {
                F = UnityEngine.Random.Range(F_Min, F_Max);
                m_Price = r_Price_Data[i - 1] * (1 + F);
            }

            // Rounds to two decimals, e.g. 12.345 becomes 12.35 or 12.34 depending on the float
            // value.
            m_Price = Convert.ToInt32(m_Price * 100) / (float)100;

            // Floor keeps the price at or above basePrice times price_Min_K, and later years build
            // on the floored value.
            if(m_Price < (basePrice * price_Min_K))
            {
                m_Price = basePrice * price_Min_K;
            }

            r_Price_Data.Add(m_Price);
        }
    }

    /// <summary>
    /// 获得当年需要发生的数据(所有的价格信息) Get Data By Year (All price data in game process).
    /// </summary>
    /// <param name="year"> Current Year </param>
    /// <returns></returns>
    public float GetCurrentPriceByYear(int year)
    {
        // year is used as an index with no range check, so it must be 0 to 79; an empty list
        // yields price 0.
        if (r_Price_Data.Count > 0)
        {
            currentPrice = r_Price_Data[year];
            return currentPrice; 
        }
        currentPrice = 0;
        return 0;         
    }

    public float GetCurrentPrice()
    {
        return currentPrice;
    }

    public float GetIncomK()//根据行业收益系数返回收益倍数
    {
        // income is stored as a percentage, e.g. 5 gives 0.05.
        return income / 100;
    }
}
