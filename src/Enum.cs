using UnityEngine;
using System;


/// <summary>
/// 客户端平台
/// </summary>
public enum PlatForm
{
    /// <summary>
    /// Declared first so it has value 0; a PlatForm field that is never assigned reads as None.
    /// </summary>
    None,               // 无=自动判定
    IOS,                // IOS
    Android,            // 安卓
}

/// <summary>
/// 枚举热血联赛首页游戏入口，用于时间计数比对
/// </summary>
public enum Payment_RecreationName
{
    /// <summary>
    /// None is 0, so it is the default for an unset field.
    /// </summary>
    None,
    Cinema,             // 电影院
    Golf,               // 赛车
    TravelWorld,        // 旅居世界
    Gambling,           // 赌场
    Manor,              // 庄园

}

/// <summary>
/// 封建遗产属性计算类型
/// </summary>
public enum HeirloomPropertyType
{
    None,           // 无
    TotalMoney,     // 总资产+
    Cash,           // 现金+
    Health,         // 健康+
    Reputation,     // 声望+
    Room,           // 住房+
    GambleRate,     // 赌场盈率+
    CompanyEarningRate, // 企业盈收+
    RollFereRate,       // 扔硬币盈收+
}

/// <summary>
/// 封建遗产属性等阶
/// </summary>
public enum HeirloomPropertyLevel
{
    None,       // 无
    Copper,     // 铜
    Silver,     // 银
    Gold,       // 金
}

/// <summary>
/// 封建遗产类型
/// </summary>
public enum HeirloomTreasureType
{
    None,       // 无
    YuRuYi,     // 玉如意
    TieRuYi,    // 铁如意
    WangRuYi,   // 王如意
}

/// <summary>
/// 排位赛奖章类型
/// </summary>
internal enum Type_QualifyingReward
{
    None,
    TalentPoint,        // 铜奖章奖励
    Diamond,            // 银奖章奖励
    Heirloom,           // 金奖章奖励
    WangzheMedal,       // 王者奖章奖励
}

/// <summary>
/// 排位赛大阶
/// </summary>
[System.Serializable]
public enum Qualifying_BigLevel
{
    None,
    /// <summary>
    /// Unity serializes enum fields by integer value (Qingtong 1 up to Wangzhe 7), so inserting or
    /// reordering members changes what saved data means.
    /// </summary>
    Qingtong,           // 青铜
    Baiyin,             // 白银
    Huangjin,           // 黄金
    Bojin,              // 铂金
    Zuanshi,            // 钻石
    Zongshi,            // 宗师
    Wangzhe,            // 王者
}

/// <summary>
/// 排位赛小阶
/// </summary>
[System.Serializable]
public enum Qualifying_SmallLevel
{
    None,
    /// <summary>
    /// Level5 comes first, so the value rises as the level number falls: Level5 is 1, Level1 is 5,
    /// Infinite is 6.
    /// </summary>
    Level5,
    Level4,
    Level3,
    Level2,
    Level1,
    Infinite,
}

/// <summary>
/// 排位赛动画枚举描述
/// </summary>
public enum QualifyingAniType
{
    None,    

    #region SomeEnum
    
    /// <summary>
    /// 大幅度上升（升入新大阶）
    /// </summary>
    BigUp,

    /// <summary>
    /// 小幅度上升（仅在内部大阶晋升）
    /// </summary>
    SmallUp,

    /// <summary>
    /// 下降，一定会下降，毕竟你菜啊
    /// </summary>
    Down

    #endregion
}
/// <summary>
/// 球队评分
/// </summary>
public enum TeamStats
{
    /// <summary>
    /// There is no None member, so an unset value is coach_data_01. Each name's suffix is one above
    /// its value; coach_data_01 is 0.
    /// </summary>
    coach_data_01,       /// 教练员
    attack_data_02,      /// 前锋
    midfield_data_03,    /// 中场
    defense_data_04,     /// 后卫  
    environment_data_05 /// 环境 
}

/// <summary>
/// 天赋科技宝箱可有和限时科技的优先级
/// </summary>
public enum Knapsack_Payment
{

    /// <summary>
    /// 天赋科技默认
    /// </summary>
    None,           
    /// <summary>
    /// 限时科技--房子
    /// </summary>
    DwellingHouse,

    /// <summary>
    /// 限时科技--车子
    /// </summary>
    Car
}

/// <summary>
/// 系统分享枚举
/// </summary>
public enum ShareType_IOS
{
    None,
    /// <summary>
    /// The values are explicit, and None is implicitly 0. ShareType_Android uses the same numbers.
    /// </summary>
    Gameover = 1,
    Qualigying = 2,
}

public enum ShareType_Android
{
    None,
    Gameover = 1,
    Qualigying = 2,
}

public enum TipType
{

    /// <summary>
    /// The values run 0 to 18 with no None member, so an unassigned TipType reads as
    /// NotEnoughMoney.
    /// </summary>
    NotEnoughMoney = 0, // 钞票不够！
    OnlyOne = 1,        // 已存在主角!
    DontHave = 2,       // 不存在这个编辑用户!
    UpSucceed = 3,     // 球队战斗力上升
    Cocal_HasBuy = 4,   //可口可乐已经购买

    ResearchNoNet = 5,  //没有网络
    ResearchSucceed = 6,//研究成功
    ResearchFailed = 7, //研究失败
    ResearchOver = 8,   //上限啦
    ResearchUnknow = 9, //不确定

    OnlyThree = 10,     // 只能选三个球员

    NotSelect = 11,    //未选中后卫
    NotEnoughMoneyToCreate = 12,//拍摄一个电影要点钱哦！

    NotEnoughMoneyToRandomDirector = 13,//换导演要花点钱
    NotEnoughMoneyToRandomActor = 14,//换演员要花点钱
    EnterFilmName = 15,   //请输入电影名                              
    NeedDirector = 16,  //需要随机导演
    NeedActor = 17,   //需要随机演员
    SameFilmName = 18,   //名字相同
}

/// <summary>
/// 学校等级
/// </summary>
public enum SchoolType
{
    /// <summary>
    /// kindergarten is 0 and is the default when unset.
    /// </summary>
    kindergarten,       //幼儿园
    PrimarySchool,      //小学
    Juniorhighschool,   //初中
    HighSchool          //高中
}


/// <summary>
/// 枚举联赛类型
/// </summary>
public enum LeagueType
{
    CSL,        //中超
    EPL,        //英超
    Seria,      //西甲
    Bundesliga, //德甲
    Spanish,    //西乙
    Marseille,  //法国
}

/// <summary>
/// 确认框提示类型 游戏内部
/// </summary>
public enum HintType_GameOther
{
    None,
    Common,         // 普通
    CashNotEnough,  // 现金提示
    BBC,
    ShowChallengeBtn,
    TreasureSkill,  // 封建遗产技能提示
}

/// <summary>
/// 确认框提示类型
/// </summary>
public enum HintType_Other
{
    None,
    Common,                 // 只需要显示文本的提示 
    TreasureSkill,          //封建遗产技能提示
    ArtisticYoungPeopleSkill,  //文艺青年科技
    TreasureSkill_IdleAbout,  
    TreasureSkill_RagingStorm, 

}

/// <summary>
/// 确认框提示类型 首页
/// </summary>
public enum HintType_MainOther
{
    None,
    Common,             // 文本
    TalentNotEnough,    // 天赋点不足
    DiamondNotEnough,   // 钻石不足
    BuyDiamond,         // 购买钻石
    GetTalentPoint,     // 当钱数足够，可以获得天赋点
}

/// <summary>
/// 游戏语言类型
/// </summary>
public enum LanguageType
{
    /// <summary>
    /// The order matches Language, so the values line up: 0 is simplified and 1 is traditional.
    /// </summary>
    ChineseSimplified,      // 简体中文
    ChineseTraditional,     // 繁体中文
}

/// <summary>
/// 游戏语言表
/// </summary>
public enum Language
{
    ch_sp,                  // 简体中
    ch_td,                  // 繁体中
}

/// <summary>
/// 在线放置检查点
/// </summary>
[System.Serializable]
public enum OnHookCheckPoint_Type
{
    None,
    /// <summary>
    /// Serialized by integer value; CheckPoint1 is 1 and CheckPoint10 is 10, with None at 0.
    /// </summary>
    CheckPoint1,
    CheckPoint2,
    CheckPoint3,
    CheckPoint4,
    CheckPoint5,
    CheckPoint6,
    CheckPoint7,
    CheckPoint8,
    CheckPoint9,
    CheckPoint10,
}

/// <summary>
/// 在线放置挂机
/// </summary>
[System.Serializable]
public enum OnHookManager_Type
{
    None,
    /// <summary>
    /// Serialized by integer value, so inserting a member before Billionaire shifts saved values.
    /// </summary>
    Ordinary,
    Millionaire,
    Multimillionaire,
    Billionaire
}

/// <summary>
/// 在线放置升级步骤
/// </summary>
public enum OnHookUpgradeSteppint_Type
{
    None,
    /// <summary>
    /// The values are not step sizes: One is 1, Ten is 2, Hundred is 3, Max is 4.
    /// </summary>
    One,
    Ten,
    Hundred,
    Max,
}

/// <summary>
/// 四个报表 Tab按钮类型
/// </summary>
public enum TabType_OutLine
{
    None,
    CareRoll,           // 财政年鉴
    Diamond,            // 菱锐青年
    Talent,             // 热血健将
    HeirloomTreasure,   // 天子门生
}

/// <summary>
/// 付款系统接口
/// </summary>
public interface IPayment
{
    /// <summary>
    /// 支付
    /// </summary>
    void Pay();

    /// <summary>
    /// 付款
    /// </summary>
    /// <param name="str"></param>
    /// <param name="m"></param>
    void Pay(string str, int m);

    /// <summary>
    /// 初始化
    /// </summary>
    void Init();

    /// <summary>
    /// 设置按钮
    /// </summary>
    /// <param name="obj"></param>
    void SetButton(GameObject obj);

    /// <summary>
    /// 获取总价
    /// </summary>
    long GetTotalValues();

    /// <summary>
    /// 清除总价
    /// </summary>
    void ClearTotalValues();
}

public interface IRecieveFromServer
{
    void OnRecieve(string funcbody);
}

/// <summary>
///  取点方法类型of 在线Onhook
/// </summary>
public enum StructType
{
    /// <summary>
    /// None is 0, the value of an unset field.
    /// </summary>
    None,
    Long,
    Int,
    Float,
    Double
}
