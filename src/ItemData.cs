/*
 * Holds an item's price range, event odds and multipliers, plus the current price derived from
 * them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemData {
    public string name = "null";
    public int price_min = 1;
    public int price_max = 1;

    public int p_Normal = 1;
    public int p_Low;
    public float x_Low;
    public int p_Height;
    public float x_Height;
    public float x_Normal = 1;

    public string low_Text = string.Empty;
    public string height_Text = string.Empty;

    private int currentPrice;
    public ItemName m_ItemName;

    public int GetCurrentPrice()
    {
        return currentPrice;
    }

    /// <summary>
    /// 范围内随机生成该物品的当前价格
    /// </summary>
    public void CalculateCurrentPrice()
    {
        // Integer Random.Range excludes price_max, so min 5 and max 10 yield prices from 5 to 9.
        currentPrice = UnityEngine.Random.Range(price_min,price_max);
    }

    public void CalculatePriceByX(float t_X)
    {
        // Multiplies the existing price and rounds to the nearest even value: 15 × 1.5 = 22.5
        // becomes 22.
        currentPrice = Convert.ToInt32(currentPrice * t_X);
    }
}
