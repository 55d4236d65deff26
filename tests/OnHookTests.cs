/*
 * Exercises the on-hook idle-income screen through Play commands, with "wait" advancing simulated
 * time. Between commands the tests read and change Play.CheckPoint, the first checkpoint's save
 * data, and PlayerPrfsTools.PlayData, saving PlayData edits through SaveUserData before any
 * command reads them. Restart keeps the prefs file, so saved state carries into the next launch.
 * The job tests follow a player through naming, earning, unlocking, upgrading, managers,
 * multiplier time, the guide and hints, and the rule tests pin costs, cycle speed, number units
 * and level bands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnHookJobTests
{
    [Fact]
    public void EnteringNeedsANameThenStartsTheClockAndLaterPaysOfflineIncome()
    {
        using (Play play = new Play())
        {
            // Without a saved name the on-hook screen stays hidden and the name tab opens instead,
            // and saving the empty name plays the failure sound.
            play.Do("GameLoadingController.EnterGame", "OnHookController.ShowOnHookSystem");
            Assert.False(Play.Obj("OnHookController").activeSelf);
            Assert.True(Play.Obj("GameStrartController.objNameTab").activeSelf);
            Assert.Contains("sound: GameSoundController.click_Failed_Sound", play.Do("GameStrartController.SaveName"));
            play.Do("GameStrartController.inputName = 小明", "GameStrartController.SaveName", "OnHookController.ShowOnHookSystem");
            Assert.True(Play.Obj("OnHookController").activeSelf);
            LocalSelfJsonData data = PlayerPrfsTools.PlayData;
            Assert.True(data.tag_FirstTimeInOnHook);
            Assert.NotEqual(string.Empty, data.onHookFormerTime);
            Assert.False(Play.Get<OnHookOfflineIncome>().objOfflineTab.activeSelf);

            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            play.Restart();
            data = PlayerPrfsTools.PlayData;
            // Moving the stored former time a minute back makes the next entry count one minute
            // away. The expected 200 fits twenty 3-second cycles at 10 each, the rate
            // ItemsEarnByHandThenByManager shows for item 1.
            data.onHookFormerTime = DateTime.Now.AddMinutes(-1).ToString();
            PlayerPrfsTools.Instance.SaveUserData(data);
            List<string> output = play.Do("GameLoadingController.EnterGame", "OnHookController.ShowOnHookSystem");
            Assert.Equal("200", Play.CheckPoint.income);
            Assert.Contains("OnHookOfflineIncome.txOfflineIncome: 200", output);
        }
    }

    [Fact]
    public void ItemsEarnByHandThenByManager()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookItem item = Play.Get<OnHookItem>();
            // The hand button is still hidden 2 s after unlocking and shown by 3.2 s, so one cycle
            // ends in between. Collecting pays 10 and hides the button again.
            play.Do("OnHookItem#1.Unlock", "wait 2");
            Assert.False(item.btn_incomeByHand.gameObject.activeSelf);
            play.Do("wait 1.2");
            Assert.True(item.btn_incomeByHand.gameObject.activeSelf);
            play.Do("OnHookItem#1.ClickToGetIncome", "wait 0.2");
            Assert.Equal("10", Play.CheckPoint.income);
            Assert.False(item.btn_incomeByHand.gameObject.activeSelf);

            // With an Ordinary manager the cycles pay themselves: 6.5 s more adds two payments of
            // 10, taking income from 10 to 30.
            play.Do("OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary", "wait 6.5");
            Assert.Equal("30", Play.CheckPoint.income);
            // 1234567 shows as 1.234M, so the unit format cuts to three decimals rather than
            // rounding to 1.235.
            Play.CheckPoint.income = "1234567";
            Assert.Contains("OnHookController.txAsset: 1.234M", play.Do("wait 1"));
        }
    }

    [Fact]
    public void UnlockNeedsTheFormerItemAndTheMoney()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            Play.CheckPoint.income = "600";
            // Item 2 stays locked while item 1 is locked, even with 600. Once item 1 is open, 400
            // is not enough and 600 is, leaving 100, so item 2 costs 500. A frame passes after
            // each income change before the unlock is tried.
            play.Do("wait 1", "OnHookItem#2.Unlock");
            Assert.False(Play.CheckPoint.listItemSaveData[1].tag_unlock);
            play.Do("OnHookItem#1.Unlock");
            Play.CheckPoint.income = "400";
            play.Do("wait 1", "OnHookItem#2.Unlock");
            Assert.False(Play.CheckPoint.listItemSaveData[1].tag_unlock);
            Play.CheckPoint.income = "600";
            play.Do("wait 1", "OnHookItem#2.Unlock");
            Assert.True(Play.CheckPoint.listItemSaveData[1].tag_unlock);
            Assert.Equal("100", Play.CheckPoint.income);
            Assert.False(Play.Get<OnHookItem>(2).objlock.activeSelf);
        }
    }

    [Fact]
    public void SteppingAndUpgradingPayTheShownCost()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("OnHookItem#1.Unlock");
            Assert.Contains("OnHookController.txUpgradeStepping: 升级 x10", play.Do("OnHookController.ChangeUpgradeStepping"));
            Play.CheckPoint.income = "100000";
            play.Do("wait 1");
            OnHookItem item = Play.Get<OnHookItem>();
            // At x10 the shown 65000 is what Upgrade charges, taking level 1 to 11 and income from
            // 100000 to 35000. A second try leaves both unchanged, so the next ten levels cost
            // more than 35000.
            Assert.Equal("65000", item.txUpGrade.text);
            play.Do("OnHookItem#1.Upgrade");
            Assert.Equal(11, item.saveData.curLv);
            Assert.Equal("35000", Play.CheckPoint.income);
            Assert.Equal("10", item.txExp.text);
            Assert.Equal("110", item.txEarn.text);
            play.Do("wait 1", "OnHookItem#1.Upgrade");
            Assert.Equal(11, item.saveData.curLv);
            Assert.Equal("35000", Play.CheckPoint.income);
        }
    }

    [Fact]
    public void ManagersComeFromFreeTokens()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1");
            OnHookManagerSelect select = Play.Get<OnHookManagerSelect>();
            Assert.False(select.objMillionaire.activeSelf);
            Assert.Contains("OnHookManagerSelect.btnMillionaire cannot be clicked now", play.Do("OnHookManagerSelect.ChooseManager Millionaire"));
            Assert.False(Play.CheckPoint.listItemSaveData[0].tag_hasManager);

            play.Do("OnHookManagerSelect.Close");
            // Money of 2000000 passed through RecordByTotalMoney yields one Millionaire token,
            // shown as x1. Choosing it sets the manager icon and records 1 under Millionaire in
            // the saved state, and 3.5 s later one cycle of 10 has paid itself.
            Play.Player.money = 2000000;
            Play.Player.RecordByTotalMoney();
            play.Do("OnHookItem#1.ShowManagerSelectTable 1");
            Assert.True(select.objMillionaire.activeSelf);
            Assert.Equal("x1", select.txMillionaire.text);
            play.Do("OnHookManagerSelect.ChooseManager Millionaire");
            OnHookItem item = Play.Get<OnHookItem>();
            Assert.Same(item.spMan_Millionaire, item.iconManager1.sprite);
            Assert.True(item.saveData.tag_hasManager);
            Assert.Equal(1, PlayerPrfsTools.PlayData.m_OnHookManagerState.Millionaire);
            play.Do("wait 3.5");
            Assert.Equal("10", Play.CheckPoint.income);
        }
    }

    [Fact]
    public void MultiplierTimeCostsDiamondsAndIsCapped()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookController hook = Play.Get<OnHookController>();
            OnHookMulTime mul = hook.m_OnHookMulTime;
            play.Do("click OnHookController.btn_mulTime", "click OnHookMulTime.btnDiamond");
            List<string> output = play.Do("OnHookMulTime.AddMulTime_Diamond");
            Assert.Contains("MainHintController.txHint: 钻石不足", output);
            Assert.Equal(0f, mul.MulTimeSurplus);

            LocalSelfJsonData data = PlayerPrfsTools.PlayData;
            data.diamond = 30;
            PlayerPrfsTools.Instance.SaveUserData(data);
            play.Do("click OnHookMulTime.btnDiamond", "OnHookMulTime.AddMulTime_Diamond");
            // Each purchase adds 7200 s (2 h) for 10 diamonds, taking 30 down to 20. Two more
            // purchases stop at 14400 s, the 4 h cap, and the icon moves from low to high.
            Assert.Equal(7200f, mul.MulTimeSurplus);
            Assert.Equal(20, PlayerPrfsTools.PlayData.diamond);
            Assert.Same(hook.spPowerLow, hook.imgMulTime.sprite);
            play.Do("click OnHookMulTime.btnDiamond", "OnHookMulTime.AddMulTime_Diamond", "click OnHookMulTime.btnDiamond", "OnHookMulTime.AddMulTime_Diamond");
            Assert.Equal(14400f, mul.MulTimeSurplus);
            Assert.Same(hook.spPowerHigh, hook.imgMulTime.sprite);

            // The surplus counts down with simulated time, so 3 s leaves about 14397. From 1 s, a
            // 2 s wait ends it, setting tag_timeOver and the empty icon.
            play.Do("wait 3");
            Assert.InRange(mul.MulTimeSurplus, 14396f, 14398f);
            mul.MulTimeSurplus = 1;
            play.Do("wait 2");
            Assert.True(mul.tag_timeOver);
            Assert.Same(hook.spPowerEmpty, hook.imgMulTime.sprite);
            play.Do("OnHookMulTime.Close");
            Assert.False(mul.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheGuideWalksThroughItsFifteenStepsOnTheRealButtons()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook(true);
            OnHookGuid guid = Play.Get<OnHookGuid>();
            OnHookItem item = Play.Get<OnHookItem>();
            Assert.False(Play.Obj("GameStrartController.btnStoreTalent").GetComponent<Button>().interactable);
            Assert.True(guid.objTalk.activeSelf);
            play.Do("OnHookGuid.CloseTalk");
            // The guide's highlight shares the real button's onClick event object, so clicking the
            // highlight first unlocks item 1 and then opens the manager table with its close
            // button disabled.
            Assert.Same(item.btn_unlock.onClick, guid.btnStep_LU.onClick);
            play.Do("click OnHookGuid.btnStep_LU");
            Assert.True(item.saveData.tag_unlock);
            play.Do("click OnHookGuid.btnStep_LU");
            Assert.True(Play.Get<OnHookManagerSelect>().objTable.activeSelf);
            Assert.False(Play.Get<OnHookManagerSelect>().btnClose.interactable);
            play.Do("OnHookManagerSelect.ChooseManager Ordinary", "OnHookGuid.CloseTalk", "OnHookGuid.CloseTalk");
            for (int i = 7; i <= 10; i++)
            {
                Assert.Equal((OnHookGuidStep)i, PlayerPrfsTools.PlayData.m_OnHookGuidStep);
                play.Do("OnHookItem#1.Upgrade");
            }
            play.Do("OnHookGuid.CloseTalk", "OnHookItem#2.Unlock", "OnHookGuid.CloseTalk");
            // The last highlight shares the multiplier-time button. Opening it shows the rule text
            // (2 h per purchase, 4 h at most), and closing it ends the guide: the flag is saved,
            // the overlay hides and the talent store button works again.
            Assert.Same(Play.Get<OnHookController>().btn_mulTime.onClick, guid.btnStep_LD.onClick);
            play.Do("click OnHookController.btn_mulTime");
            Assert.True(guid.txMainWord.gameObject.activeSelf);
            Assert.Equal("每次购买增加2小时，收益时间之和最多为4小时。", guid.txMainWord.text);
            play.Do("OnHookMulTime.Close");
            Assert.True(PlayerPrfsTools.PlayData.tag_onHookGuid);
            Assert.False(Play.Get<OnHookController>().tag_showGuid);
            Assert.False(guid.objGuid.activeSelf);
            Assert.True(Play.Obj("GameStrartController.btnStoreTalent").GetComponent<Button>().interactable);
            // After the guide, the upgrade button keeps a single persistent call, and invoking it
            // still moves the stored step one past Step15.
            Assert.Single(item.btn_upgrade.onClick.persistentCalls);
            item.btn_upgrade.onClick.Invoke();
            Assert.Equal(OnHookGuidStep.Step15 + 1, PlayerPrfsTools.PlayData.m_OnHookGuidStep);
        }
    }

    [Fact]
    public void HintsHideAfterTheirTimeAndTheExplanationUsesPlainCommas()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            OnHookHint hint = Play.Get<OnHookHint>();
            play.Do("OnHookHint.SetContent 收益翻倍 onhook_item_102", "OnHookHint.ShowHint");
            // The hint shows the given text and sprite and is hidden again 2.6 s later. The
            // explanation is expected to use an ASCII comma after its opening clause.
            Assert.True(hint.bg.activeSelf);
            Assert.Equal("onhook_item_102", hint.icon.sprite.name);
            Assert.Equal("收益翻倍", hint.txHint.text);
            play.Do("wait 2.6");
            Assert.False(hint.bg.activeSelf);
            List<string> output = play.Do("click OnHookController.btnExplain");
            Assert.Contains(output, line => line.StartsWith("WriteOnHookExplain.txContent: 挂机模式说明：解锁产业后,每过"));
        }
    }
}

public class OnHookRuleTests
{
    [Fact]
    public void UpgradeCostForEachStepping()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("OnHookItem#1.Unlock");
            // At level 4 the cost is read after a frame and then the stepping changes. The first
            // three values match x1, x10 and x100, and the last two show 5000 again.
            Play.Get<OnHookItem>().saveData.curLv = 4;
            string[] costs = { "5000", "95000", "5450000", "5000", "5000" };
            for (int i = 0; i < costs.Length; i++)
            {
                play.Do("wait 1");
                Assert.Equal(Play.Get<OnHookController>().translateNumFormat(costs[i]), Play.Get<OnHookItem>().txUpGrade.text);
                play.Do("OnHookController.ChangeUpgradeStepping");
            }
        }
    }

    [Fact]
    public void EveryTenLevelsSpeedTheCycleUpByTheSameStepAtEachLaunch()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            play.Do("OnHookItem#1.Unlock", "OnHookItem#1.ShowManagerSelectTable 1", "OnHookManagerSelect.ChooseManager Ordinary");
            // Level 33 is saved through WriteOnHookCheckPointData so it survives Restart. Both
            // launches must give 3/1.6 = 1.875 s, which fits a 3 s base divided by 1 + 0.2 for
            // each full ten levels, applied once and not again per launch.
            Play.CheckPoint.listItemSaveData[0].curLv = 33;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData();
            for (int launch = 0; launch < 2; launch++)
            {
                play.Restart();
                play.EnterOnHook();
                Assert.Equal(3f / 1.6f, Play.Get<OnHookItem>().GetCountDown(), 3);
            }
        }
    }

    [Fact]
    public void AStageWithOneSavedItemIsSetUp()
    {
        using (Play play = new Play())
        {
            // Only the first saved item is kept; entering must print no "error:" line, and that
            // item must still unlock.
            Play.CheckPoint.listItemSaveData.RemoveRange(1, Play.CheckPoint.listItemSaveData.Count - 1);
            Assert.DoesNotContain(play.EnterOnHook(), line => line.StartsWith("error:"));
            play.Do("OnHookItem#1.Unlock");
            Assert.True(Play.CheckPoint.listItemSaveData[0].tag_unlock);
        }
    }

    /// <summary>
    /// The amounts are passed as strings, and the last is far past the range of long. Below 1000000
    /// the digits are shown as they are; larger values are cut to three decimals, so 2345678901
    /// becomes 2.345B.
    /// </summary>
    [Theory]
    [InlineData("999999", "999999")]
    [InlineData("1000000", "1.000M")]
    [InlineData("2345678901", "2.345B")]
    [InlineData("3000000000000", "3.000T")]
    [InlineData("1500000000000000", "1.500a")]
    [InlineData("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000", "1.000z")]
    public void NumbersGetTheirUnit(string number, string shown)
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            Assert.Equal(shown, Play.Get<OnHookController>().translateNumFormat(number));
        }
    }

    [Fact]
    public void LevelBandsAreLinkedAndFollowTheLevel()
    {
        using (Play play = new Play())
        {
            play.EnterOnHook();
            List<OnHookItemLvData> bands = GameDataController.listOnHookItemLvData;
            Assert.Null(bands[0].formerLvData);
            Assert.Same(bands[1], bands[0].nextLvData);
            Assert.Null(bands[bands.Count - 1].nextLvData);
            play.Do("OnHookItem#1.Unlock");
            Play.CheckPoint.income = "100000000";
            // Two presses reach x100, so one Upgrade takes item 1 from level 1 to 101. The item
            // then sits in band index 3, and the exp slider's max comes from band index 4's Lv.
            play.Do("OnHookController.ChangeUpgradeStepping", "OnHookController.ChangeUpgradeStepping", "wait 1", "OnHookItem#1.Upgrade");
            OnHookItem item = Play.Get<OnHookItem>();
            Assert.Equal(101, item.saveData.curLv);
            Assert.Same(bands[3], item.curlvData);
            Assert.Equal(1f, item.sdExp.value);
            Assert.Equal(bands[4].Lv, item.sdExp.maxValue);
        }
    }
}
