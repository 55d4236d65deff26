/*
 * Scenario tests for the game's rewarded-ad features. Each test opens a Play inside using, so it
 * is disposed, and brings the game to a starting screen with Begin or EnterOnHook. It then feeds
 * Play.Do command strings such as clicks, waits, pauses and manager calls, and checks the returned
 * output lines along with the player, checkpoint and saved data. Two tests flip a static AdStandIn
 * flag to simulate an unready or unfinished video and reset it in finally, because the flag
 * outlives the test. AdRuleTests mostly call the reward and calculation methods directly to pin
 * down the tag checks, cinema bases, token chain and timing rules.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdJobTests
{
    [Fact]
    public void FiveMoreYearsByAdFromEachManager()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            GameDataController.year = 69;
            play.Do("UIController.OnClickNextYear", "UIController.OnClickNextYear");
            List<string> output = play.Do("click UIController.btnAdYears", "YoMob.ShowAd");
            // The cap starts at 70, as the no-video test shows, so 75 is one 5-year reward.
            // year_Max rises as soon as YoMob.ShowAd runs, while the maxYera_UI label shows 75
            // only after the wait and the next-year step.
            Assert.Equal(75, p.year_Max);
            Assert.Contains("ad: TGSDK video YOUR_SCENE_ID", output);
            Assert.Contains("UIController.maxYera_UI: 75", play.Do("wait 3.5", "UIController.OnClickNextYear"));

            // upltvManager.ShowAd adds another 5, and the 80 label already appears in that same
            // call's output without a wait.
            Assert.Contains("UIController.maxYera_UI: 80", play.Do("upltvManager.ShowAd"));
            // Two LeDou retire ads in a row still leave year_Max at 80. After the wait the label
            // reads 85, so the pair paid a single 5-year step, and only once the delay had run.
            play.Do("LeDouManager.ShowRetireADAtOnce", "LeDouManager.ShowRetireADAtOnce");
            Assert.Equal(80, p.year_Max);
            Assert.Contains("UIController.maxYera_UI: 85", play.Do("wait 3.5"));
            play.Do("upltvManager.ShowRetireADAtOnce", "wait 3.5");
            // The upltv retire ad followed by a wait adds the last 5, taking the cap from 85 to
            // 90.
            Assert.Equal(90, p.year_Max);
        }
    }

    [Fact]
    public void WithNoVideoEachManagerSaysSo()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("click OnHookController.btnClose", "UIController.OnClickBeginGame");
            // AdStandIn.videoReady is static, so it is reset in finally; left false, every later
            // test in the run would find no video.
            AdStandIn.videoReady = false;
            try
            {
                List<string> output = play.Do("LeDouManager.ShowRetireADAtOnce");
                // Each manager reports an unready video in its own way: LeDou shows the game hint
                // text and the ADManager cache object, upltv grants nothing, and the on-hook
                // multiplier request shows a main hint.
                Assert.Contains(output, line => line.StartsWith("GameHintController.hint_Text: ") && line.Contains("广告还没有准备好，请稍后再试"));
                Assert.True(Play.Obj("ADManager.objCache").activeSelf);
                play.Do("upltvManager.ShowAd", "wait 4");
                // The cap is still the starting 70 after upltv's attempt and a 4 second wait, so
                // no reward was queued for later either.
                Assert.Equal(70, Play.Player.year_Max);
                Assert.Contains("MainHintController.txHint: 暂时没有可以观看的广告", play.Do("OnHookController.ShowOnHookSystem", "click OnHookController.btn_mulTime", "LeDouManager.GetOnHookMulTime"));
            }
            finally
            {
                AdStandIn.videoReady = true;
            }
        }
    }

    [Fact]
    public void TheCinemaPaysItsBasePlusOnePercentUntilItsCountIsUsed()
    {
        using (Play play = new Play())
        {
            play.Begin();
            // With movieTime 2 the base is 20000 and the bonus is 1% of the 1,000,000 held, 10000,
            // so 30000 in all, the sum the hint reports. Each paid ad lowers movieTime by one.
            GameDataController.movieTime = 2;
            Player p = Play.Player;
            p.money = 1000000;
            List<string> output = play.Do("LeDouManager.ShowAdOnPaymentCinema", "wait 3.5");
            Assert.Equal(1000000 + 20000 + 10000, p.money);
            Assert.Contains(output, line => line.Contains("获得3.0万元奖励（基础奖励20000元）"));
            Assert.Equal(1, GameDataController.movieTime);
            play.Do("upltvManager.ShowAdOnPaymentCinema", "wait 3.5");
            Assert.Equal(0, GameDataController.movieTime);
            // When the count reaches 0, the cinema ad panel is hidden.
            Assert.False(Play.Obj("ADManager.objWatchADAddMoney").activeSelf);
            GameDataController.movieTime = 3;
            // Re-enabling the panel with movieTime 3 refreshes the CinemaState counter to (3/5):
            // the count left over the 5 that a new game starts with.
            Play.Obj("ADManager.objWatchADAddMoney").SetActive(true);
            Assert.Equal("(3/5)", Play.Get<CinemaState>().num_text.text);
        }
    }

    [Fact]
    public void SciencePointsByAdGrowUpToTheManagersCapAndDouble()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            // The first LeDou science ad saves 300 points while the ADManager label shows +350 and
            // the achievement sound plays. The upltv ad that follows adds 350, giving 650 both in
            // the saved data and on the science tree label.
            List<string> output = play.Do("LeDouManager.ShowAdOnScienceTree", "wait 3.5");
            Assert.Equal(300, PlayerPrfsTools.PlayData.sciencePoint);
            Assert.Contains("ADManager.txWatchADGetSciencePoint: +350", output);
            Assert.Contains("sound: GameSoundController.achievementShow_Sound", output);
            play.Do("upltvManager.ShowAdOnScienceTree", "wait 3.5");
            Assert.Equal(650, PlayerPrfsTools.PlayData.sciencePoint);
            Assert.Equal("650", Play.Get<ScienceTreeController>().txSciencePoint.text);

            LocalSelfJsonData data = PlayerPrfsTools.PlayData;
            // At scienceTreeAdTime 8 the upltv manager refuses with its out-of-views message and
            // adds nothing. LeDou still pays, here 500 (650 to 1150), so the two managers cap the
            // count differently.
            data.scienceTreeAdTime = 8;
            PlayerPrfsTools.Instance.SaveUserData(data);
            play.Do("upltvManager.ShowAdOnScienceTree", "wait 3.5");
            Assert.Equal("观看广告的次数已经用完了", GameDataController._instance.m_ADManager.txOutsideHit.text);
            Assert.Equal(650, PlayerPrfsTools.PlayData.sciencePoint);
            play.Do("LeDouManager.ShowAdOnScienceTree", "wait 3.5");
            Assert.Equal(1150, PlayerPrfsTools.PlayData.sciencePoint);

            // The double ad adds another 500 and its hint reports 1000. The qualifying double then
            // adds exactly the 100 set as rewardPoint, and doublePointTimes_AD counts both
            // doubles.
            play.Do("LeDouManager.ShowAdOnDoubleScienceTree", "wait 3.5");
            Assert.Equal(1650, PlayerPrfsTools.PlayData.sciencePoint);
            Assert.Equal("科技点翻倍，共获得1000", Play.Get<HintForScienceTreePoint>().txMsg.text);
            Play.Get<QualifyingSettlementController>().rewardPoint = 100;
            play.Do("LeDouManager.ShowAdOnDoubleScienceTree_Qualifying", "wait 3.5");
            Assert.Equal(1750, PlayerPrfsTools.PlayData.sciencePoint);
            Assert.Equal(2, PlayerPrfsTools.PlayData.doublePointTimes_AD);
        }
    }

    [Fact]
    public void OnHookAndTradingRewardsThroughLeDou()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookController hook = Play.Get<OnHookController>();
            play.Do("click OnHookController.btn_mulTime", "LeDouManager.GetOnHookMulTime", "wait 3.5");
            // The multiplier is set to 7200 seconds; the range allows up to two seconds already
            // counted down.
            Assert.InRange(hook.m_OnHookMulTime.MulTimeSurplus, 7198f, 7200f);

            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            // With one Ordinary-managed item, 30 paused seconds pay 100. The double-offline ad
            // then raises the income so that it starts with 2, and only that leading digit is
            // checked.
            hook.m_OnHookOfflineIncome.GetOfflineIncomeForPause(30);
            Assert.Equal("100", Play.CheckPoint.income);
            play.Do("LeDouManager.GetDoubleOfflineIncome", "wait 3.5");
            Assert.StartsWith("2", Play.CheckPoint.income);

            Play.CheckPoint.income = "0";
            // The target-time ad pays about an hour of income, roughly 12000 for this one item,
            // and starts a 900 second cooldown. The speed-up ad clears that cooldown and counts
            // one use in OnHookSpeedUpTime, and the cleared value survives Restart.
            play.Do("OnHookTargetTimeIncome.ShowTab", "LeDouManager.GetOnHookTargetTimeIncome", "wait 3.5");
            Assert.InRange(long.Parse(Play.CheckPoint.income), 12000, 12020);
            Assert.InRange(hook.m_OnHookTargetTimeIncome.TimeSurplus, 890f, 900f);
            play.Do("OnHookTargetTimeIncome.ShowTab", "LeDouManager.GetOnHookTargetTimeIncomeSpeedUp", "wait 3.5");
            Assert.Equal(0f, hook.m_OnHookTargetTimeIncome.TimeSurplus);
            Assert.Equal(1, PlayerPrfsTools.PlayData.OnHookSpeedUpTime);
            play.Restart();
            play.EnterOnHook();
            Assert.Equal(0f, Play.Get<OnHookController>().m_OnHookTargetTimeIncome.TimeSurplus);

            play.Do("click OnHookController.btnClose", "UIController.OnClickBeginGame");
            Player p = Play.Player;
            // The pack-room ad adds 10 slots, taking the count to 110.
            play.Do("PackControl.OnClickBuyPackRoom", "LeDouManager.ShowAdOnGetPackRoom", "wait 3.5");
            Assert.Equal(110, p.item_MaxCount);
            p.money = 100000;
            play.Do("Item_Shop#7.OnClick", "ShopController.buyCount_Slider = 10", "ShopController.OnClickBuy");
            int price = GameDataController.itemDatas[6].GetCurrentPrice();
            long before = p.money;
            // Ten units of item 7 (itemDatas index 6) are sold at double price. The button is
            // pressed twice before the wait, yet the money rises by a single doubled sale: 10 ×
            // price × 2.
            play.Do("Item_Pack.OnClick", "SealController.OnClickSealDoublePrice", "SealController.OnClickSealDoublePrice", "wait 3.5");
            Assert.Equal(before + 10 * price * 2, p.money);
        }
    }

    [Fact]
    public void EntrustNeedsMoreLightThenResetsWithTheBonusKept()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookController hook = Play.Get<OnHookController>();
            OnHookEntrustIn entrust = Play.Get<OnHookEntrustIn>();
            // Requiring two millionaire managers first gives a 0/2 manager line, a gray default
            // button and a refusal for too little light.
            GameDataController.listOnHookCheckPoints[0].oriData.costMillionaire = 2;
            GameDataController._instance.tag_TestIOS = true;
            List<string> output = play.Do("OnHookEntrustIn.ShowEntrustTab");
            Assert.Equal("<color=#FD8686>百万富翁经理 0/2</color>", entrust.txEntrustAsk_manager.text);
            Assert.Same(entrust.mt_Gray, entrust.imgDefault.material);
            Assert.Contains("MainHintController.txHint: 光辉值提升不足，还不能委托", play.Do("OnHookEntrustIn.EntrustIn_Default"));

            play.Do("OnHookItem#1.Unlock");
            // Raising the income figures and setting the first item to level 30 lifts the light to
            // 3. That clears the gray material and shows the light sprite, but the entrust is
            // still refused for too few managers.
            Play.CheckPoint.income = "5000";
            Play.CheckPoint.AllIncome = "90000";
            Play.CheckPoint.listItemSaveData[0].curLv = 30;
            play.Do("click OnHookController.btnClose", "OnHookController.ShowOnHookSystem", "OnHookEntrustIn.ShowEntrustTab");
            Assert.Equal("3", entrust.txLastLight.text);
            Assert.Null(entrust.imgDefault.material);
            Assert.Same(entrust.spLightEntrust, hook.img_entrust.sprite);
            Assert.Contains("MainHintController.txHint: 经理名额不足，还不能委托", play.Do("OnHookEntrustIn.EntrustIn_Default"));
            Assert.False(entrust.objDefaultAsk.activeSelf);
            LocalSelfJsonData tokens = PlayerPrfsTools.PlayData;
            // Once the tokens cover the two managers, the line reads 2/2, and the default entrust
            // shows objDefaultAsk.
            tokens.costMillionaire = 1;
            tokens.multimillionaireTime = 2;
            PlayerPrfsTools.Instance.SaveUserData(tokens);
            play.Do("OnHookEntrustIn.ShowEntrustTab");
            Assert.Equal("<color=#437C1C>百万富翁经理 2/2</color>", entrust.txEntrustAsk_manager.text);
            play.Do("OnHookEntrustIn.EntrustIn_Default");
            Assert.True(entrust.objDefaultAsk.activeSelf);
            // The reward keeps the light as formerLight 3 and resets the checkpoint: income
            // becomes 0 and the first item is locked again at level 1. AfterEntrust then announces
            // the x4 bonus.
            output = play.Do("OnHookEntrustIn.EntrustInReward_Default");
            Assert.Equal(3, Play.CheckPoint.formerLight);
            Assert.Equal("0", Play.CheckPoint.income);
            Assert.False(Play.CheckPoint.listItemSaveData[0].tag_unlock);
            Assert.Equal(1, Play.CheckPoint.listItemSaveData[0].curLv);
            Assert.Contains("sound: GameSoundController.onHookEntrustSuccess_Sound", output);
            Assert.Contains("animation: OnHookEntrustIn.objAni plays OnHookEntrust", output);
            Assert.Contains("MainHintController.txHint: 委托成功，档位加成变为x4", play.Do("OnHookAniEvent.AfterEntrust"));

            Play.CheckPoint.AllIncome = "250000";
            LocalSelfJsonData data = PlayerPrfsTools.PlayData;
            data.diamond = 12;
            PlayerPrfsTools.Instance.SaveUserData(data);
            // The diamond entrust costs 10 of the 12 diamonds and raises formerLight from 3 to 5,
            // yet AllIncome stays at 250000 instead of being cleared.
            play.Do("OnHookEntrustIn.ShowEntrustTab", "click OnHookEntrustIn.btnDiamond", "OnHookEntrustIn.EntrustIn_Diamond");
            Assert.Equal(2, PlayerPrfsTools.PlayData.diamond);
            Assert.Equal(5, Play.CheckPoint.formerLight);
            Assert.Equal("250000", Play.CheckPoint.AllIncome);
        }
    }

    [Fact]
    public void TargetTimeIncomeNeedsAManagerThenCoolsDown()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            List<string> output = play.Do("click OnHookController.btnTargetTime");
            Assert.Contains("OnHookTargetTimeIncome.txTitle: 可以领取一小时的收益了", output);
            // Without a managed item the hourly income is refused. Once one exists it pays 12000
            // and saves a 900 second cooldown; two seconds later the label shows 00:14:58, that is
            // 898 seconds, and the speed-up button is offered.
            Assert.Contains("MainHintController.txHint: 需要雇佣经理才能获得收益", play.Do("OnHookTargetTimeIncome.GetDefaultMinutesIncome"));
            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            Play.CheckPoint.income = "0";
            play.Do("click OnHookController.btnTargetTime");
            output = play.Do("OnHookTargetTimeIncome.GetDefaultMinutesIncome");
            Assert.Equal("12000", Play.CheckPoint.income);
            Assert.Contains("MainHintController.txHint: 获得收益12000", output);
            Assert.Equal(900f, PlayerPrfsTools.PlayData.onHookADIncomeTimeSurplus);
            output = play.Do("click OnHookController.btnTargetTime", "wait 2");
            Assert.Contains("OnHookTargetTimeIncome.txTargetTimeIncomeSurplus: 冷却剩余：00:14:58", output);
            Assert.True(Play.Get<OnHookTargetTimeIncome>().btnSpeedUp.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PausesShortenTimersOrPayOfflineIncome()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookController hook = Play.Get<OnHookController>();
            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            hook.m_OnHookMulTime.MulTimeSurplus = 1000;
            hook.m_OnHookMulTime.tag_timeOver = false;
            hook.m_OnHookTargetTimeIncome.TimeSurplus = 500;
            // A 100 second pause shortens both running timers by 100, from 1000 to about 900 and
            // from 500 to about 400, within two seconds of slack.
            play.Do("pause", "wait 100", "resume");
            Assert.InRange(hook.m_OnHookMulTime.MulTimeSurplus, 898f, 900f);
            Assert.InRange(hook.m_OnHookTargetTimeIncome.TimeSurplus, 398f, 400f);

            Play.CheckPoint.income = "0";
            // A 600 second pause pays offline income instead: 2000, the same 10 per 3 seconds as
            // the 100 for 30 seconds in the rewards test.
            play.Do("pause", "wait 600", "resume");
            Assert.Equal("2000", Play.CheckPoint.income);

            Play.CheckPoint.income = "0";
            // While the announcement is showing, a pause counts for nothing: no income is paid and
            // time_outside stays 0.
            play.Do("AnnouncementManager.ShowAnnouncement", "pause", "wait 600", "resume");
            Assert.Equal("0", Play.CheckPoint.income);
            Assert.Equal(0, GameDataController.time_outside);
        }
    }
}

public class AdRuleTests
{
    [Fact]
    public void EachRewardActsOnlyOnItsOwnTag()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            Player p = Play.Player;
            OnHookController hook = Play.Get<OnHookController>();
            long money = p.money;
            int rooms = p.item_MaxCount;
            string snapshot = PlayerPrefs.GetString("LocalSelfJsonData");
            ADManager ads = GameDataController._instance.m_ADManager;
            // Every reward callback is called without its ad tag set. None of them may change the
            // cap, money, slots, multiplier, income or the JSON saved in PlayerPrefs.
            ads.m_upltvManager.DelayRetiredByAd();
            ads.m_upltvManager.WatchMovicADReward();
            ads.m_upltvManager.SciencePointADReward();
            ads.m_upltvManager.DoubleSciencePointADReward();
            ads.m_upltvManager.DoubleSciencePointADReward_Qualifying();
            ads.GetDoubleOfflineIncome_Reward();
            ads.GetOnHookMulTime_Reward();
            ads.GetOnHookEntrustKeepLv_Reward();
            ads.GetOnHookTargetTimeIncome_Reward();
            ads.GetOnHookTargetTimeIncomeSpeedUp_Reward();
            ads.GetPackRoomADReward();
            ads.GetSealItemDoublePriceReward();
            Assert.Equal(70, p.year_Max);
            Assert.Equal(money, p.money);
            Assert.Equal(rooms, p.item_MaxCount);
            Assert.Equal(0f, hook.m_OnHookMulTime.MulTimeSurplus);
            Assert.Equal("0", Play.CheckPoint.income);
            Assert.Equal(snapshot, PlayerPrefs.GetString("LocalSelfJsonData"));

            // With tag_getPackRoomAD set, two calls add 10 slots only once, so the first call uses
            // up the tag.
            GameDataController._instance.tag_getPackRoomAD = true;
            ads.GetPackRoomADReward();
            ads.GetPackRoomADReward();
            Assert.Equal(rooms + 10, p.item_MaxCount);
        }
    }

    [Fact]
    public void AVideoClosedEarlyPaysNothingThenOrWithTheNextAd()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 100000;
            play.Do("Item_Shop#7.OnClick", "ShopController.buyCount_Slider = 10", "ShopController.OnClickBuy");
            int price = GameDataController.itemDatas[6].GetCurrentPrice();
            long money = p.money;
            // With watchedToEnd false, both cinema ads and the seal double pay nothing, and
            // movieTime stays at its starting 5. The flag is static, so it is reset in finally.
            AdStandIn.watchedToEnd = false;
            try
            {
                play.Do("LeDouManager.ShowAdOnPaymentCinema", "wait 3.5", "upltvManager.ShowAdOnPaymentCinema", "wait 3.5");
                play.Do("Item_Pack.OnClick", "SealController.OnClickSealDoublePrice", "wait 3.5");
            }
            finally
            {
                AdStandIn.watchedToEnd = true;
            }
            Assert.Equal(money, p.money);
            Assert.Equal(5, GameDataController.movieTime);
            // Once full viewing returns, the retire ads each add 5 (70 to 80) and the money is
            // unchanged, so no cinema reward was left pending. The seal double, pressed again,
            // then pays 10 × price × 2.
            play.Do("upltvManager.ShowRetireADAtOnce", "wait 3.5", "LeDouManager.ShowRetireADAtOnce", "wait 3.5");
            Assert.Equal(80, p.year_Max);
            Assert.Equal(money, p.money);
            play.Do("SealController.OnClickSealDoublePrice", "wait 3.5");
            Assert.Equal(money + 10 * price * 2, p.money);
        }
    }

    /// <summary>
    /// Money starts at 0, so the 1% bonus is 0 and the player ends with the bare base: 20000 at 8,
    /// 15000 at 9, 10000 at 10, and nothing at 11.
    /// </summary>
    [Theory]
    [InlineData(8, 20000)]
    [InlineData(9, 15000)]
    [InlineData(10, 10000)]
    [InlineData(11, 0)]
    public void CinemaBaseDependsOnTheCountLeft(int count, long baseMoney)
    {
        using (Play play = new Play())
        {
            play.Begin();
            Play.Player.money = 0;
            GameDataController.movieTime = count;
            GameDataController._instance.tag_movieAD = true;
            GameDataController._instance.m_ADManager.m_upltvManager.WatchMovicADReward();
            Assert.Equal(baseMoney, Play.Player.money);
        }
    }

    [Fact]
    public void TheTokenChainPaysFromEachTierInTurn()
    {
        LocalSelfJsonData data = new LocalSelfJsonData();
        data.millionaireTime = 3;
        data.m_OnHookManagerState.Millionaire = 1;
        data.multimillionaireTime = 2;
        data.oneHundredMillion = 1;
        OnHookCalManagerCost billion = new OnHookCalManagerCost { type = OnHookManager_Type.Billionaire };
        OnHookCalManagerCost multi = new OnHookCalManagerCost { type = OnHookManager_Type.Multimillionaire, nextCal = billion };
        OnHookCalManagerCost million = new OnHookCalManagerCost { type = OnHookManager_Type.Millionaire, nextCal = multi };
        // Each tier pays what it has and passes the rest to nextCal. Millionaire has 3 minus the 1
        // in m_OnHookManagerState, so Cal(4) takes 2 from it and the other 2 from multi. Cal(9)
        // drains every tier for 2 + 2 + 1. With costMillionaire 3 the millionaire tier has
        // nothing, so Cal(2) falls wholly to multi.
        million.Init(data);
        million.Cal(4);
        Assert.Equal(new[] { 2, 2, 0 }, new[] { million.factCost, multi.factCost, billion.factCost });
        million.Init(data);
        million.Cal(9);
        Assert.Equal(2 + 2 + 1, million.factCost + multi.factCost + billion.factCost);
        data.costMillionaire = 3;
        million.Init(data);
        million.Cal(2);
        Assert.Equal(new[] { 0, 2, 0 }, new[] { million.factCost, multi.factCost, billion.factCost });
    }

    [Fact]
    public void TargetTimePaysEveryWholeCycleOfTheManagedItems()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            OnHookTargetTimeIncome target = Play.Get<OnHookTargetTimeIncome>();
            OnHookItem item = Play.Get<OnHookItem>();
            item.saveData.curLv = 3;
            // At curLv 3 over 100 seconds the result is (100 / 3, rounded to 33) × 30. Over an
            // hour, CalIncome gives (3600 / 3 = 1200) × 30.
            Assert.Equal(Convert.ToInt32(100f / 3f) * 30d, target.CalItemIncome(item, 100f));
            Assert.Equal(1200d * 30d, target.CalIncome(3600f));
        }
    }

    [Fact]
    public void PausesAreIgnoredBeforeTheModeStartsAndDuringTheGuide()
    {
        using (Play play = new Play())
        {
            // A pause before on-hook mode is entered records no outside time. After
            // EnterOnHook(true), a 100 second pause leaves the multiplier near 1000 and
            // tag_outside false.
            play.Do("pause", "wait 600", "resume");
            Assert.Equal(0, GameDataController.time_outside);
            play.EnterOnHook(true);
            OnHookController hook = Play.Get<OnHookController>();
            hook.m_OnHookMulTime.MulTimeSurplus = 1000;
            hook.m_OnHookMulTime.tag_timeOver = false;
            play.Do("pause", "wait 100", "resume");
            Assert.InRange(hook.m_OnHookMulTime.MulTimeSurplus, 998f, 1000f);
            Assert.False(GameDataController.tag_outside);
        }
    }
}
