/*
 * Runs rewarded-video ads through the Polymer SDK (UPSDK and PolyBaseApi). Init switches the scene
 * ids to the Android set, keeps the ADManager and starts the SDK, and the SDK callbacks are
 * registered only once. Each Show method returns at once while isClicked is set. If a reward ad is
 * ready, it sets a GameDataController tag that names the reward and shows the ad under its scene
 * id; if not, it shows a hint. When the SDK reports the reward as given, every reward handler
 * runs, and each one pays and clears only its own tag. Abandoning an ad clears all the tags.
 */
using System.Collections.Generic;
using UnityEngine;
using Polymer;

//聚合落地页广告
public class upltvManager : MonoBehaviour
{
    private ADManager m_ADManager;
    /// <summary>
    /// Set true when an ad request goes out, and while it is true every Show method returns without
    /// acting. It is reset by the open, close, given and abandon callbacks and by HandleShowResult.
    /// </summary>
    private bool isClicked;//广告已经被点击
    /// <summary>
    /// Set by HandleShowResult and ShowRetireADAtOnce. ShowLoadingAD plays an ad only while this is
    /// true and then clears it, so each arming gives one showing.
    /// </summary>
    private bool ifNeedPlayAd;//是否需要加载广告后，播放广告
    /// <summary>
    /// Stops the callbacks from being reassigned on a repeat call, but the SDK init calls in
    /// onInitAD still run every time.
    /// </summary>
    private bool inited;
    static Dictionary<string, int> eh;


    /// <summary>
    /// Init overwrites all five ids with the Android values, so these hold only until Init has run.
    /// </summary>
    string appid = "<IOS_APP_ID>";
    string sceneid = "DallaRel_AddYear_IOS";
    string sceneid_Cinema = "DallaRel_AddMoney_IOS";
    string sceneid_ScienceTree = "DallaRel_AddPoint_IOS";
    string sceneid_DoublePoint = "DallaRel_DoublePoint_IOS";
    public void Log(string message)
    {
    }
    /// <summary>
    /// 初始化相关数据
    /// </summary>
    /// <param name="t_ADManager"></param>
    public void Init(ADManager t_ADManager)
    {
        // The Android ids are set before onInitAD, so every ad requested after Init uses the
        // Android scene ids.
        appid = "<ANDROID_APP_ID>";
        sceneid = "DallaRel_AddYear_Android";
        sceneid_Cinema = "DallaRel_AddMoney_Android";
        sceneid_ScienceTree = "DallaRel_AddPoint_Android";
        sceneid_DoublePoint = "DallaRel_DoublePoint_Android";

        m_ADManager = t_ADManager;
        onInitAD();//异步初始化广告
    }
    public void onInitAD()
    {
        if (!inited)
        {
            // Each SDK callback field is assigned with "=" rather than "+=", so any handler stored
            // there before is replaced.
            UPSDK.UPSDKInitFinishedCallback = actionForSdkInitFinish;
            UPSDK.UPInterstitialDidClickCallback = actionForInterstitialDidClick;
            UPSDK.UPInterstitialDidCloseCallback = actionForInterstitialDidClose;
            UPSDK.UPInterstitialDidShowCallback = actionForInterstitialDidShow;
            UPSDK.UPBannerDidShowCallback = actionForSdkBannerDidShow;
            UPSDK.UPBannerDidClickCallback = actionForSdkBannerDidClick;
            UPSDK.UPBannerDidRemoveCallback = actionForSdkBannerRemove;
            UPSDK.UPRewardDidOpenCallback = actionForSdkRewardDidOpen;
            UPSDK.UPRewardDidClickCallback = actionForSdkRewardDidClick;
            UPSDK.UPRewardDidCloseCallback = actionForSdkRewardDidClose;
            UPSDK.UPRewardDidGivenCallback = actionForSdkRewardDidGiven;
            UPSDK.UPRewardDidAbandonCallback = actionForSdkRewardDidAbandon;
            UPSDK.UPExitAdDidShowCallback = actionForSdkExitAdDidShow;
            UPSDK.UPExitAdDidClickCallback = actionForSdkExitAdDidClick;
            UPSDK.UPExitAdDidClickMoreCallback = actionForSdkExitAdDidClickMore;
            UPSDK.UPExitAdOnExitCallback = actionForSdkExitAdOnExit;
            UPSDK.UPExitAdOnCancelCallback = actionForSdkExitAdDidOnCancel;
        }
        inited = true;

        // The customer id is set before initPolyAdSDK. GetAndroidID goes through Android Java
        // classes, so this line depends on the Android runtime.
        PolyBaseApi.setCustomerIdForAndroid(GetAndroidID());
        string initResult = PolyBaseApi.initPolyAdSDK(1);
        PolyBaseApi.runCallbackAfterAppFocus(true);
        Debug.Log(initResult);
    }
    /// <summary>
    /// 加载广告
    /// </summary>
    public void PreloadAd()
    {
        // Registers the reward-video load callbacks, which only write to the log.
        PolyBaseApi.setRewardVideoLoadCallback(actionForRewardLoadSuccess, actionForRewardLoadFail);
    }
    /// <summary>
    /// 显示广告
    /// </summary>
    public void ShowAd()
    {
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            // Adds 5 to the player's maximum years straight away and arms ifNeedPlayAd; the ad
            // itself plays only when ShowLoadingAD is called. isClicked is cleared inside
            // HandleShowResult, so it does not stay set here.
            HandleShowResult();//显示广告
            GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>().HasAD();
        }
        else
        {
            Log("Scene " + sceneid + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true);
            GameHintController._instance.ShowHintText();
            // Only the failure path turns on objCache.
            m_ADManager.objCache.SetActive(true);
        }
    }
    public void ShowLoadingAD()
    {
        if (ifNeedPlayAd)
        {
            PolyBaseApi.showRewardAd(sceneid);//展示激励视频广告
            ifNeedPlayAd = false;
        }
    }
    public void ShowAdOnPaymentCinema()
    {
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            PolyBaseApi.showRewardAd(sceneid_Cinema);
            // The tag tells the reward-given callback to pay the cinema money; WatchMovicADReward
            // reads it and clears it.
            GameDataController._instance.tag_movieAD = true;
        }
        else
        {
            Log("Scene " + sceneid_Cinema + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true);
            GameHintController._instance.ShowHintText();
            m_ADManager.objCache.SetActive(true);

        }

    }

    public void ShowAdOnScienceTree()
    {
        if (!GameDataController._instance.m_GameStrartController.CheckName())
        {
            return;
        }
        LocalSelfJsonData mData = PlayerPrfsTools.PlayData;
        // scienceTreeAdTime is saved with the play data and goes up once per paid reward. After 8
        // rewards (counts 0 to 7) only the limit message shows.
        if (mData.scienceTreeAdTime >= 8)
        {
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_maxCinemaScienceTip");
            m_ADManager.objOutsideHit.SetActive(true);
            return;
        }
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            PolyBaseApi.showRewardAd(sceneid_ScienceTree);
            GameDataController._instance.tag_ScienceTreeAD = true;
        }
        else
        {
            Log("Scene " + sceneid_ScienceTree + " could not to show");
            // Unlike the cinema and year paths, a missing ad here shows the outside hint and does
            // not turn on objCache.
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_NoadForShow");
            m_ADManager.objOutsideHit.SetActive(true);
        }

    }

    public void ShowAdOnDoubleScienceTree()
    {
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            // Both double-point methods use sceneid_DoublePoint. Only the tag set here decides
            // whether the normal or the qualifying doubling is paid.
            PolyBaseApi.showRewardAd(sceneid_DoublePoint);
            GameDataController._instance.tag_DoubelSciencePointAD = true;
        }
        else
        {
            Log("Scene " + sceneid_DoublePoint + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true);
            GameHintController._instance.ShowHintText();

        }

    }

    public void ShowAdOnDoubleScienceTree_Qualifying()
    {
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            PolyBaseApi.showRewardAd(sceneid_DoublePoint);
            GameDataController._instance.tag_DoubelSciencePointAD_Qualifying = true;
        }
        else
        {
            Log("Scene " + sceneid_DoublePoint + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true);
            GameHintController._instance.ShowHintText();

        }

    }
    #region AD监听
    private void actionForSdkExitAdDidShow(string msg)
    {
        Debug.Log("===> actionForSdkExitAdDidShow Callback");
    }

    private void actionForSdkExitAdDidClick(string msg)
    {
        Debug.Log("===> actionForSdkExitAdDidClick Callback");
    }

    private void actionForSdkExitAdDidClickMore(string msg)
    {
        Debug.Log("===> actionForSdkExitAdDidClickMore Callback");
    }

    /* 退出广告退出回调*/
    private void actionForSdkExitAdOnExit(string msg)
    {
        Debug.Log("===> actionForSdkExitAdOnExit Callback");
    }

    private void actionForSdkExitAdDidOnCancel(string msg)
    {
        Debug.Log("===> actionForSdkExitAdDidOnCancel Callback");
    }

    // 插屏广告加载错误 没有加载到广告或者视频播放错误回调
    private void actionForIntsLoadFail(string placeId, string msg)
    {
        Debug.Log("===> actionForIntsLoadFail Callback at: " + placeId);
    }

    // 插屏广告加载成功回调
    private void actionForIntsLoadSuccess(string placeId, string msg)
    {
        Debug.Log("===> actionForIntsLoadSuccess Callback at: " + placeId);
    }


    // 激励视频广告加载失败回调
    private void actionForRewardLoadFail(string placeId, string msg)
    {

        Debug.Log("===> actionForRewardLoadFail Callback at: " + placeId);

    }

    // 激励视频广告加载成功回调
    private void actionForRewardLoadSuccess(string placeId, string msg)
    {

        Debug.Log("===> actionForRewardLoadSuccess Callback at: " + placeId);

    }

    // 激励视频广告开始回调
    private void actionForSdkRewardDidOpen(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkRewardDidOpen Callback at: " + placeId);
        // Clearing the guard when the ad opens lets a new request start before this ad closes.
        isClicked = false;
    }

    // 激励视频广告被点击回调
    private void actionForSdkRewardDidClick(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkRewardDidClick Callback at: " + placeId);
    }

    // 激励视频广告关闭回调
    private void actionForSdkRewardDidClose(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkRewardDidClose Callback at: " + placeId);
        isClicked = false;

    }

    // 激励视频广告完成回调
    private void actionForSdkRewardDidGiven(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkRewardDidGiven Callback at: " + placeId);
        isClicked = false;
        // All five handlers run in order, and each checks its own tag. Only rewards whose Show
        // method set a tag are paid, and if several tags are set, all of them pay.
        DelayRetiredByAd();
        WatchMovicADReward();
        SciencePointADReward();
        DoubleSciencePointADReward();
        DoubleSciencePointADReward_Qualifying();
    }

    // 激励视频广告中断回调
    private void actionForSdkRewardDidAbandon(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkRewardDidAbandon Callback at: " + placeId);
        isClicked = false;
        // Clearing every reward tag makes sure an abandoned ad pays nothing on a later
        // reward-given callback.
        GameDataController._instance.ClearADRewardTags();
    }

    // 横幅广告被移除回调
    private void actionForSdkBannerRemove(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkBannerRemove Callback at: " + placeId);
    }

    // 横幅广告被点击回调
    private void actionForSdkBannerDidClick(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkBannerDidClick Callback at: " + placeId);
    }

    // 横幅广告展示回调
    private void actionForSdkBannerDidShow(string placeId, string msg)
    {
        Debug.Log("===> actionForSdkBannerDidShow Callback at: " + placeId);
    }

    // 初始化回调
    private void actionForSdkInitFinish(bool result, string msg)
    {
        Debug.Log("===> actionForSdkInitFinish Callback r: " + result + ", msg: " + msg);


    }

    private void actionForInterstitialDidShow(string placeId, string msg)
    {
        Debug.Log($"===> actionForInterstitialDidShow Callback at: {placeId}");
    }

    private void actionForInterstitialDidClick(string placeId, string msg)
    {
        Debug.Log($"===> actionForInterstitialDidClick Callback at: {placeId}");
    }

    private void actionForInterstitialDidClose(string placeId, string msg)
    {
        Debug.Log($"===> actionForInterstitialDidClose Callback at: {placeId}");
    }
    #endregion
    #region 广告奖励
    /// <summary>
    /// 处理完成广告后奖励
    /// </summary>
    private void HandleShowResult()
    {
        // The player is found by tag on each call. The grant happens only when the Player
        // component is found.
        Player t_PLayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (t_PLayer != null)
        {
            t_PLayer.AddMaxYear(5);
            ifNeedPlayAd = true;
            isClicked = false;
        }
    }
    /// <summary>
    /// 观看广告，立刻变更退休条件
    /// </summary>
    public void ShowRetireADAtOnce()
    {
        if (isClicked) return;
        if (PolyBaseApi.isRewardReady())
        {
            isClicked = true;
            // Because ifNeedPlayAd is armed first, the ShowLoadingAD call below plays the ad under
            // sceneid at once. The 5 years come later, from DelayRetiredByAd, when the reward is
            // given.
            ifNeedPlayAd = true;
            GameDataController._instance.tag_delayRetired = true;
            ShowLoadingAD();//显示广告
        }
        else
        {
            Log("Scene " + sceneid + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true);
            GameHintController._instance.ShowHintText();
            m_ADManager.objCache.SetActive(true);
        }
    }
    /// <summary>
    /// 观看广告后,立刻变更退休条件
    /// </summary>
    public void DelayRetiredByAd()
    {
        if (GameDataController._instance.tag_delayRetired)
        {
            // The tag is cleared before granting, so a second reward-given callback cannot add
            // another 5 years.
            GameDataController._instance.tag_delayRetired = false;
            GameDataController._instance.m_Player.AddMaxYear(5);
            GameDataController._instance.m_UIController.HasAD();
        }
    }
    /// <summary>
    /// 广告获取科研值的真实奖励
    /// </summary>
    public void SciencePointADReward()
    {
        if (GameDataController._instance.tag_ScienceTreeAD)
        {
            LocalSelfJsonData mData = PlayerPrfsTools.PlayData;
            int t_point = 0;
            // The reward depends on how many science ads have been paid so far: 0→300, 1→350,
            // 2→375, 3→400, 4→425, 5→450, 6→475, 7 or more→500.
            switch (mData.scienceTreeAdTime)
            {
                case 0:
                    t_point = 300;
                    break;
                case 1:
                    t_point = 350;
                    break;
                case 2:
                    t_point = 375;
                    break;
                case 3:
                    t_point = 400;
                    break;
                case 4:
                    t_point = 425;
                    break;
                case 5:
                    t_point = 450;
                    break;
                case 6:
                    t_point = 475;
                    break;
                case 7:
                    t_point = 500;
                    break;
                default:
                    t_point = 500;
                    break;
            }
            // The count goes up before the second lookup, so that lookup gives the next view's
            // reward for the button text. For example, at count 2 the player gets 375, the count
            // becomes 3, and the button shows "+400".
            mData.scienceTreeAdTime++;
             m_ADManager.txScienceHit.text = string.Empty + t_point;
            // The amount is stored here so that DoubleSciencePointADReward can add the same amount
            // a second time.
            m_ADManager.m_HintForScienceTreePoint.curPoint = t_point;
            mData.sciencePoint += t_point;
            m_ADManager.txOutsideHit.gameObject.SetActive(false);
            m_ADManager.objScienceHit.SetActive(true);
            switch (mData.scienceTreeAdTime)
            {
                case 0:
                    t_point = 300;
                    break;
                case 1:
                    t_point = 350;
                    break;
                case 2:
                    t_point = 375;
                    break;
                case 3:
                    t_point = 400;
                    break;
                case 4:
                    t_point = 425;
                    break;
                case 5:
                    t_point = 450;
                    break;
                case 6:
                    t_point = 475;
                    break;
                case 7:
                    t_point = 500;
                    break;
                default:
                    t_point = 500;
                    break;
            }
            m_ADManager.txWatchADGetSciencePoint.text ="+"+ t_point;
            m_ADManager.objOutsideHit.SetActive(true);
            GameDataController._instance.tag_ScienceTreeAD = false;
            GameSoundController._instance.PlayAchievemtnShowSound();
            // The data is saved only after both the points and the view count have changed.
            PlayerPrfsTools.Instance.SaveUserData(mData);
            m_ADManager.m_ScienceTreeController.ShowSciencePoint();
        }
    }
    /// <summary>
    /// 广告获得的科研值翻倍奖励
    /// </summary>
    public void DoubleSciencePointADReward()
    {
        if (GameDataController._instance.tag_DoubelSciencePointAD)
        {
            LocalSelfJsonData mData = PlayerPrfsTools.PlayData;
            // Adds the last granted amount again, which doubles it. For example, 375 points from
            // the science ad add another 375.
            mData.sciencePoint += System.Convert.ToInt32(m_ADManager.m_HintForScienceTreePoint.curPoint);
            mData.doublePointTimes_AD++;
            GameSoundController._instance.PlayAchievemtnShowSound();
            GameDataController._instance.tag_DoubelSciencePointAD = false;
            PlayerPrfsTools.Instance.SaveUserData(mData);
            m_ADManager.m_HintForScienceTreePoint.SetMsgAfterShare();
        }
    }

    public void DoubleSciencePointADReward_Qualifying()
    {
        if (GameDataController._instance.tag_DoubelSciencePointAD_Qualifying)
        {
            GameDataController._instance.tag_DoubelSciencePointAD_Qualifying = false;
            // The settlement controller pays the qualifying reward; this method only counts the
            // view and saves the data.
            GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.ShareOrAdReward();
            LocalSelfJsonData mData = PlayerPrfsTools.PlayData;
            mData.doublePointTimes_AD++;
            PlayerPrfsTools.Instance.SaveUserData(mData);
        }
    }
    /// <summary>
    /// 电影院观看广告 金钱奖励
    /// </summary>
    public void WatchMovicADReward()
    {
        if (GameDataController._instance.tag_movieAD)
        {
            long baseMoney = 0;
            long rewardMoney = 0;
            // movieTime is compared as text: 1 to 8 give 20000, 9 gives 15000, 10 gives 10000, and
            // any other value leaves the base at 0.
            switch (GameDataController.movieTime.ToString())
            {
                case "1": baseMoney = 20000; break;
                case "2": baseMoney = 20000; break;
                case "3": baseMoney = 20000; break;
                case "4": baseMoney = 20000; break;
                case "5": baseMoney = 20000; break;
                case "6": baseMoney = 20000; break;
                case "7": baseMoney = 20000; break;
                case "8": baseMoney = 20000; break;
                case "9": baseMoney = 15000; break;
                case "10": baseMoney = 10000; break;
                default: break;
            }
            Player m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            long allMoney = m_Player.GetTotalMoney();
            if (allMoney < 0)
            {
                allMoney = 0;
            }
            // reward = base + 1% of total money, with negative totals treated as 0. For example,
            // movieTime 9 and a total of 2,000,000 give 15000 + 20000 = 35000.
            rewardMoney = baseMoney + System.Convert.ToInt64(allMoney * 0.01f);
            m_Player.money += rewardMoney;
            m_Player.RecordByTotalMoney();
            // Integer division by 1000 and then division by 10 show the amount in units of ten
            // thousand with one decimal. 35000 shows "3.5", and 35999 also shows "3.5" because the
            // remainder is dropped.
            string hintText = string.Format(LanguageController.GetText("tx_code_addMoneyResult"), (rewardMoney / 1000 * 1f / 10f).ToString("f1"), baseMoney);
            GameHintController._instance.ShowOtherInformEventHint(hintText, true, true);
            GameHintController._instance.ShowHintText();
            GameDataController._instance.tag_movieAD = false;
            // Each paid cinema reward uses up one view. When the count reaches 0, the add-money
            // button is hidden.
            GameDataController.movieTime -= 1;
            if (GameDataController.movieTime == 0)
            {
                m_ADManager.objWatchADAddMoney.SetActive(false);
            }
        }
    }
    /// <summary>
    /// c#获取androidID
    /// </summary>
    /// <returns></returns>
    string GetAndroidID()
    {
        // Reads Settings.Secure "android_id" through Java interop calls on the current Unity
        // activity's content resolver.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        return secure.CallStatic<string>("getString", contentResolver, "android_id");
    }
    #endregion
}
