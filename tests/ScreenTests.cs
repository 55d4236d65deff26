/*
 * Exercises two step guides, the team upgrade-mode toggle and the outline tabs through Play
 * commands. Each guide highlight shares the onClick event object of the real button it covers, so
 * clicking either runs the same listeners, and progress is read from curStep. Tabs switch through
 * TabCtrl_OutLine.OnClickTab, and a tab's HideCondition can keep it current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuideTests
{
    [Fact]
    public void TheFamilyInfluenceGuideRunsTheRealButtonsThenCloses()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            FamilyInfluenceGuid guid = Play.Get<FamilyInfluenceGuid>();
            // Clicking the highlight opens FamilyInfluence and moves to Step2, whose highlight
            // shares the first influence item's button. That click plays the sound, hides the
            // guide and leaves curStep at 3, and later clicks leave it there.
            Assert.Contains("FamilyInfluenceGuid.txStep_RD: 点击这里，查看家族影响力。", play.Do("FamilyInfluenceGuid.ActGuid"));
            Assert.Same(guid.btn_familyInfluence.onClick, guid.btnStep_RD.onClick);
            play.Do("click FamilyInfluenceGuid.btnStep_RD");
            Assert.True(Play.Obj("FamilyInfluence").activeSelf);
            Assert.Equal(GuidStep.Step2, guid.curStep);
            Button first = GameDataController.FamilyInfluenceItem_Data[0].btn;
            Assert.Same(first.onClick, guid.btnStep_LU.onClick);
            Assert.Contains("sound: GameSoundController.click_Sound", play.Do("click FamilyInfluenceGuid.btnStep_LU"));
            Assert.False(guid.gameObject.activeSelf);
            Assert.Equal(3, (int)guid.curStep);
            play.Do("click Game.btnFamilyInfluence");
            Assert.Equal(3, (int)guid.curStep);
        }
    }

    [Fact]
    public void TheHeirloomGuideAdvancesByCloseTalkAndByItsHighlight()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame", "HeirloomGuid.ActGuid");
            HeirloomGuid guid = Play.Get<HeirloomGuid>();
            // CloseTalk moves to the store highlight and hides the right-hand one. After the
            // heirloom button and the highlight are clicked, the store is open and curStep is 3.
            // The store button has no persistent IncreaseStep call, so reopening the store leaves
            // the step unchanged.
            List<string> output = play.Do("HeirloomGuid.CloseTalk");
            Assert.Contains("HeirloomGuid.txStep_LU: 点击这里，进入传家宝商店。", output);
            Assert.False(guid.objStep_RD.activeSelf);
            play.Do("click Game.btnHeirloom", "click HeirloomGuid.btnStep_LU");
            Assert.True(Play.Obj("HeirloomStore").activeSelf);
            Assert.False(guid.gameObject.activeSelf);
            Assert.Equal(3, (int)guid.curStep);
            Assert.Empty(guid.btn_heirloomStore.onClick.persistentCalls.FindAll(c => c.methodName == "IncreaseStep"));
            play.Do("click HeirloomStore.btnClose", "click Heirloom.btnStore");
            Assert.Equal(3, (int)guid.curStep);
        }
    }

    [Theory]
    [InlineData(GuidStep.Step1, "tx_code_FamilyInfluenceGuidStep1")]
    [InlineData(GuidStep.Step2, "tx_code_FamilyInfluenceGuidStep2")]
    public void EachStepReadsItsOwnTextKey(GuidStep step, string key)
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            FamilyInfluenceGuid guid = Play.Get<FamilyInfluenceGuid>();
            // The step is forced before the guide shows, so each step's text is read on its own:
            // Step1 in the right-hand box, Step2 in the left. NotEqual proves the key was looked
            // up and not shown raw.
            guid.curStep = step;
            play.Do("click Game.btnFamilyInfluence", "FamilyInfluenceGuid.ActGuid");
            Text shown = step == GuidStep.Step1 ? guid.txStep_RD : guid.txStep_LU;
            Assert.Equal(LanguageController.GetText(key), shown.text);
            Assert.NotEqual(key, shown.text);
        }
    }
}

public class TeamAndTabTests
{
    [Fact]
    public void ChangingTheUpgradeModeFlipsLabelAndBackgrounds()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame", "BBC_BallTeam.ShowIntroduce");
            BBC_Team_Introduce introduce = Play.Get<BBC_Team_Introduce>();
            Assert.Equal("普通升级", introduce.txUpgrade.text);
            // One call turns continuous upgrade on, relabels the button, plays the sound and gives
            // all five backgrounds the continuous sprite; a second call restores the default.
            List<string> output = play.Do("BBC_Team_Introduce.ChangeUpgradeMode");
            Assert.True(Play.Get<BBC_BallTeam>().tag_continuouslyUpGrade);
            Assert.Contains("BBC_Team_Introduce.txUpgrade: 连续升级", output);
            Assert.Contains("sound: GameSoundController.click_Sound", output);
            foreach (Image bg in new[] { introduce.bgUpgrade1, introduce.bgUpgrade2, introduce.bgUpgrade3, introduce.bgUpgrade4, introduce.bgUpgrade5 })
            {
                Assert.Same(introduce.spUpgradeContinously, bg.sprite);
            }
            play.Do("BBC_Team_Introduce.ChangeUpgradeMode");
            Assert.Same(introduce.spUpgradeDefault, introduce.bgUpgrade5.sprite);
        }
    }

    [Fact]
    public void ClickingATabShowsItsContentHighlightedAndHidesThePrevious()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            TabCtrl_OutLine ctrl = Play.Get<TabCtrl_OutLine>();
            TabBase_OutLine first = ctrl.listTabs[0];
            TabBase_OutLine second = ctrl.listTabs[1];
            Assert.True(first.objRelationCont.activeSelf);
            // The asserts treat the Diamond tab as listTabs[1]. It takes the high sprite and
            // colour and its second Outline turns on, while the first tab's content hides and its
            // first Outline turns off.
            Assert.Contains("TabBase_OutLine.Diamond.content.label: 菱锐青年的报表", play.Do("click TabBase_OutLine.Diamond"));
            Assert.False(first.objRelationCont.activeSelf);
            Assert.Same(ctrl.highSprite, second.img.sprite);
            Assert.Same(ctrl.normalSprite, first.img.sprite);
            Assert.Equal(second.txHighColor, second.tx.color);
            Assert.Equal(first.txNormalColor, first.tx.color);
            Assert.True(second.tx.GetComponents<Outline>()[1].enabled);
            Assert.False(first.tx.GetComponents<Outline>()[0].enabled);
        }
    }

    /// <summary>A tab that may not be left, as a later version's tabs hold one back.</summary>
    class StayingTab : TabBase_OutLine
    {
        public override bool HideCondition(TabBase_OutLine targetTab)
        {
            return false;
        }
    }

    [Fact]
    public void TabConditionsCanKeepTheCurrentTab()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            TabCtrl_OutLine ctrl = Play.Get<TabCtrl_OutLine>();
            TabBase_OutLine other = ctrl.listTabs[1];
            Assert.True(other.ShowCondition(other) && other.HideCondition(ctrl.listTabs[0]));
            // Built by hand with what a click touches: a Text child with two Outline components,
            // since indices 0 and 1 are used, an Image and a content object, all tied to ctrl
            // through SetCtrl.
            GameObject go = new GameObject("staying");
            StayingTab staying = go.AddComponent<StayingTab>();
            GameObject label = new GameObject("tx");
            label.transform.SetParent(go.transform);
            staying.tx = label.AddComponent<Text>();
            label.AddComponent<Outline>();
            label.AddComponent<Outline>();
            staying.img = go.AddComponent<Image>();
            staying.objRelationCont = new GameObject("content");
            staying.SetCtrl(ctrl);
            ctrl.OnClickTab(staying);
            Assert.True(staying.objRelationCont.activeSelf);
            // Because StayingTab's HideCondition refuses, clicking the other tab leaves the
            // staying content shown and the other tab's content hidden.
            ctrl.OnClickTab(other);
            Assert.True(staying.objRelationCont.activeSelf);
            Assert.False(other.objRelationCont.activeSelf);
        }
    }
}
