using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 游戏数据中心：当前年份、游戏状态、行业与物品数据
/// </summary>
public class GameDataController : MonoBehaviour
{
    public static GameDataController _instance;

    //当前年份，从20岁开始
    public static int year = 20;
    //游戏是否开始
    public static bool isGameStart = false;
    //玩家是否生病住院
    public static bool isill = false;

    //行业数据（五个行业）
    public static List<IndustryData> IndustryDatas = new List<IndustryData>();
    //物品数据（八种物品）
    public static List<ItemData> itemDatas = new List<ItemData>();

    void Awake()
    {
        _instance = this;
        LoadData();
    }

    /// <summary>
    /// 读取Resources中的行业和物品数据
    /// </summary>
    void LoadData()
    {
        IndustryDatas = JsonMapper.ToObject<List<IndustryData>>(Resources.Load<TextAsset>("Data/industries").text);
        itemDatas = JsonMapper.ToObject<List<ItemData>>(Resources.Load<TextAsset>("Data/items").text);
    }

    /// <summary>
    /// 新的一局：20岁开始，没有生病，每个行业重新生成各年价格
    /// </summary>
    public void init()
    {
        year = 20;
        isill = false;
        for (int i = 0; i < IndustryDatas.Count; i++)
        {
            IndustryDatas[i].Init();
        }
    }

    /// <summary>
    /// 生成今年在售物品的价格
    /// </summary>
    public List<ItemData> GetCurrentItems()
    {
        for (int i = 0; i < itemDatas.Count; i++)
        {
            itemDatas[i].CalculateCurrentPrice();
        }
        return itemDatas;
    }

    /// <summary>
    /// 本局游戏结束
    /// </summary>
    public void GameOver()
    {
        isGameStart = false;
    }
}
