/*
 * Runs the idle-income screen. Init picks the checkpoint to play, builds one item row and one
 * calculator per saved item, and pairs them by index. It then starts their timers and the offline
 * income. All money is a decimal big-number string in curCheckPoint.saveData.income, which items,
 * calculators and translateNumFormat read and rewrite through BigNumCalculate. GetNumFormat must
 * fill the unit tables before anything formats money, and items must exist before calculators are
 * paired with them. The upgrade stepping cycled here sets curUpgradeStepping, which every item
 * reads when pricing an upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 挂机系统控制器
/// </summary>
public class OnHookController : MonoBehaviour
{
    /// <summary>
    /// When ticked in the Inspector, Init first resets the saved first-visit flag, so the next
    /// ShowOnHookSystem takes the first-visit path again.
    /// </summary>
    [Header("[测试标志]")]
    [Header("测试第一次进入挂机系统")]
    public bool tag_testFirstInOnHook;
    [Header("测试重置经理使用情况")]
    public bool tag_testResetManagerState;

    [Header("********分界线********")]
    public Transform tfItemContent;
    public GameObject objItemPre;
    [HideInInspector]
    public bool tag_dontShowOfflineIncome = false;
    [HideInInspector]
    public OnHookCheckPoint curCheckPoint;
    public Transform tfItemCalculator;
    public GameObject objItemCalculatorPre;
    public GameObject objOfflineCalculatorPre;
    [HideInInspector]
    public OnHookOfflineCalculator m_OnHookOfflineCalculator;

    public OnHookOfflineIncome m_OnHookOfflineIncome;

    public GameObject objUpdateUIPre;
    [HideInInspector]
    public OnHookUpdateUI m_OnHookUpdateUI;

    public OnHookManagerSelect m_OnHookManagerSelect;

    public Text txAsset;
    public Text txUpgradeStepping;

    public Text txCheckPointAddition;
    public Text txQualifyingAddition;
    public Text txAchievementAddition;
    /// <summary>
    /// While true, CalExAddition returns before computing anything, so the addition strings keep
    /// their initial "0".
    /// </summary>
    private bool tag_tempStop = true;


    [HideInInspector]
    public List<OnHookItemCalculator> listCalculator = new List<OnHookItemCalculator>();
    /// <summary>
    /// ChangeUpgradeStepping moves this through One, Ten, Hundred, Max and back to One. None is
    /// only a starting point and moves to One.
    /// </summary>
    private OnHookUpgradeSteppint_Type curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;

    /// <summary>
    /// Levels bought per upgrade click: 1, 10 or 100, or -1 for Max. OnHookItem treats -1 as a
    /// single level priced at (curLv + 1) × 1000.
    /// </summary>
    [HideInInspector]
    public int curUpgradeStepping = 1;
    BigNumCalculate bigCal = new BigNumCalculate();

    private StringBuilder a = new StringBuilder();
    private StringBuilder b = new StringBuilder();
    private StringBuilder result = new StringBuilder();

    /// <summary>
    /// Unit thresholds as decimal strings in ascending order: 0, 1e3, 1e6, 1e9 and 1e12, then 52
    /// more, each 1000 times the one before.
    /// </summary>
    private List<string> listNumFormat = new List<string>();
    /// <summary>
    /// Maps a threshold index to its unit suffix. Indexes 0 and 1 have none, 2 is M, 3 is B, 4 is
    /// T, 5 to 30 are a to z, and 31 to 56 are aa to zz.
    /// </summary>
    private Dictionary<int, string> dicNumFormat = new Dictionary<int, string>();


    /// <summary>
    /// Decimal strings filled by CalExAddition. allExAddition is the big-number sum of the other
    /// three and keeps its previous value when that sum reports an error.
    /// </summary>
    [HideInInspector]
    public string checkPointAddition = "0";
    public string qualifyingAddition = "0";
    public string achievementAddition = "0";
    public string allExAddition = "0";

    [HideInInspector]
    public bool tag_showGuid = false;
    [HideInInspector]
    public bool tag_init = false;
    public OnHookGuid m_OnHookGuid;
    public OnHookMulTime m_OnHookMulTime;
    public Button btn_mulTime;
    public Text txMulTimeSurplus;
    public Image imgMulTime;
    public OnHookTargetTimeIncome m_OnHookTargetTimeIncome;
    public OnHookSoloAddition m_OnHookSoloAddition;
    //委托按钮
    public Text txEntrust;
    public Image img_entrust;
    //委托时计算经理消耗：百万富翁 -> 千万富翁 -> 亿万富翁
    [HideInInspector]
    public List<OnHookCalManagerCost> listCalManCost = new List<OnHookCalManagerCost>();
    #region 收益时间图标
    public Sprite spPowerEmpty;
    public Sprite spPowerLow;
    public Sprite spPowerMid;
    public Sprite spPowerHigh;
    #endregion

    /// <summary>
    /// 当前档位的条目
    /// </summary>
    public List<OnHookItem> listItems
    {
        // Reads straight through curCheckPoint, so it throws a NullReferenceException if used
        // before Init has assigned it.
        get { return curCheckPoint.listItems; }
    }

    private void OnEnable()
    {
        // Refreshes the money text each time the panel is shown. Before Init there is no
        // checkpoint, so UpdateUI does nothing.
        UpdateUI();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Must run before anything reads the saved first-visit flag, so ShowOnHookSystem sees the
        // reset.
        if (tag_testFirstInOnHook) { Test_SetFirstIn(); }
        CalExAddition();
        // Init must run only once: a second GetNumFormat call would append the thresholds again
        // and add duplicate keys to dicNumFormat, and Dictionary.Add throws on a duplicate key.
        GetNumFormat();
        #region 解锁档位
        //找到当前档位
        bool tag_noneUnlock = true;
        //1,没有解锁的档位
        foreach (OnHookCheckPoint point in GameDataController.listOnHookCheckPoints)
        {
            // Every unlocked checkpoint overwrites curCheckPoint, so the last unlocked one in list
            // order becomes current.
            if (point.saveData.tag_unlock == true)
            {
                tag_noneUnlock = false;
                curCheckPoint = point;
            }
        }
        //2,如果没有解锁建，就解锁第一个档位
        if (tag_noneUnlock)
        {
            // With nothing unlocked, the first checkpoint is unlocked and saved at once. This
            // needs listOnHookCheckPoints to hold at least one entry.
            GameDataController.listOnHookCheckPoints[0].saveData.tag_unlock = true;
            curCheckPoint = GameDataController.listOnHookCheckPoints[0];
            //存储
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData();
        }
        #endregion

        // Shown unformatted here. UpdateUI later replaces it with the unit-formatted value.
        txAsset.text = curCheckPoint.saveData.income;
        //生成条目
        SetItems();
        // Order matters. SetItems fills curCheckPoint.listItems, then SetItemCalculator creates
        // one calculator per saved item plus the offline and UI helpers, then
        // RelateItemAndCalculator pairs items and calculators index by index.
        SetItemCalculator();

        RelateItemAndCalculator();
        //挂机金额
        if (tag_dontShowOfflineIncome == false)
        {
            // Item timers and the offline calculator start here only when the offline income is
            // also shown. Otherwise ShowOnHookSystem starts them later.
            StartCalculating();
            m_OnHookOfflineIncome.GetOfflineIncome();
        }
        ShowUpgradeStepping();

        m_OnHookManagerSelect.Init();
        CreateCalManCost();
        tag_init = true;
    }

    /// <summary>
    /// Adds up the addition string of every checkpoint, takes the addition for the current
    /// qualifying level, and uses the achievement count, then sums the three into allExAddition and
    /// shows each part. tag_error on the shared bigCal is cleared afterwards so a failed sum does
    /// not taint later calculations.
    /// </summary>
    public void CalExAddition()
    {
        if (tag_tempStop)
        {
            return;
        }
        StringBuilder checkPointStringBuilder = new StringBuilder("0");
        foreach (OnHookCheckPoint checkPoint in GameDataController.listOnHookCheckPoints)
        {
            checkPointStringBuilder = bigCal.Addition(checkPointStringBuilder, new StringBuilder(checkPoint.saveData.addition));
        }
        checkPointAddition = checkPointStringBuilder.ToString();

        int qualifyingLv = GameDataController._instance.m_QualifyingController.curLv.ID;
        // The qualifying table is looked up by the current level's ID. A level missing from
        // dicOnHookMultipleForQualifying throws KeyNotFoundException.
        qualifyingAddition = GameDataController.dicOnHookMultipleForQualifying[qualifyingLv].addition.ToString();

        int achievementCount = AchievementController.Instance.GetAchievementCount();
        achievementAddition = achievementCount.ToString();

        StringBuilder cpPlusSB = new StringBuilder(checkPointAddition);
        StringBuilder qPlusSB = new StringBuilder(qualifyingAddition);
        StringBuilder aPlusSB = new StringBuilder(achievementAddition);

        List<StringBuilder> listAllPlus = new List<StringBuilder>()
        {
            {cpPlusSB },
            {qPlusSB },
            {aPlusSB }
        };
        StringBuilder allPlusSB = bigCal.AdditionMul(listAllPlus);
        // On a big-number error, allExAddition keeps its previous value while the three part
        // labels are still updated.
        if (!bigCal.tag_error)
        {
            allExAddition = allPlusSB.ToString();
        }
        bigCal.tag_error = false;

        txCheckPointAddition.text = checkPointAddition;
        txQualifyingAddition.text = qualifyingAddition;
        txAchievementAddition.text = achievementAddition;
    }

    /// <summary>
    /// Advances the stepping one notch per click. UpdateUpgradeStepping turns the new type into the
    /// number items read, and ShowUpgradeStepping redraws the label, so both calls must come after
    /// the switch.
    /// </summary>
    public void ChangeUpgradeStepping()
    {
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
            case OnHookUpgradeSteppint_Type.One:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Ten;
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Hundred;
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Max;
                break;
            case OnHookUpgradeSteppint_Type.Max:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
            default:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
        }
        UpdateUpgradeStepping();
        ShowUpgradeStepping();
    }

    /// <summary>
    /// Fills the localized stepping template's placeholder with 1, 10, 100 or MAX. None and unknown
    /// types show 1.
    /// </summary>
    private void ShowUpgradeStepping()
    {
        string stepping = string.Empty;
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                stepping = "1";
                break;
            case OnHookUpgradeSteppint_Type.One:
                stepping = "1";
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                stepping = "10";
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                stepping = "100";
                break;
            case OnHookUpgradeSteppint_Type.Max:
                stepping = "MAX";
                break;
            default:
                stepping = "1";
                break;
        }
        txUpgradeStepping.text = string.Format(LanguageController.GetText("tx_code_OnHookUpgradeStepping"), stepping);
    }

    /// <summary>
    /// Translates the type into curUpgradeStepping. The -1 for Max is the value OnHookItem checks
    /// for.
    /// </summary>
    private void UpdateUpgradeStepping()
    {
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                curUpgradeStepping = 1;
                break;
            case OnHookUpgradeSteppint_Type.One:
                curUpgradeStepping = 1;
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                curUpgradeStepping = 10;
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                curUpgradeStepping = 100;
                break;
            case OnHookUpgradeSteppint_Type.Max:
                curUpgradeStepping = -1;
                break;
            default:
                curUpgradeStepping = 1;
                break;
        }
    }

    /// <summary>
    /// 显示挂机系统
    /// </summary>
    public void ShowOnHookSystem()
    {
        // Does nothing until CheckName on the start controller passes.
        if (GameDataController._instance.m_GameStrartController.CheckName() == false) { return; }
        LocalSelfJsonData localPlayData = PlayerPrfsTools.PlayData;
        // On the very first visit there is no earlier session to pay for. The current time is
        // saved as onHookFormerTime, and tag_dontShowOfflineIncome suppresses offline income for
        // this visit.
        if (localPlayData.tag_FirstTimeInOnHook == false)
        {
            localPlayData.tag_FirstTimeInOnHook = true;
            localPlayData.onHookFormerTime = DateTime.Now.ToString();
            PlayerPrfsTools.Instance.SaveUserData(localPlayData);
            tag_dontShowOfflineIncome = true;
        }

        // When the flag is set, Init skipped the timers, so they start here. The flag is cleared
        // so later visits go straight to showing the panel.
        if (tag_dontShowOfflineIncome)
        {
            tag_dontShowOfflineIncome = false;
            StartCalculating();
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
        }
        //引导没有完成时开始引导
        if (PlayerPrfsTools.PlayData.tag_onHookGuid == false && m_OnHookGuid.IfLocalGuidStepBigger())
        {
            StartGuid();
        }
    }

    /// <summary>
    /// 经理消耗计算链
    /// </summary>
    private void CreateCalManCost()
    {
        // Clear lets the chain be rebuilt. Each new calculator is set as nextCal of the one added
        // before it, giving Millionaire → Multimillionaire → Billionaire. Billionaire's nextCal is
        // left as the constructor made it.
        listCalManCost.Clear();
        OnHookManager_Type[] types = { OnHookManager_Type.Millionaire, OnHookManager_Type.Multimillionaire, OnHookManager_Type.Billionaire };
        foreach (OnHookManager_Type type in types)
        {
            OnHookCalManagerCost cal = new OnHookCalManagerCost();
            cal.type = type;
            if (listCalManCost.Count > 0)
            {
                listCalManCost[listCalManCost.Count - 1].nextCal = cal;
            }
            listCalManCost.Add(cal);
        }
    }

    /// <summary>
    /// 开始引导，引导期间商店按钮不可用
    /// </summary>
    private void StartGuid()
    {
        // While the guide runs, the three store buttons on the start screen cannot be pressed.
        tag_showGuid = true;
        GameDataController._instance.m_GameStrartController.btnStoreTalent.interactable = false;
        GameDataController._instance.m_GameStrartController.btnStoreDiamond.interactable = false;
        GameDataController._instance.m_GameStrartController.btnWatchADGetTalent.interactable = false;
        m_OnHookGuid.ActGuid();
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    public void StartCalculating()
    {
        // Starts the checkpoint's item timers and the offline calculator.
        // m_OnHookOfflineCalculator exists only after SetItemCalculator has run.
        curCheckPoint.StartCalculating();
        m_OnHookOfflineCalculator.StartCalculating();
    }

    /// <summary>
    /// 设置计算器容器
    /// </summary>
    public void SetItemCalculator()
    {
        // Destroy takes effect at the end of the frame, so the old children are still under
        // tfItemCalculator while the new ones are added.
        foreach (Transform tf in tfItemCalculator)
        {
            Destroy(tf.gameObject);
        }

        // One calculator per saved item, in the same order SetItems creates items.
        // RelateItemAndCalculator relies on that order when it pairs them by index.
        int count = curCheckPoint.saveData.listItemSaveData.Count;
        for (int i = 0; i < count; i++)
        {
            //实例化条目
            GameObject objItem = Instantiate(objItemCalculatorPre, tfItemCalculator);
            OnHookItemCalculator onHookCalculator = objItem.GetComponent<OnHookItemCalculator>();
            //存储到列表
            listCalculator.Add(onHookCalculator);

        }
        //生成离线计算器
        GameObject objOffline = Instantiate(objOfflineCalculatorPre, tfItemCalculator);
        // The offline calculator and the UI updater are created in the same container and given a
        // back-reference to this controller. The UI updater starts at once.
        m_OnHookOfflineCalculator = objOffline.GetComponent<OnHookOfflineCalculator>();
        m_OnHookOfflineCalculator.m_OnHookController = this;

        GameObject objUpdate = Instantiate(objUpdateUIPre, tfItemCalculator);
        m_OnHookUpdateUI = objUpdate.GetComponent<OnHookUpdateUI>();
        m_OnHookUpdateUI.m_OnHookController = this;
        m_OnHookUpdateUI.StartUpdate();
    }

    /// <summary>
    /// 设置条目
    /// </summary>
    private void SetItems()
    {
        //先移除所有当前的子物体
        foreach (Transform tf in tfItemContent)
        {
            Destroy(tf.gameObject);
        }

        // Each row gets its save data, its config looked up in dicOnHookItemData by the same ID,
        // its checkpoint and this controller. OnHookItem.Init reads all four, so they are set
        // before curCheckPoint.Init runs.
        foreach (OnHookItemSaveData sd in curCheckPoint.saveData.listItemSaveData)
        {
            //实例化条目
            GameObject objItem = Instantiate(objItemPre, tfItemContent);
            OnHookItem onHookItem = objItem.GetComponent<OnHookItem>();
            //存存储数据到条目（存储数据，条目控制，数值刷新）
            onHookItem.saveData = sd;
            onHookItem.oriData = GameDataController.dicOnHookItemData[sd.ID];
            onHookItem.ownCheckPoint = curCheckPoint;

            onHookItem.m_OnHookController = this;
            //添加条目到档位条目列表
            curCheckPoint.listItems.Add(onHookItem);
        }
        //档位初始化，关联条目顺序
        curCheckPoint.Init();
    }

    /// <summary>
    /// 条目与计算器相互关联
    /// </summary>
    private void RelateItemAndCalculator()
    {
        // Loops over listCalculator's length and indexes listItems with the same i. listItems must
        // therefore be at least as long as listCalculator and in the same order.
        for (int i = 0; i < listCalculator.Count; i++)
        {
            OnHookItem item = curCheckPoint.listItems[i];
            OnHookItemCalculator cal = listCalculator[i];
            item.calculator = cal;
            cal.item = item;
        }
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    public void UpdateUI()
    {
        if (curCheckPoint != null)
        {
            // Shows the checkpoint balance with a unit suffix.
            txAsset.text = translateNumFormat(curCheckPoint.saveData.income);
        }
    }

    #region 获取数字等级
    //获取数字格式

    private void GetNumFormat()
    {
        // Builds the two parallel unit tables. Thresholds start at 0, 1000, 1e6, 1e9 and 1e12, and
        // each of the 52 loop passes multiplies the running value by 1000, so a pairs with 1e15, z
        // with 1e90, aa with 1e93 and zz with 1e168. listChar starts with two empty entries so
        // index and threshold line up.
        StringBuilder kgb = new StringBuilder("1000");
        StringBuilder numSB = new StringBuilder("1000000000000");
        string charS = string.Empty;
        List<string> listChar = new List<string>();
        listChar.Add(string.Empty);
        listChar.Add(string.Empty);
        listChar.Add("M");
        listChar.Add("B");
        listChar.Add("T");
        listNumFormat.Add("0");
        listNumFormat.Add("1000");
        listNumFormat.Add("1000000");
        listNumFormat.Add("1000000000");
        listNumFormat.Add("1000000000000");
        for (int i = 0; i < 2; i++)
        {
            // Character codes 97 to 122 are the letters a to z. The second outer pass writes each
            // letter twice.
            for (int j = 97; j < 123; j++)
            {
                if (i == 0)
                {
                    charS = ((char)j).ToString();
                }
                else
                {
                    charS = ((char)j).ToString() + ((char)j).ToString();
                }
                listChar.Add(charS);
                numSB = bigCal.Multiplication(numSB, kgb);
                listNumFormat.Add(numSB.ToString());
            }
        }

        for (int i = 0; i < listNumFormat.Count; i++)
        {
            // Keys run from 0 to 56, one per threshold.
            dicNumFormat.Add(i, listChar[i]);
        }

    }
    /// <summary>
    /// 转换为带单位的数字格式
    /// </summary>
    /// <param name="num">大数字符串</param>
    /// <returns>格式化后的字符串</returns>
    public string translateNumFormat(string num)
    {
        // Finds the first threshold above num and steps back one, so the unit is the largest
        // threshold num reaches. Below a million, num is returned unchanged. Otherwise the
        // quotient gives the whole part, and the next three characters of num after that many
        // digits give the decimals. Example: 2500000 is not below 0, 1000 or 1e6 but is below 1e9,
        // giving level 2 (M). A quotient of 2 has one digit, so num[1..3] is 500 and the result is
        // 2.500M.
        a.Remove(0, a.Length);
        StringBuilder numSB = new StringBuilder(num);
        string format = string.Empty;
        int level = -1;
        for (int i = 0; i < listNumFormat.Count; i++)
        {
            bool isAsc = bigCal.IsAsc(numSB, new StringBuilder(listNumFormat[i]));
            if (isAsc)
            {
                level = i - 1;
                break;
            }
            continue;
        }
        // No threshold above num means it is at or beyond 1e168, so the last unit, zz, is used.
        if (level == -1)
        {
            level = listNumFormat.Count - 1;
        }
        string result = string.Empty;
        if (level >= 2)
        {
            format = dicNumFormat[level];
            StringBuilder incomeSB = bigCal.Division(numSB, new StringBuilder(listNumFormat[level]));
            int formatLength = incomeSB.Length;
            string lastInt = string.Empty;
            // Decimals are copied from num, not rounded. Every threshold at level 2 or above has
            // at least six trailing zeros, so num has at least six digits after the quotient's
            // digits.
            for (int i = 0; i < 3; i++)
            {
                lastInt += num[formatLength + i];
            }
            result += incomeSB.ToString() + "." + lastInt + format;
        }
        else
        {
            result += num.ToString();
        }
        return result;
    }
    #endregion
    #region 一些特殊测试方法
    /// <summary>
    /// 测试第一次进入挂机系统
    /// </summary>
    private void Test_SetFirstIn()
    {
        // Clears the first-visit flag, restamps onHookFormerTime and saves, so ShowOnHookSystem
        // treats the next visit as the first.
        LocalSelfJsonData loaclPlayerData = PlayerPrfsTools.PlayData;
        loaclPlayerData.tag_FirstTimeInOnHook = false;
        loaclPlayerData.onHookFormerTime = DateTime.Now.ToString();
        PlayerPrfsTools.Instance.SaveUserData(loaclPlayerData);
    }
    #endregion
}
