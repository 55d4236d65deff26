/*
 * Adds the ad managers and the buttons that show an ad for a reward, and hangs them on objects the
 * earlier builders made. It reads the ui, the pageGoods page, the SealController, the BuyPackRoom
 * and GameDataController's m_OnHookController and m_QualifyingController. It must therefore run
 * after BuildMain and BuildOnHook, as Build calls it. Most ad buttons send their clicks to the
 * LeDouManager on the ADManager object. BuildOnHookAds then finishes the on-hook screen and fills
 * the OnHookController last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Ads and what they pay for: the ad managers, cinema, science points, entrust, target-time income, pauses.</summary>
public static partial class Scene
{
    static void BuildAds(GameObject game)
    {
        Transform screen = game.transform;
        // Sets the video-ready flag from --ads before any ad manager is added.
        AdStandIn.videoReady = settings.adsReady;
        // The true argument lets the search reach inactive objects as well.
        GameDataController data = screen.GetComponentInChildren<GameDataController>(true);
        OnHookController hook = data.m_OnHookController;
        data.m_Player = screen.GetComponentInChildren<Player>(true);
        data.m_UIController = ui;
        // The SealController sits under PackDialogs, made by BuildPack.
        data.m_SealController = screen.GetComponentInChildren<SealController>(true);
        Add<MTool>("MTool", screen);
        YoMob yoMob = Add<YoMob>("YoMob", screen);

        ADManager ads = Add<ADManager>("ADManager", screen);
        data.m_ADManager = ads;
        // Both ad managers sit on the ADManager's own object, so one object holds all three.
        ads.m_LeDouManager = ads.gameObject.AddComponent<LeDouManager>();
        ads.m_upltvManager = ads.gameObject.AddComponent<upltvManager>();
        LeDouManager leDou = ads.m_LeDouManager;
        // BuyPackRoom is created inactive, so the search needs the true argument to find it.
        ads.m_BuyPackRoom = screen.GetComponentInChildren<BuyPackRoom>(true);

        // The cache notice starts hidden, and its close button calls SetActive(false) on it with
        // the stored argument false.
        ads.objCache = Obj("ADManager.objCache", screen, false);
        Label("ADManager.objCache.label", ads.objCache.transform, "广告正在加载，请稍后再试");
        Btn("ADManager.btnCloseCache", ads.objCache.transform, "关闭", ads.objCache, "SetActive", false);

        // The cinema entry is a button on the goods page whose click calls ShowAdOnPaymentCinema.
        ads.objWatchADAddMoney = Btn("ADManager.objWatchADAddMoney", pageGoods, "电影院", leDou, "ShowAdOnPaymentCinema").gameObject;
        CinemaState cinema = Add<CinemaState>("CinemaState", ads.objWatchADAddMoney.transform);
        Fill(cinema);
        // Fill creates num_text and state_Obj side by side. Moving num_text under state_Obj makes
        // hiding state_Obj hide the number too.
        cinema.num_text.transform.SetParent(cinema.state_Obj.transform, false);

        ScienceTreeController tree = Add<ScienceTreeController>("ScienceTreeController", screen);
        Fill(tree);
        ads.m_ScienceTreeController = tree;
        // Both hint groups start inactive under the science tree, each holding the labels the
        // ADManager writes.
        ads.objOutsideHit = Obj("ADManager.objOutsideHit", tree.transform, false);
        ads.txOutsideHit = Label("ADManager.txOutsideHit", ads.objOutsideHit.transform);
        ads.txWatchADGetSciencePoint = Label("ADManager.txWatchADGetSciencePoint", ads.objOutsideHit.transform);
        ads.objScienceHit = Obj("ADManager.objScienceHit", tree.transform, false);
        ads.txScienceHit = Label("ADManager.txScienceHit", ads.objScienceHit.transform);
        Btn("ScienceTreeController.btnWatchAD", tree.transform, "看广告得科技点", leDou, "ShowAdOnScienceTree");

        HintForScienceTreePoint pointHint = Add<HintForScienceTreePoint>("HintForScienceTreePoint", tree.transform);
        Fill(pointHint);
        Btn("HintForScienceTreePoint.btnDouble", pointHint.transform, "看广告翻倍", leDou, "ShowAdOnDoubleScienceTree");
        ads.m_HintForScienceTreePoint = pointHint;

        // m_QualifyingController is set by BuildOnHook, which must run first or this line throws.
        QualifyingSettlementController settlement = Add<QualifyingSettlementController>("QualifyingSettlementController", data.m_QualifyingController.transform);
        Fill(settlement);
        Btn("QualifyingSettlementController.btnDouble", settlement.transform, "看广告翻倍", leDou, "ShowAdOnDoubleScienceTree_Qualifying");
        data.m_QualifyingController.m_QualifyingSettlementController = settlement;

        // The retirement prompt offers more years for an ad.
        Btn("UIController.btnAdYears", ui.beforeGameOver_UI.transform, "看广告多活5年", yoMob, "ShowAd").onClick.AddPersistentListener(yoMob, "ShowLoadingAD");

        // Ad buttons of the trading screens.
        SealController seal = data.m_SealController;
        // This double-price button calls the seal dialog's own method, not LeDouManager.
        Btn("SealController.btnDoublePrice", seal.transform, "看广告双倍卖出", seal, "OnClickSealDoublePrice");
        Btn("BuyPackRoom.btnAD", ads.m_BuyPackRoom.transform, "看广告得10个位置", leDou, "ShowAdOnGetPackRoom");

        // Uses the same LeDouManager, so every on-hook ad button shares one manager with the main
        // screen.
        BuildOnHookAds(hook, leDou, ads);
    }

    /// <summary>
    /// Depends on m_OnHookOfflineIncome and m_OnHookMulTime, which BuildOnHook has already set.
    /// </summary>
    static void BuildOnHookAds(OnHookController hook, LeDouManager leDou, ADManager ads)
    {
        Btn("OnHookOfflineIncome.btnDouble", hook.m_OnHookOfflineIncome.objOfflineTab.transform, "看广告双倍领取", leDou, "GetDoubleOfflineIncome");
        Btn("OnHookMulTime.btnAD", hook.m_OnHookMulTime.transform, "看广告增加2小时", leDou, "GetOnHookMulTime");

        OnHookSoloAddition solo = Add<OnHookSoloAddition>("OnHookSoloAddition", hook.transform);
        solo.m_OnHookController = hook;
        hook.m_OnHookSoloAddition = solo;

        // The target-income tab starts hidden and opens through ShowTab from the button below.
        OnHookTargetTimeIncome target = Add<OnHookTargetTimeIncome>("OnHookTargetTimeIncome", hook.transform, false);
        target.m_OnHookController = hook;
        // Both buttons are set before Fill, and Fill keeps fields that already hold a live object,
        // so it does not replace them.
        target.btnLingQu = Btn("OnHookTargetTimeIncome.btnLingQu", target.transform, "领取1小时收益", target, "GetDefaultMinutesIncome");
        target.btnSpeedUp = Btn("OnHookTargetTimeIncome.btnSpeedUp", target.transform, "看广告加速", leDou, "GetOnHookTargetTimeIncomeSpeedUp");
        Fill(target);
        // The ad button sits under btnLingQu, so it is hidden or moved together with it.
        Btn("OnHookTargetTimeIncome.btnAD", target.btnLingQu.transform, "看广告领取", leDou, "GetOnHookTargetTimeIncome");
        Btn("OnHookTargetTimeIncome.btnClose", target.transform, "关闭", target.gameObject, "SetActive", false);
        hook.m_OnHookTargetTimeIncome = target;
        Btn("OnHookController.btnTargetTime", hook.transform, "目标收益", target, "ShowTab");

        OnHookEntrustIn entrust = Add<OnHookEntrustIn>("OnHookEntrustIn", hook.transform, false);
        entrust.m_OnHookController = hook;
        // Fill handles no Material fields, so the gray material is made here by hand.
        entrust.mt_Gray = new Material();
        entrust.mt_Gray.name = "gray";
        entrust.blue = new Color(0.27f, 0.45f, 0.85f);
        entrust.imgDefault = Btn("OnHookEntrustIn.btnDefault", entrust.transform, "委托", entrust, "EntrustIn_Default").GetComponent<Image>();
        entrust.imgAD = Btn("OnHookEntrustIn.btnAD", entrust.transform, "看广告委托（保留等级）", entrust, "EntrustIn_AD").GetComponent<Image>();
        // The diamond button gets no target now; its listener is added once Fill has made
        // objAskUseDiamond.
        entrust.objBtnDiamond = Btn("OnHookEntrustIn.btnDiamond", entrust.transform, "10钻石委托（保留等级）", null, null).gameObject;
        entrust.imgDiamond = entrust.objBtnDiamond.GetComponent<Image>();
        // objAni lives under the hook, not the entrust tab, and starts inactive. OnHookAniEvent is
        // handed that same object.
        entrust.objAni = Obj("OnHookEntrustIn.objAni", hook.transform, false);
        entrust.ani = entrust.objAni.AddComponent<Animator>();
        entrust.objAni.AddComponent<OnHookAniEvent>().objEntrustAni = entrust.objAni;
        // Fill makes objAskUseDiamond and objDefaultAsk, so the lines that hide them and add
        // buttons to them must follow it.
        Fill(entrust);
        entrust.objAskUseDiamond.SetActive(false);
        entrust.objDefaultAsk.SetActive(false);
        entrust.objBtnDiamond.GetComponent<Button>().onClick.AddPersistentListener(entrust.objAskUseDiamond, "SetActive", true);
        Btn("OnHookEntrustIn.btnDiamondOK", entrust.objAskUseDiamond.transform, "确定花费10钻石", entrust, "EntrustIn_Diamond");
        Label("OnHookEntrustIn.objDefaultAsk.label", entrust.objDefaultAsk.transform, "委托后档位的资金和条目都会重置，确定吗？");
        Btn("OnHookEntrustIn.btnDefaultOK", entrust.objDefaultAsk.transform, "确定", entrust, "EntrustInReward_Default");
        Btn("OnHookEntrustIn.btnClose", entrust.transform, "关闭", entrust.gameObject, "SetActive", false);
        ads.m_OnHookEntrustIn = entrust;

        // The entry button has no built-in label, so its caption is a separate Text kept in
        // txEntrust.
        Button entry = Btn("OnHookController.btnEntrust", hook.transform, null, entrust, "ShowEntrustTab");
        hook.img_entrust = entry.GetComponent<Image>();
        hook.txEntrust = Label("OnHookController.txEntrust", entry.transform, "委托");
        // Filling the hook last keeps every field assigned above and in BuildOnHook. Only the
        // fields still empty get new objects.
        Fill(hook);
    }
}
