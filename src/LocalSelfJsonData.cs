/// <summary>
/// 本地保存的玩家数据，以JSON形式存于PlayerPrefs
/// </summary>
public class LocalSelfJsonData
{
    // 已看过公告的服务器版本
    public string gameVersion = "0.0.0";
    // 玩家名字
    public string playerName = string.Empty;
    // 钻石
    public int diamond = 0;

    #region 挂机系统
    // 是否进入过挂机系统
    public bool tag_FirstTimeInOnHook = false;
    // 上次挂机计时的时间
    public string onHookFormerTime = string.Empty;
    // 挂机引导步骤
    public OnHookGuidStep m_OnHookGuidStep = OnHookGuidStep.Step1;
    // 挂机引导是否完成
    public bool tag_onHookGuid = false;
    // 成为百万富翁、千万富翁、亿万富翁的次数（经理名额）
    public int millionaireTime = 0;
    /// <summary>
    /// These three counts run in tier order after millionaireTime; the cost fields below follow the
    /// same order, one for each paid manager tier.
    /// </summary>
    public int multimillionaireTime = 0;
    public int oneHundredMillion = 0;
    // 委托消耗的经理名额
    public int costMillionaire = 0;
    /// <summary>
    /// Each cost field is the slot usage for the tier at the same position as the counts above.
    /// </summary>
    public int costMultiMillionaire = 0;
    public int costBillionaire = 0;
    // 已安排的经理
    public OnHookManagerState m_OnHookManagerState = new OnHookManagerState();
    // 看广告加速目标时间收益的次数
    public int OnHookSpeedUpTime = 0;
    // 目标时间收益的冷却剩余秒数
    public float onHookADIncomeTimeSurplus = 0;
    // 条目单独加成
    public OnHookSoloItemDataState m_OnHookSoloItemDataState = new OnHookSoloItemDataState();
    #endregion

    #region 科技点
    // 看广告获得科技点的次数
    public int scienceTreeAdTime = 0;
    // 科技点
    public int sciencePoint = 0;
    // 看广告翻倍科技点的次数
    public int doublePointTimes_AD = 0;
    #endregion
}
