/*
 * Builds the later panels under the Game screen: the family-influence panel with three items, the
 * heirloom panel and its store, a guide for each, a ball team with its introduction, and four
 * report tabs. Opener buttons are given their panel with SetActive and true, and close buttons the
 * same with false. Both guides use one field-naming scheme, which GuideParts reads by reflection
 * to arrange their talk box and corner steps. The item buttons use the static sounds field, so
 * BuildSounds must have run before this.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The remaining screens: the family-influence and heirloom guides, the ball team's upgrade mode, the report tabs.</summary>
public static partial class Scene
{
    static void BuildScreens(GameObject game)
    {
        Transform screen = game.transform;

        // Family influence: a button opens the panel of its items; the guide points at both.
        GameObject family = Obj("FamilyInfluence", screen, false);
        Btn("FamilyInfluence.btnClose", family.transform, "关闭", family, "SetActive", false);
        for (int i = 1; i <= 3; i++)
        {
            FamilyInfluenceItem item = Add<FamilyInfluenceItem>("FamilyInfluenceItem", family.transform);
            Label("FamilyInfluenceItem.name", item.transform, "家族影响力" + i);
            item.btn = Btn("FamilyInfluenceItem.btn", item.transform, "提升", sounds, "PlayOnClickButtonSound");
        }
        FamilyInfluenceGuid familyGuid = Add<FamilyInfluenceGuid>("FamilyInfluenceGuid", screen, false);
        // The opener is a child of the screen, not of the panel, so hiding the panel does not also
        // hide its own opener.
        familyGuid.btn_familyInfluence = Btn("Game.btnFamilyInfluence", screen, "家族影响力", family, "SetActive", true);
        GuideParts(familyGuid);

        // Heirloom: a button opens the heirloom panel, whose store button opens the store.
        GameObject heirloom = Obj("Heirloom", screen, false);
        GameObject store = Obj("HeirloomStore", screen, false);
        Label("HeirloomStore.label", store.transform, "传家宝商店");
        Btn("HeirloomStore.btnClose", store.transform, "关闭", store, "SetActive", false);
        HeirloomGuid heirloomGuid = Add<HeirloomGuid>("HeirloomGuid", screen, false);
        heirloomGuid.btn_heirloom = Btn("Game.btnHeirloom", screen, "传家宝", heirloom, "SetActive", true);
        // The store button is a child of the heirloom panel, so the store opens only from an
        // active heirloom panel; the store itself is a sibling of that panel.
        heirloomGuid.btn_heirloomStore = Btn("Heirloom.btnStore", heirloom.transform, "传家宝商店", store, "SetActive", true);
        GuideParts(heirloomGuid);

        // A ball team hands itself to its introduction, where the upgrade mode is switched.
        BBC_Team_Introduce introduce = Add<BBC_Team_Introduce>("BBC_Team_Introduce", screen, false);
        introduce.objBtnModeChange = Btn("BBC_Team_Introduce.objBtnModeChange", introduce.transform, "切换升级方式", introduce, "ChangeUpgradeMode").gameObject;
        Fill(introduce);
        BBC_BallTeam team = Add<BBC_BallTeam>("BBC_BallTeam", screen);
        // ShowIntroduce dereferences this field, so without it the introduce button would throw;
        // there the team hands itself to the introduction.
        team.m_BBC_Team_Introduce = introduce;
        Btn("BBC_BallTeam.btnIntroduce", team.transform, "球队介绍", team, "ShowIntroduce");

        // The four report tabs.
        TabCtrl_OutLine tabs = Add<TabCtrl_OutLine>("TabCtrl_OutLine", screen);
        Fill(tabs);
        string[] captions = { "财政年鉴", "菱锐青年", "热血健将", "天子门生" };
        for (int i = 0; i < captions.Length; i++)
        {
            // Captions map to enum values starting at 1: index 0 becomes TabType_OutLine 1 and
            // index 3 becomes 4.
            TabType_OutLine type = (TabType_OutLine)(i + 1);
            TabBase_OutLine tab = Add<TabBase_OutLine>("TabBase_OutLine." + type, tabs.transform);
            tab.type = type;
            tab.tx = Label("TabBase_OutLine." + type + ".tx", tab.transform, captions[i]);
            tab.tx.gameObject.AddComponent<Outline>();
            tab.tx.gameObject.AddComponent<Outline>();
            tab.img = tab.gameObject.AddComponent<Image>();
            tab.btn = tab.gameObject.AddComponent<Button>();
            // The content is a child of the tab controller, not of the tab, so activating or
            // hiding a tab's object leaves its content alone; the tab only keeps a reference.
            tab.objRelationCont = Obj("TabBase_OutLine." + type + ".content", tabs.transform);
            Label("TabBase_OutLine." + type + ".content.label", tab.objRelationCont.transform, captions[i] + "的报表");
            tabs.listTabs.Add(tab);
        }
    }

    /// <summary>The talk box and the highlight buttons of a two-step guide (both guides name their parts alike).</summary>
    static void GuideParts(Component guide)
    {
        // The fields read below are dereferenced at once, so they must hold objects by the time
        // Fill returns.
        Fill(guide);
        // Type.GetField with no binding flags finds only public fields, so each guide type needs
        // public fields named objTalk, txTalk, txMainWord and, per corner, objStep_, mask_,
        // btnStep_ and txStep_; if one is missing, GetField returns null and this method throws.
        System.Type t = guide.GetType();
        GameObject box = (GameObject)t.GetField("objTalk").GetValue(guide);
        ((Text)t.GetField("txTalk").GetValue(guide)).transform.SetParent(box.transform, false);
        box.SetActive(false);
        ((Text)t.GetField("txMainWord").GetValue(guide)).gameObject.SetActive(false);
        // The LU and RD corners are handled alike: each step object gets its mask, button and text
        // under it and starts inactive.
        foreach (string corner in new string[] { "LU", "RD" })
        {
            GameObject step = (GameObject)t.GetField("objStep_" + corner).GetValue(guide);
            PutUnder(step, (Component)t.GetField("mask_" + corner).GetValue(guide),
                (Component)t.GetField("btnStep_" + corner).GetValue(guide),
                (Component)t.GetField("txStep_" + corner).GetValue(guide));
            step.SetActive(false);
        }
    }
}
