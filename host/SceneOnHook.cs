/*
 * Builds the idle on-hook screen. It adds the controllers that GameDataController points at, the
 * inactive OnHookController with its prefabs, and the offline-income, manager-select, extra-time,
 * guide, hint and explanation panels. BuildOnHook saves the game object in gameScreen, and
 * BuildNameAndStore reads it, so BuildNameAndStore must run later. BuildAds reads the
 * QualifyingController and the hook's panels set here. The hook's own remaining fields are filled
 * at the end of BuildAds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The idle "on-hook" screen, its prefabs, the guide, and the name and store parts of the main screen.</summary>
public static partial class Scene
{
    /// <summary>
    /// Set by BuildOnHook and read by BuildNameAndStore.
    /// </summary>
    static Transform gameScreen;

    static void BuildOnHook(GameObject game)
    {
        gameScreen = game.transform;
        GameDataController data = game.GetComponentInChildren<GameDataController>(true);
        // Both controllers are stored on GameDataController here; BuildAds later reads
        // m_QualifyingController.
        data.m_IconGatherController = Add<IconGatherController>("IconGatherController", game.transform);
        data.m_QualifyingController = Add<QualifyingController>("QualifyingController", game.transform);

        MainHintController hint = Add<MainHintController>("MainHintController", game.transform);
        Fill(hint);
        hint.objHint.SetActive(false);
        Btn("MainHintController.btnClose", hint.objHint.transform, "知道了", hint, "CloseHint");

        // The hook screen starts hidden. The Game.btnOnHook button opens it through
        // ShowOnHookSystem, and btnClose hides it again.
        OnHookController hook = Add<OnHookController>("OnHookController", game.transform, false);
        data.m_OnHookController = hook;
        Btn("Game.btnOnHook", game.transform, "挂机", hook, "ShowOnHookSystem");
        Btn("OnHookController.btnClose", hook.transform, "返回", hook.gameObject, "SetActive", false);
        Btn("OnHookController.btnStepping", hook.transform, "切换升级步长", hook, "ChangeUpgradeStepping");
        // The calculator parent sits under the game object, not the hook, so it stays active while
        // the hook screen is hidden.
        hook.tfItemCalculator = Obj("OnHookCalculators", game.transform).transform;
        // These four templates sit under the prefab root, so they never appear among the scene's
        // live objects.
        hook.objItemPre = OnHookItemPrefab();
        hook.objItemCalculatorPre = Prefab("OnHookItemCalculator");
        hook.objItemCalculatorPre.AddComponent<OnHookItemCalculator>();
        hook.objOfflineCalculatorPre = Prefab("OnHookOfflineCalculator");
        hook.objOfflineCalculatorPre.AddComponent<OnHookOfflineCalculator>();
        hook.objUpdateUIPre = Prefab("OnHookUpdateUI");
        hook.objUpdateUIPre.AddComponent<OnHookUpdateUI>();

        OnHookOfflineIncome offline = Add<OnHookOfflineIncome>("OnHookOfflineIncome", hook.transform);
        offline.m_OnHookController = hook;
        Fill(offline);
        // The tab starts hidden, and its time and income labels are moved inside it so they hide
        // with it.
        offline.objOfflineTab.SetActive(false);
        offline.txOfflineTime.transform.SetParent(offline.objOfflineTab.transform, false);
        offline.txOfflineIncome.transform.SetParent(offline.objOfflineTab.transform, false);
        Btn("OnHookOfflineIncome.btnClose", offline.objOfflineTab.transform, "领取", offline, "Close");
        hook.m_OnHookOfflineIncome = offline;

        OnHookManagerSelect select = Add<OnHookManagerSelect>("OnHookManagerSelect", hook.transform);
        select.m_OnHookController = hook;
        select.objTable = Obj("OnHookManagerSelect.objTable", select.transform);
        Transform table = select.objTable.transform;
        select.btnClose = Btn("OnHookManagerSelect.btnClose", table, "关闭", select, "Close");
        // The enum value is stored as the click's argument, so ChooseManager receives
        // OnHookManager_Type.Ordinary.
        Btn("OnHookManagerSelect.btnOrdinary", table, "普通经理", select, "ChooseManager", OnHookManager_Type.Ordinary);
        // The other three choices pass their kind through Enum.Parse, so each name must match an
        // OnHookManager_Type member exactly.
        select.objMillionaire = ManagerChoice(select, "Millionaire", "百万富翁经理", out select.txMillionaire);
        select.objMultimillionaire = ManagerChoice(select, "Multimillionaire", "千万富翁经理", out select.txMultimillionaire);
        select.objBillionaire = ManagerChoice(select, "Billionaire", "亿万富翁经理", out select.txBillionaire);
        hook.m_OnHookManagerSelect = select;

        OnHookMulTime mulTime = Add<OnHookMulTime>("OnHookMulTime", hook.transform, false);
        mulTime.m_OnHookController = hook;
        // The bar's maximum is in seconds: if onHookMulTimeMaxHours were 2, it would be 2 × 3600 =
        // 7200. It is set before Fill, so Fill keeps it.
        mulTime.sdSurplusTime = Bar("OnHookMulTime.sdSurplusTime", mulTime.transform, OnHookMulTimeMaxSeconds());
        Fill(mulTime);
        // The diamond question starts hidden; btnDiamond, made by Fill, shows it, and its cancel
        // button hides it again.
        mulTime.objCostDiamondAskTab.SetActive(false);
        mulTime.btnDiamond.onClick.AddPersistentListener(mulTime.objCostDiamondAskTab, "SetActive", true);
        Label("OnHookMulTime.btnDiamond.label", mulTime.btnDiamond.transform, "10钻石购买2小时");
        Btn("OnHookMulTime.btnDiamondOK", mulTime.objCostDiamondAskTab.transform, "确定花费10钻石", mulTime, "AddMulTime_Diamond");
        Btn("OnHookMulTime.btnDiamondCancel", mulTime.objCostDiamondAskTab.transform, "取消", mulTime.objCostDiamondAskTab, "SetActive", false);
        Btn("OnHookMulTime.btnClose", mulTime.transform, "关闭", mulTime, "Close");
        hook.m_OnHookMulTime = mulTime;
        hook.btn_mulTime = Btn("OnHookController.btn_mulTime", hook.transform, "收益时间", mulTime.gameObject, "SetActive", true);

        OnHookGuid guid = Add<OnHookGuid>("OnHookGuid", hook.transform, false);
        guid.m_OnHookController = hook;
        guid.m_OnHookManagerSelect = select;
        Fill(guid);
        // The talk box, the four step groups and the main text all start hidden.
        foreach (GameObject step in new GameObject[] { guid.objTalk, guid.objStep_LU, guid.objStep_LD, guid.objStep_RU, guid.objStep_RD, guid.txMainWord.gameObject })
        {
            step.SetActive(false);
        }
        guid.txTalk.transform.SetParent(guid.objTalk.transform, false);
        Btn("OnHookGuid.btnCloseTalk", guid.objTalk.transform, "继续", guid, "CloseTalk");
        // Each step's mask, button and text move under the step object, so showing one corner step
        // shows its three parts together.
        PutUnder(guid.objStep_LU, guid.mask_LU, guid.btnStep_LU, guid.txStep_LU);
        PutUnder(guid.objStep_LD, guid.mask_LD, guid.btnStep_LD, guid.txStep_LD);
        PutUnder(guid.objStep_RU, guid.mask_RU, guid.btnStep_RU, guid.txStep_RU);
        PutUnder(guid.objStep_RD, guid.mask_RD, guid.btnStep_RD, guid.txStep_RD);
        hook.m_OnHookGuid = guid;

        OnHookHint hookHint = Add<OnHookHint>("OnHookHint", hook.transform);
        Fill(hookHint);
        // The hint background starts hidden, and the icon and text move under it.
        hookHint.bg.SetActive(false);
        hookHint.icon.transform.SetParent(hookHint.bg.transform, false);
        hookHint.txHint.transform.SetParent(hookHint.bg.transform, false);

        WriteOnHookExplain explain = Add<WriteOnHookExplain>("WriteOnHookExplain", hook.transform, false);
        Fill(explain);
        Btn("OnHookController.btnExplain", hook.transform, "说明", explain.gameObject, "SetActive", true);
        Btn("WriteOnHookExplain.btnClose", explain.transform, "关闭", explain.gameObject, "SetActive", false);
    }

    /// <summary>
    /// Converts the hour limit to the seconds that the time bar counts.
    /// </summary>
    static float OnHookMulTimeMaxSeconds()
    {
        return GameDataController.onHookMulTimeMaxHours * 3600f;
    }

    static void PutUnder(GameObject step, Component mask, Component button, Component text)
    {
        mask.transform.SetParent(step.transform, false);
        button.transform.SetParent(step.transform, false);
        text.transform.SetParent(step.transform, false);
    }

    /// <summary>
    /// Builds one manager choice: a container, a button whose argument is the enum value named by
    /// kind, and a count label. The label goes back through count, and the container is returned
    /// for the caller to store.
    /// </summary>
    static GameObject ManagerChoice(OnHookManagerSelect select, string kind, string label, out Text count)
    {
        GameObject choice = Obj("OnHookManagerSelect.obj" + kind, select.objTable.transform);
        Btn("OnHookManagerSelect.btn" + kind, choice.transform, label, select, "ChooseManager", System.Enum.Parse(typeof(OnHookManager_Type), kind));
        count = Label("OnHookManagerSelect.tx" + kind, choice.transform);
        return choice;
    }

    static GameObject OnHookItemPrefab()
    {
        GameObject row = Prefab("OnHookItem");
        OnHookItem item = row.AddComponent<OnHookItem>();
        // The lock group holds the unlock background, text and button, so hiding objlock hides all
        // three.
        item.objlock = Obj("OnHookItem.objlock", row.transform);
        item.bgUnlock = Img("OnHookItem.bgUnlock", item.objlock.transform);
        item.txUnlock = Label("OnHookItem.txUnlock", item.objlock.transform);
        item.btn_unlock = Btn("OnHookItem.btn_unlock", item.objlock.transform, "解锁", item, "Unlock");
        item.btn_incomeByHand = Btn("OnHookItem.btn_incomeByHand", row.transform, "收取", item, "ClickToGetIncome");
        // Collecting by hand starts hidden.
        item.btn_incomeByHand.gameObject.SetActive(false);
        item.btn_upgrade = Btn("OnHookItem.btn_upgrade", row.transform, "升级", item, "Upgrade");
        item.listObjManager = new System.Collections.Generic.List<GameObject>();
        Image[] icons = new Image[3];
        // Slots are numbered from 1 to 3, and each button passes its number to
        // ShowManagerSelectTable. listObjManager holds the slots in that order, and icons[i - 1]
        // keeps the icon of slot i.
        for (int i = 1; i <= 3; i++)
        {
            GameObject slot = Obj("OnHookItem.managerSlot" + i, row.transform);
            Button b = Btn("OnHookItem.btn_manager" + i, slot.transform, "经理", item, "ShowManagerSelectTable", i);
            icons[i - 1] = Img("OnHookItem.iconManager" + i, slot.transform);
            item.listObjManager.Add(slot);
            // Only the first slot's button is kept in a field of its own.
            if (i == 1)
            {
                item.btn_manager1 = b;
            }
        }
        item.iconManager1 = icons[0];
        item.iconManager2 = icons[1];
        item.iconManager3 = icons[2];
        // Both bars run from 0 to 1, as fractions.
        item.sdExp = Bar("OnHookItem.sdExp", row.transform, 1f);
        item.sdProgress = Bar("OnHookItem.sdProgress", row.transform, 1f);
        // Fill runs last, so only fields not set above get new objects.
        Fill(item);
        return row;
    }

    /// <summary>The name dialog and the store buttons, which the start controller points at.</summary>
    static void BuildNameAndStore(GameStrartController start)
    {
        // The name dialog starts hidden under the game screen; its confirm button calls SaveName
        // on the start controller.
        start.objNameTab = Obj("GameStrartController.objNameTab", gameScreen, false);
        Label("GameStrartController.objNameTab.label", start.objNameTab.transform, "请输入你的名字");
        start.inputName = Add<InputField>("GameStrartController.inputName", start.objNameTab.transform);
        Btn("GameStrartController.btnSaveName", start.objNameTab.transform, "确定", start, "SaveName");
        start.txDiamond = Label("GameStrartController.txDiamond", gameScreen);
        // The three store buttons get no click target here.
        start.btnStoreTalent = Btn("GameStrartController.btnStoreTalent", gameScreen, "天赋商店", null, null);
        start.btnStoreDiamond = Btn("GameStrartController.btnStoreDiamond", gameScreen, "钻石商店", null, null);
        start.btnWatchADGetTalent = Btn("GameStrartController.btnWatchADGetTalent", gameScreen, "看广告得天赋", null, null);
        // Registers the start controller on GameDataController, found on the game screen saved by
        // BuildOnHook.
        gameScreen.GetComponentInChildren<GameDataController>(true).m_GameStrartController = start;
    }
}
