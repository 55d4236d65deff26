/*
 * Holds static game state and loaded tables that other components read directly: the current year,
 * start and illness flags, industry and item lists, on-hook tables and background-time flags.
 * Awake sets the singleton and loads JSON tables from Resources through LitJson. It then builds
 * the on-hook checkpoint chain, joining each static checkpoint with its saved progress or with a
 * fresh save built from its matching items. init resets the year and illness and reinitialises
 * every industry for a new round, GetCurrentItems recomputes item prices, and the ad flags record
 * which reward a finished ad should grant.
 */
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

    #region 挂机系统
    //挂机档位
    public static List<OnHookCheckPoint> listOnHookCheckPoints = new List<OnHookCheckPoint>();
    //挂机条目原始数据
    public static Dictionary<int, OnHookItemOriData> dicOnHookItemData = new Dictionary<int, OnHookItemOriData>();
    //挂机条目等级段位
    public static List<OnHookItemLvData> listOnHookItemLvData = new List<OnHookItemLvData>();
    //排位赛段位对应的挂机加成
    public static Dictionary<int, OnHookMultipleForQualifying> dicOnHookMultipleForQualifying = new Dictionary<int, OnHookMultipleForQualifying>();
    //收益时间上限（小时）
    public static int onHookMulTimeMaxHours = 4;

    public OnHookController m_OnHookController;
    public GameStrartController m_GameStrartController;
    public IconGatherController m_IconGatherController;
    public QualifyingController m_QualifyingController;
    public bool tag_TestIOS = false;
    #endregion

    //家族影响力条目
    public static List<FamilyInfluenceItem> FamilyInfluenceItem_Data = new List<FamilyInfluenceItem>();

    #region 广告
    //看广告的奖励标志，广告看完后只发放标志已设置的奖励
    [HideInInspector] public bool tag_delayRetired;
    [HideInInspector] public bool tag_movieAD;
    [HideInInspector] public bool tag_ScienceTreeAD;
    [HideInInspector] public bool tag_DoubelSciencePointAD;
    [HideInInspector] public bool tag_DoubelSciencePointAD_Qualifying;
    [HideInInspector] public bool tag_DoubleOfflineIncome;
    [HideInInspector] public bool tag_OnHookMulTime;
    [HideInInspector] public bool tag_OnHookKeepLv;
    [HideInInspector] public bool tag_OnHookTargetTimeIncome;
    [HideInInspector] public bool tag_OnHookTargetTimeIncomeSpeedUp;
    [HideInInspector] public bool tag_getPackRoomAD;
    [HideInInspector] public bool tag_sealItemDoublePrice;

    //电影院剩余次数
    public static int movieTime = 5;

    public Player m_Player;
    public UIController m_UIController;
    public ADManager m_ADManager;
    public SealController m_SealController;
    #endregion

    #region 游戏前后台
    //后台累计时间（秒）
    public static int time_outside = 0;
    //超过这个时间（秒）才计算离线收益
    public static int time_outsideLowest = 300;
    /// <summary>
    /// OnHookUpdateUI clears this flag and time_outside every second while the on-hook screen runs.
    /// </summary>
    public static bool tag_outside = false;
    //是否已经进入游戏
    public static bool tag_enterGame = false;
    //是否在主界面
    public static bool tag_onMain = false;
    //是否正在显示公告
    public static bool tag_hasAnounce = false;
    #endregion

    void Awake()
    {
        // _instance is set before loading so other components can reach it once Awake has run;
        // loading also reads saved checkpoint data through PlayerPrfsTools.Instance.
        _instance = this;
        LoadData();
    }

    /// <summary>
    /// 广告没有看完：清除奖励标志，之后看完的广告不再补发这次的奖励；双倍出售可以重新请求
    /// </summary>
    public void ClearADRewardTags()
    {
        // Only the double-sale reward has its ad timer reset, so that request can be made again;
        // the check has to come before the flags are cleared, or it would always be false.
        if (tag_sealItemDoublePrice)
        {
            m_SealController.ResetADTimeTag();
        }
        // All twelve reward flags end up false, so a later finished ad grants nothing for this
        // request.
        tag_delayRetired = tag_movieAD = tag_ScienceTreeAD = tag_DoubelSciencePointAD = tag_DoubelSciencePointAD_Qualifying = false;
        tag_DoubleOfflineIncome = tag_OnHookMulTime = tag_OnHookKeepLv = tag_OnHookTargetTimeIncome = tag_OnHookTargetTimeIncomeSpeedUp = false;
        tag_getPackRoomAD = tag_sealItemDoublePrice = false;
    }

    /// <summary>
    /// 读取Resources中的行业和物品数据
    /// </summary>
    void LoadData()
    {
        // Each load replaces the static list outright, so entries from any earlier load are
        // dropped.
        IndustryDatas = JsonMapper.ToObject<List<IndustryData>>(Resources.Load<TextAsset>("Data/industries").text);
        itemDatas = JsonMapper.ToObject<List<ItemData>>(Resources.Load<TextAsset>("Data/items").text);
        LoadOnHookData();
    }

    /// <summary>
    /// 读取挂机档位、条目和等级数据，并恢复保存的档位数据
    /// </summary>
    void LoadOnHookData()
    {
        // Cleared first because the dictionary is static; entries are keyed by ID, so a duplicate
        // ID in the table keeps the last one read.
        dicOnHookItemData.Clear();
        List<OnHookItemOriData> items = JsonMapper.ToObject<List<OnHookItemOriData>>(Resources.Load<TextAsset>("Data/onhook_items").text);
        foreach (OnHookItemOriData item in items)
        {
            dicOnHookItemData[item.ID] = item;
        }

        listOnHookItemLvData = JsonMapper.ToObject<List<OnHookItemLvData>>(Resources.Load<TextAsset>("Data/onhook_levels").text);
        // Links each level to its neighbours so code can step up or down, e.g. with three levels,
        // index 1 links back to 0 and forward to 2, index 0 has no former level and index 2 has no
        // next one.
        for (int i = 0; i < listOnHookItemLvData.Count; i++)
        {
            listOnHookItemLvData[i].formerLvData = i > 0 ? listOnHookItemLvData[i - 1] : null;
            listOnHookItemLvData[i].nextLvData = i < listOnHookItemLvData.Count - 1 ? listOnHookItemLvData[i + 1] : null;
        }

        List<OnHookCheckPointSaveData> saved = PlayerPrfsTools.Instance.ReadOnHookCheckPointData();
        listOnHookCheckPoints = new List<OnHookCheckPoint>();
        // Checkpoints are built in table order, and each is matched to saved data by ID.
        foreach (OnHookCheckPointOriData ori in JsonMapper.ToObject<List<OnHookCheckPointOriData>>(Resources.Load<TextAsset>("Data/onhook_checkpoints").text))
        {
            OnHookCheckPoint point = new OnHookCheckPoint();
            point.oriData = ori;
            point.saveData = saved.Find(delegate (OnHookCheckPointSaveData sd) { return sd.ID == ori.ID; });
            // With no save for this ID, a fresh save is built holding one item save for each item
            // whose checkPointType equals the checkpoint's.
            if (point.saveData == null)
            {
                point.saveData = new OnHookCheckPointSaveData();
                foreach (OnHookItemOriData item in items)
                {
                    if (item.checkPointType == ori.checkPointType)
                    {
                        OnHookItemSaveData sd = new OnHookItemSaveData();
                        sd.Init(item);
                        point.saveData.listItemSaveData.Add(sd);
                    }
                }
            }
            // Init runs on saved and fresh data alike, so both are prepared the same way from the
            // static checkpoint data.
            point.saveData.Init(ori);
            // Chains the checkpoints as a doubly linked list in table order; the first one gets no
            // former link here.
            if (listOnHookCheckPoints.Count > 0)
            {
                point.formerCheckPoint = listOnHookCheckPoints[listOnHookCheckPoints.Count - 1];
                point.formerCheckPoint.nextCheckPoint = point;
            }
            listOnHookCheckPoints.Add(point);
        }
    }

    /// <summary>
    /// 新的一局：20岁开始，没有生病，每个行业重新生成各年价格
    /// </summary>
    public void init()
    {
        // Every new round starts at age 20 and not ill, and Init is called on each industry.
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
        // Prices are recomputed on the shared static list and that same list is returned, so
        // callers see and can change the stored ItemData objects.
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
        // Only the started flag is cleared; year and the other statics keep their values until
        // init runs.
        isGameStart = false;
    }
}
