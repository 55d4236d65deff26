/*
 * Holds the ad-related screen parts and relays ad calls: Awake publishes the instance, Start
 * initialises both ad managers with it, and PerLoadAD and GetOnHookEntrustKeepLv pass their calls
 * to m_LeDouManager. Each *_Reward method pays out only while its flag on
 * GameDataController._instance is set, and clears that flag before paying, so a repeated call pays
 * nothing until the flag is set again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 广告管理：启动各广告平台，广告看完后按标志发放奖励
/// </summary>
public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, which Unity runs for a scene's active objects before their first Start, so
    /// other scripts can read it from Start.
    /// </summary>
    public static ADManager _instance;

    public LeDouManager m_LeDouManager;
    public upltvManager m_upltvManager;

    public GameObject objCache;//广告还没准备好的提示
    public Text txOutsideHit;//科技点广告的提示
    public GameObject objOutsideHit;
    public Text txScienceHit;//获得的科技点
    public Text txWatchADGetSciencePoint;//下次能获得的科技点
    public GameObject objScienceHit;
    public GameObject objWatchADAddMoney;//电影院按钮

    public ScienceTreeController m_ScienceTreeController;
    public HintForScienceTreePoint m_HintForScienceTreePoint;
    public OnHookEntrustIn m_OnHookEntrustIn;
    public BuyPackRoom m_BuyPackRoom;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Both managers get this instance; if either field is unassigned, Start throws.
        m_LeDouManager.Init(this);
        m_upltvManager.Init(this);
    }

    //预加载广告
    public void PerLoadAD(ADType m_Adtype)
    {
        m_LeDouManager.PerLoadAD(m_Adtype);
    }

    //看广告委托，保留等级
    public void GetOnHookEntrustKeepLv()
    {
        m_LeDouManager.GetOnHookEntrustKeepLv();
    }

    //离线收益翻倍
    public void GetDoubleOfflineIncome_Reward()
    {
        if (GameDataController._instance.tag_DoubleOfflineIncome)
        {
            GameDataController._instance.tag_DoubleOfflineIncome = false;
            OnHookOfflineIncome offline = GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome;
            // The last offline income is added once more, then the offline window closes.
            offline.AddIncome(offline.lastOfflineIncome);
            offline.Close();
            GameSoundController._instance.PlayAchievemtnShowSound();
        }
    }

    //收益时间增加2小时
    public void GetOnHookMulTime_Reward()
    {
        if (GameDataController._instance.tag_OnHookMulTime)
        {
            GameDataController._instance.tag_OnHookMulTime = false;
            GameDataController._instance.m_OnHookController.m_OnHookMulTime.AddMulTime_AD();
        }
    }

    //委托并保留等级
    public void GetOnHookEntrustKeepLv_Reward()
    {
        if (GameDataController._instance.tag_OnHookKeepLv)
        {
            GameDataController._instance.tag_OnHookKeepLv = false;
            m_OnHookEntrustIn.EntrustInReward_AD();
        }
    }

    //领取目标时间收益
    public void GetOnHookTargetTimeIncome_Reward()
    {
        if (GameDataController._instance.tag_OnHookTargetTimeIncome)
        {
            GameDataController._instance.tag_OnHookTargetTimeIncome = false;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.GetDefaultMinutesIncome();
        }
    }

    //目标时间收益冷却加速
    public void GetOnHookTargetTimeIncomeSpeedUp_Reward()
    {
        if (GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp)
        {
            GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp = false;
            LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
            // The saved data is changed and written before SpeedUp runs: the speed-up count grows
            // by one and the remaining time is reset to 0.
            playData.OnHookSpeedUpTime++;
            playData.onHookADIncomeTimeSurplus = 0;
            PlayerPrfsTools.Instance.SaveUserData(playData);
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.SpeedUp();
        }
    }

    //看广告获得背包位置
    public void GetPackRoomADReward()
    {
        if (GameDataController._instance.tag_getPackRoomAD)
        {
            GameDataController._instance.tag_getPackRoomAD = false;
            m_BuyPackRoom.AddRoomByAD();
        }
    }

    //看广告双倍价格出售
    public void GetSealItemDoublePriceReward()
    {
        if (GameDataController._instance.tag_sealItemDoublePrice)
        {
            GameDataController._instance.tag_sealItemDoublePrice = false;
            GameDataController._instance.m_SealController.SealDoublePrice();
        }
    }
}
