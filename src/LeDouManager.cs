/*
 * Wraps the Android video ad SDK for every rewarded ad in the game. Init must run first to store
 * the ADManager and start the SDK once. Each request method follows one shape: return if a video
 * is pending, ask the SDK whether its scene is cached, then log a tracking event, lock isClicked,
 * set its tag and play. If nothing is cached, it shows a hint instead. VideoAdCallBack unlocks the
 * latch and either fans out to all reward handlers or clears the tags.
 */
using UnityEngine;
using UnityEngine.UI;
using LeDouSDKAD;

/// <summary>
/// Bridges the game's ad requests to the Android ad SDK. Each request sets one reward tag on
/// GameDataController and shows a video; when the SDK reports the reward earned, every reward
/// handler on ADManager is called and each one is expected to act only if its own tag is set.
/// </summary>
public class LeDouManager : MonoBehaviour
{
    /// <summary>
    /// A single SDK wrapper shared by every request; sdkInit and initVideoAd run on it only once,
    /// guarded by isInit.
    /// </summary>
    AndroidAdSdk androidAdSdk = new AndroidAdSdk();

    /// <summary>
    /// Awake replaces appid and every scene id, so these defaults are seen only by a call made
    /// before Awake.
    /// </summary>
    string appid = "YOUR_DEFAULT_APP_ID";
    string sceneid = "YOUR_DEFAULT_SCENE_ID_RETIRE"; //离开游戏
    string sceneid_Cinema = "YOUR_DEFAULT_SCENE_ID_CINEMA";//电影
    string sceneid_ScienceTree = "YOUR_DEFAULT_SCENE_ID_SCIENCE_TREE";//科技点
    string sceneid_DoublePoint = "YOUR_DEFAULT_SCENE_ID_DOUBLE_POINT";//双倍科技点
    string sceneid_DoubleOfflineIncome = "YOUR_DEFAULT_SCENE_ID_OFFLINE_INCOME";//离线收益
    string sceneid_OnHookMulTime = "YOUR_DEFAULT_SCENE_ID_ON_HOOK_MUL_TIME";//挂机收益倍数
    string sceneid_OnHookEntrustKeepLv = "YOUR_DEFAULT_SCENE_ID_ON_HOOK_KEEP_LV";//挂机委托等级
    string sceneid_OnHookTargetTimeIncome = "YOUR_DEFAULT_SCENE_ID_ON_HOOK_TARGET_TIME";//挂机指定时间内的收益
    string sceneid_OnHookTargetTimeIncomeSpeedUp = "YOUR_DEFAULT_SCENE_ID_ON_HOOK_TARGET_TIME";//挂机指定时间内的收益倍数
    string sceneid_PackRoom = "YOUR_DEFAULT_SCENE_ID_PACK_ROOM";//获取房间

    private ADManager m_ADManager;

    /// <summary>
    /// Latch against overlapping requests: it is set just before a video is shown and cleared by
    /// every callback message. While it is set, each request method returns without doing anything,
    /// and it stays set if the SDK never calls back.
    /// </summary>
    private bool isClicked = false;
    private bool ifNeedPlayAd = false;
    /// <summary>
    /// Keeps SDK initialisation to one time while still letting later Init calls replace
    /// m_ADManager.
    /// </summary>
    private bool isInit = false;
    public void Log(string message)
	{
		Debug.Log("[LeDou-Unity]  "+message);
	}

    private void Awake()
    {
        appid = "YOUR_APP_ID";
        sceneid = "YOUR_SCENE_ID_RETIRE";
        sceneid_Cinema = "YOUR_SCENE_ID_CINEMA";
        sceneid_ScienceTree = "YOUR_SCENE_ID_SCIENCE_TREE";
        sceneid_DoublePoint = "YOUR_SCENE_ID_DOUBLE_POINT";
        sceneid_DoubleOfflineIncome = "YOUR_SCENE_ID_OFFLINE_INCOME";
        sceneid_OnHookMulTime = "YOUR_SCENE_ID_ON_HOOK_MUL_TIME";
        sceneid_OnHookEntrustKeepLv = "YOUR_SCENE_ID_ON_HOOK_KEEP_LV";
        sceneid_OnHookTargetTimeIncome = "YOUR_SCENE_ID_ON_HOOK_TARGET_TIME";
        sceneid_OnHookTargetTimeIncomeSpeedUp = "YOUR_SCENE_ID_ON_HOOK_TARGET_TIME";
        sceneid_PackRoom = "YOUR_SCENE_ID_PACK_ROOM";
    }

    public void PerLoadAD(ADType m_Adtype)
	{
	}

    public void Init(ADManager t_ADManager)
    {
        // Replaced on every call, so reward handlers go to the ADManager passed most recently.
        m_ADManager = t_ADManager;

        if (isInit == false)
        {
            Log("CustomAdDemoScript Start");
            androidAdSdk.sdkInit(appid);                
            // Registers VideoAdCallBack as the receiver of video results; no reward can be granted
            // unless this has run.
            androidAdSdk.initVideoAd(VideoAdCallBack);
            isInit = true;
        }
    }

    /// <summary>
    /// Requests a video that delays retirement; when none is cached, the hint and objCache are
    /// shown instead.
    /// </summary>
    public void ShowRetireADAtOnce()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid))
        {
            // Tracking fires only when a video is ready, so it counts shown attempts, not earned
            // rewards.
            Tracking.Instance.setEvent("event_1");

            isClicked = true;
            ifNeedPlayAd = true;

            // The tag is set before the video starts so the reward fan-out finds it; a failed or
            // skipped video clears it through ClearADRewardTags.
            GameDataController._instance.tag_delayRetired = true;

            ShowRewardAd(sceneid);
        }
        else
        {
            Log(("Scene " + sceneid + " could not to show"));
       
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            m_ADManager.objCache.SetActive(true);
        }
    }

    public void ShowAdOnPaymentCinema()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_Cinema))
        {
            Tracking.Instance.setEvent("event_2");
            isClicked = true;

            GameDataController._instance.tag_movieAD = true;

            ShowRewardAd(sceneid_Cinema);
        }
        else
        {
            Log(("Scene " + sceneid_Cinema + " could not to show"));
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            if (m_ADManager.objCache != null)
            {
                m_ADManager.objCache.SetActive(true);
            }        
        }
    }

    /// <summary>
    /// When no video is cached, this request only shows a hint and leaves objCache alone.
    /// </summary>
    public void ShowAdOnGetPackRoom()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_PackRoom))
        {
            Tracking.Instance.setEvent("event_11");
            isClicked = true;

            GameDataController._instance.tag_getPackRoomAD = true;

            ShowRewardAd(sceneid_PackRoom);
        }
        else
        {
            Log(("Scene " + sceneid_PackRoom + " could not to show"));
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// Requests a video for a double seal price through the pack room scene id and sets
    /// tag_sealItemDoublePrice.
    /// </summary>
    public void SealItemDoublePrice()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_PackRoom))
        {
            Tracking.Instance.setEvent("event_11");
            isClicked = true;

            GameDataController._instance.tag_sealItemDoublePrice = true;

            ShowRewardAd(sceneid_PackRoom);
        }
        else
        {
            Log(("Scene " + sceneid_PackRoom + " could not to show"));
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            // When no video is available, the seal controller's ad time tag is also reset; this is
            // the only failure path here that notifies another controller.
            GameDataController._instance.m_SealController.ResetADTimeTag();
        }
        
    }

    public void ShowAdOnScienceTree()
    {
        // Both gates run before the isClicked check. A failed name check returns silently, and a
        // saved count of 10 or more shows the limit message instead; a count of 9 still proceeds.
        if (!GameDataController._instance.m_GameStrartController.CheckName())
        {
            return;
        }
        // This method only reads scienceTreeAdTime and does not increment it.
        LocalSelfJsonData m_LocalPlayerJsonData = PlayerPrfsTools.PlayData;
        if (m_LocalPlayerJsonData.scienceTreeAdTime >= 10)
        {
            // The science tree requests report through m_ADManager's outside hint text and panel
            // rather than the hint controllers.
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_maxCinemaScienceTip");
            m_ADManager.objOutsideHit.SetActive(true);
            return;
        }
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_ScienceTree))
        {
            Tracking.Instance.setEvent("event_3");
            isClicked = true;

            GameDataController._instance.tag_ScienceTreeAD = true;
            ShowRewardAd(sceneid_ScienceTree);           
        }
        else
        {
            Log(("Scene " + sceneid_ScienceTree + " could not to show"));
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_NoadForShow");
            m_ADManager.objOutsideHit.SetActive(true);
        }
    }
    public void ShowAdOnDoubleScienceTree()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoublePoint))
        {
            Tracking.Instance.setEvent("event_4");

            isClicked = true;

            GameDataController._instance.tag_DoubelSciencePointAD = true;
            ShowRewardAd(sceneid_DoublePoint);
        }
        else
        {
            Log(("Scene " + sceneid_DoublePoint + " could not to show"));
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// Uses the same scene and tracking event as ShowAdOnDoubleScienceTree; only the tag differs,
    /// and the tag decides which reward handler acts.
    /// </summary>
    public void ShowAdOnDoubleScienceTree_Qualifying()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoublePoint))
        {
            Tracking.Instance.setEvent("event_4");
            isClicked = true;

            GameDataController._instance.tag_DoubelSciencePointAD_Qualifying = true;
            ShowRewardAd(sceneid_DoublePoint);
        }
        else
        {
            Log(("Scene " + sceneid_DoublePoint + " could not to show"));
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
        }
    }

    public void GetDoubleOfflineIncome()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoubleOfflineIncome))
        {
            Tracking.Instance.setEvent("event_6");
            isClicked = true;

            GameDataController._instance.tag_DoubleOfflineIncome = true;
            ShowRewardAd(sceneid_DoubleOfflineIncome);
        }
        else
        {
            Log(("Scene " + sceneid_DoubleOfflineIncome + " could not to show"));
            // The offline income and on-hook requests report failure through MainHintController
            // rather than GameHintController.
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    public void GetOnHookMulTime()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookMulTime))
        {
            Tracking.Instance.setEvent("event_7");
            isClicked = true;

            GameDataController._instance.tag_OnHookMulTime = true;
            ShowRewardAd(sceneid_OnHookMulTime);
        }
        else
        {
            Log(("Scene " + sceneid_OnHookMulTime + " could not to show"));
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    public void GetOnHookEntrustKeepLv()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookEntrustKeepLv))
        {
            Tracking.Instance.setEvent("event_8");
            isClicked = true;

            GameDataController._instance.tag_OnHookKeepLv = true;
            ShowRewardAd(sceneid_OnHookEntrustKeepLv);
        }
        else
        {
            Log(("Scene " + sceneid_OnHookEntrustKeepLv + " could not to show"));
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    public void GetOnHookTargetTimeIncome()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookTargetTimeIncome))
        {
            Tracking.Instance.setEvent("event_9");
            isClicked = true;
            GameDataController._instance.tag_OnHookTargetTimeIncome = true;
            ShowRewardAd(sceneid_OnHookTargetTimeIncome);
        }
        else
        {
            Log(("Scene " + sceneid_OnHookTargetTimeIncome + " could not to show"));
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    public void GetOnHookTargetTimeIncomeSpeedUp()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookTargetTimeIncomeSpeedUp))
        {
            Tracking.Instance.setEvent("event_10");
            isClicked = true;

            GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp = true;
            ShowRewardAd(sceneid_OnHookTargetTimeIncomeSpeedUp);
        }
        else
        {
            Log(("Scene " + sceneid_OnHookTargetTimeIncomeSpeedUp + " could not to show"));

            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// Rewards are granted only when the SDK reports the reward as earnable. A video closed early
    /// or failing to play clears the reward tags; every message releases the isClicked latch.
    /// </summary>
    public void VideoAdCallBack(string msg, string blockid)
    {
        if (msg == "AggregationVideoAdCanSendReward")
        {
            isClicked = false;
            actionForSdkRewardDidGiven();
        }
        else if (msg == "AggregationVideoAdCannotSendReward" || msg== "PlayVideoAdError")
        {
            isClicked = false;
            GameDataController._instance.ClearADRewardTags();
        }
        else
        {
            // Any other message only releases the latch; tags set by the request are neither
            // rewarded nor cleared here.
            isClicked = false;
        }
    }

    public void VideoAdErrorMsgListener(string msg)
    {
        Log(msg);
    }

    /// <summary>
    /// Calls all twelve handlers in a fixed order on each earned reward. The latch allows one
    /// pending request at a time, so normally only a single tag is set. A new reward type needs its
    /// tag set in a request method and its handler added to this list.
    /// </summary>
    private void actionForSdkRewardDidGiven()
    {
        Log("===> actionForSdkRewardDidGiven Callback");
        // VideoAdCallBack has already cleared the latch; clearing it again before the handlers
        // keeps requests unlocked even if a handler below throws.
        isClicked = false;

        DelayRetiredByAd();
        WatchMovicADReward();
        SciencePointADReward();
        DoubleSciencePointADReward();
        DoubleSciencePointADReward_Qualifying();
        GetDoubleOfflineIncome_Reward();
        GetOnHookMulTime_Reward();
        GetOnHookEntrustKeepLv_Reward();
        GetOnHookTargetTimeIncome_Reward();
        GetOnHookTargetTimeIncomeSpeedUp_Reward();
        GetPackRoomADReward();
        GetSealItemDoublePriceReward();
    }

    /// <summary>
    /// Public and unguarded: calling it directly plays a video with no isClicked lock and no tag,
    /// so an earned reward runs the fan-out with nothing to grant unless some tag is already set.
    /// </summary>
    public void ShowRewardAd(string rewardAdID)
    {
        androidAdSdk.showVideoAd(rewardAdID);
    }

    /// <summary>
    /// Asks the SDK whether a video for this scene is already cached. Every request method checks
    /// this before showing and takes its hint branch when it returns false.
    /// </summary>
    private bool isRewardReady(string rewardAdID)
    {
        return androidAdSdk.getVideoAdCacheReady(rewardAdID);
    }

    /// <summary>
    /// The first five handlers forward to m_ADManager.m_upltvManager. Every handler needs Init to
    /// have set m_ADManager, or it throws NullReferenceException.
    /// </summary>
    private void DelayRetiredByAd()
    {
        m_ADManager.m_upltvManager.DelayRetiredByAd();
    }
    private void SciencePointADReward()
    {
        m_ADManager.m_upltvManager.SciencePointADReward();
    }
    private void DoubleSciencePointADReward()
    {
        m_ADManager.m_upltvManager.DoubleSciencePointADReward();
    }
    private void DoubleSciencePointADReward_Qualifying()
    {
        m_ADManager.m_upltvManager.DoubleSciencePointADReward_Qualifying();
    }
    private void WatchMovicADReward()
    {
        m_ADManager.m_upltvManager.WatchMovicADReward();
    }

    /// <summary>
    /// The remaining seven handlers forward to methods on m_ADManager itself.
    /// </summary>
    private void GetDoubleOfflineIncome_Reward()
    {
        m_ADManager.GetDoubleOfflineIncome_Reward();
    }
    private void GetOnHookMulTime_Reward()
    {
        m_ADManager.GetOnHookMulTime_Reward();
    }
    private void GetOnHookEntrustKeepLv_Reward()
    {
        m_ADManager.GetOnHookEntrustKeepLv_Reward();
    }
    private void GetOnHookTargetTimeIncome_Reward()
    {
        m_ADManager.GetOnHookTargetTimeIncome_Reward();
    }
    private void GetOnHookTargetTimeIncomeSpeedUp_Reward()
    {
        m_ADManager.GetOnHookTargetTimeIncomeSpeedUp_Reward();
    }

    private void GetPackRoomADReward()
    {
        m_ADManager.GetPackRoomADReward();
    }

    private void GetSealItemDoublePriceReward()
    {
        m_ADManager.GetSealItemDoublePriceReward();
    }
}
