/*
 * ShowTable records the target slot and item and shows each of the three paid tiers only where
 * free slots remain. ChooseManager rejects None or a tier with no free slot. Otherwise it returns
 * the slot's old manager to its tier, charges the new tier, sets the item's manager type and
 * addition, saves and refreshes the item. During guide step 4, a successful choice also advances
 * the guide. Free slots come from OnHookCalManagerCost built from the save data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 经理选择界面：列出有空闲名额的经理，选中后安排到条目的经理槽
/// 普通经理不需要名额，其余经理的名额来自成为百万、千万、亿万富翁的次数
/// </summary>
public class OnHookManagerSelect : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public GameObject objTable;
    public Button btnClose;
    #region 每种经理的选项和剩余名额
    public GameObject objMillionaire;
    public Text txMillionaire;
    public GameObject objMultimillionaire;
    public Text txMultimillionaire;
    public GameObject objBillionaire;
    public Text txBillionaire;
    #endregion
    // 每种经理带来的家族加成，顺序同OnHookManager_Type
    public long[] managerAddition = { 0, 1, 10, 100, 1000 };

    /// <summary>
    /// Set by ShowTable and read by ChooseManager, so ShowTable has to run first.
    /// </summary>
    private int curSlot;
    private OnHookItem curItem;

    public void Init()
    {
        objTable.SetActive(false);
    }

    /// <summary>
    /// 显示经理选择列表
    /// </summary>
    public void ShowTable(int slot, OnHookItem item)
    {
        curSlot = slot;
        curItem = item;
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        ShowChoice(objMillionaire, txMillionaire, GetFree(playData, OnHookManager_Type.Millionaire));
        ShowChoice(objMultimillionaire, txMultimillionaire, GetFree(playData, OnHookManager_Type.Multimillionaire));
        ShowChoice(objBillionaire, txBillionaire, GetFree(playData, OnHookManager_Type.Billionaire));
        objTable.SetActive(true);
    }

    private void ShowChoice(GameObject objChoice, Text txChoice, int free)
    {
        // A tier with no free slot is hidden, e.g. a free count of 0 hides it; the count text is
        // set either way.
        objChoice.SetActive(free > 0);
        txChoice.text = "x" + free;
    }

    /// <summary>
    /// 空闲名额，与委托时计算经理消耗的算法相同；普通经理不需要名额
    /// </summary>
    public int GetFree(LocalSelfJsonData playData, OnHookManager_Type type)
    {
        if (type == OnHookManager_Type.Ordinary)
        {
            // Ordinary managers always report one free slot, so they always pass the check in
            // ChooseManager.
            return 1;
        }
        OnHookCalManagerCost cal = new OnHookCalManagerCost();
        cal.type = type;
        cal.Init(playData);
        return cal.surplus;
    }

    /// <summary>
    /// 选择经理，原来槽里的经理名额归还
    /// </summary>
    public void ChooseManager(OnHookManager_Type type)
    {
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        if (type == OnHookManager_Type.None || GetFree(playData, type) <= 0)
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        // Slots 1 and 2 pick their own manager; any other value falls through to manager3.
        OnHookItemManager manager = curSlot == 1 ? curItem.saveData.manager1 : (curSlot == 2 ? curItem.saveData.manager2 : curItem.saveData.manager3);
        // The old tier is released before the new one is charged, so picking the same tier again
        // leaves the counts unchanged; Ordinary and None change no count.
        ChangeState(playData, manager.type, -1);
        ChangeState(playData, type, 1);
        manager.type = type;
        // managerAddition is indexed by the enum's value, e.g. value 3 gives 100.
        manager.additiong = managerAddition[(int)type];
        curItem.saveData.tag_hasManager = true;
        // Saving after the counts change keeps the slot usage persistent.
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(playData);
        curItem.UpdateManagerIcon();
        curItem.ShowFamilyAddition();
        GameSoundController._instance.PlayOnClickButtonSound();
        objTable.SetActive(false);
        //引导中选择经理进入下一步
        if (m_OnHookController.tag_showGuid && playData.m_OnHookGuidStep == OnHookGuidStep.Step4)
        {
            btnClose.interactable = true;
            m_OnHookController.m_OnHookGuid.IncreaseStep();
        }
    }

    private void ChangeState(LocalSelfJsonData playData, OnHookManager_Type type, int change)
    {
        // Only the three paid tiers track usage; every other type leaves the counts untouched.
        switch (type)
        {
            case OnHookManager_Type.Millionaire:
                playData.m_OnHookManagerState.Millionaire += change;
                break;
            case OnHookManager_Type.Multimillionaire:
                playData.m_OnHookManagerState.Multimillionaire += change;
                break;
            case OnHookManager_Type.Billionaire:
                playData.m_OnHookManagerState.Billionaire += change;
                break;
            default:
                break;
        }
    }

    public void Close()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        objTable.SetActive(false);
    }
}
