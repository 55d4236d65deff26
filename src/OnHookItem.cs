/*
 * Drives one row of a checkpoint's idle items. Init fills the row from its save data (level
 * progress, per-cycle earning, timer and manager slots) and locks it until it is bought. Money is
 * the checkpoint's shared income string: Unlock and Upgrade spend it through BigNumCalculate, and
 * the paired OnHookItemCalculator adds to it each cycle. UpdateUnlockAndUpgradeBg compares prices
 * with that balance and caches the result in tag_allowUnlock and tag_allowUpgrade, which the click
 * handlers check first. saveData, oriData, ownCheckPoint, m_OnHookController and calculator must
 * be assigned before these methods run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// 每个条目脚本
/// </summary>
public class OnHookItem : MonoBehaviour
{
    /// <summary>
    /// 原始数据
    /// </summary>
    [HideInInspector]
    public OnHookItemOriData oriData;
    /// <summary>
    /// 保存数据
    /// </summary>
    [HideInInspector]
    public OnHookItemSaveData saveData;
    /// <summary>
    /// When set and still locked, UpdateUnlockAndUpgradeBg returns at once for this row, so rows
    /// can only be bought in order.
    /// </summary>
    [HideInInspector]
    public OnHookItem formerItem;
    [HideInInspector]
    public OnHookItem nextItem;

    #region 测试属性区
    [HideInInspector]
    public OnHookCheckPoint ownCheckPoint;
    [HideInInspector]
    public float LvStepping;
    /// <summary>
    /// The level segment that contains saveData.curLv, set by GetCurLvData. It sets the experience
    /// slider's range and position.
    /// </summary>
    [HideInInspector]
    public OnHookItemLvData curlvData;
    #endregion

    /// <summary>
    /// 计算器
    /// </summary>
    [HideInInspector]
    public OnHookItemCalculator calculator;
    [HideInInspector]
    public OnHookController m_OnHookController;
    /// <summary>
    /// Seconds left in the current cycle. The calculator counts it down and copies it into
    /// saveData.surplusSec every tick.
    /// </summary>
    public float surplusSec;
    /// <summary>
    /// Cached results of the last UpdateUnlockAndUpgradeBg. Both are false until that runs.
    /// </summary>
    private bool tag_allowUnlock;
    private bool tag_allowUpgrade;

    /// <summary>
    /// Manager slot objects. Slots at index oriData.managerCount and above are hidden in
    /// SetManagerCount.
    /// </summary>
    public List<GameObject> listObjManager;

    #region 经理icon
    public Sprite spMan_Ordinary;
    public Sprite spMan_Millionaire;
    public Sprite spMan_Multimillionaire;
    public Sprite spMan_Billionaire;
    #endregion
    #region 颜色属性
    Color red;
    Color yellow;
    Color green;
    #endregion
    #region 组件
    public Image icon;
    public Button btn_incomeByHand;
    public Button btn_unlock;
    public Button btn_manager1;
    public Button btn_upgrade;
    public Slider sdExp;
    public Text txExp;
    public Slider sdProgress;
    public Text txEarn;
    public Text txTime;
    public Text txFamilyAddition;
    public Image iconManager1;
    public Image iconManager2;
    public Image iconManager3;
    public Image bgUpgrade;
    public Text txUpGrade;
    public GameObject objlock;
    public Image bgUnlock;
    public Text txUnlock;
    #endregion
    /// <summary>
    /// BigNum计算器
    /// </summary>
    BigNumCalculate bigCal = new BigNumCalculate();
    /// <summary>
    /// Price unit per level: reaching level k costs k × 1000.
    /// </summary>
    private string eachUpgradeMoney = "1000";
    private double mulCoefficient = 1000;
    [HideInInspector]
    public List<OnHookItemManager> listManager = new List<OnHookItemManager>();
    #region 颜色字符串
    /// <summary>
    /// Parsed into red, yellow and green in Init. Red marks an unlock that cannot be paid for, and
    /// yellow marks any purchase that can.
    /// </summary>
    string strRed = "#FD8686";
    string strYellow = "#E9FFAC";
    string strGreen = "#ACFFBB";
    #endregion
    /// <summary>
    /// 条目初始化
    /// 根据等级数据，条目重置保存的等级，还有重置累积点击量
    /// </summary>
    public void Init()
    {
        #region 颜色转换
        // The colours must be parsed before the UpdateUnlockAndUpgradeBg call further down in Init
        // uses them.
        ColorUtility.TryParseHtmlString(strRed, out red);
        ColorUtility.TryParseHtmlString(strYellow, out yellow);
        ColorUtility.TryParseHtmlString(strGreen, out green);
        #endregion

        // The icon is looked up by oriData.iconName, and a name missing from dicIcon_OnHook
        // throws.
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[oriData.iconName];
        //设置slider的value和maxvalue
        GetCurLvData();
        //1,首先设置进度条的最大值
        if (curlvData.nextLvData != null)
        {
            //配置数据中存在满级数据时，将满级入场等级设为最大值
            sdExp.maxValue = curlvData.nextLvData.Lv;
        }
        else
        {
            //不存在满级数据时，设置第一个等级入场的等级为最大值
            sdExp.maxValue = curlvData.Lv;
        }


        //2,设置进度条的初始位置
        sdExp.value = Convert.ToSingle(saveData.curLv - curlvData.cumulativeLv);

        // Progress counts levels gained inside the current segment: level 25 in a segment entered
        // at 20 shows 5.
        txExp.text = (saveData.curLv - curlvData.cumulativeLv).ToString();
        //计算器slider最大值设为倒计时时间
        sdProgress.maxValue = oriData.countDown;
        //设定进度条初始值为0
        sdProgress.value = 0;

        //利润等于 单次收入*等级
        StringBuilder incomeSB = bigCal.Multiplication(new StringBuilder(saveData.income), new StringBuilder(saveData.curLv.ToString()));
        // The per-cycle earning is saveData.income × curLv, the same product the calculator pays
        // out. For example, income 50 at level 4 shows 200.
        txEarn.text = m_OnHookController.translateNumFormat(incomeSB.ToString());

        //经理icon
        UpdateManagerIcon();
        //倒计时乘数；每１０级加０．２
        SetCountDownMul();
        //设置经理数量
        SetManagerCount();
        //刷新经理带来的加成
        ShowFamilyAddition();

        // Restores the saved remaining time so a cycle resumes where it stopped.
        surplusSec = saveData.surplusSec;
        txTime.text = TranslateTimeFormat(surplusSec);
        //条目解锁判断
        if (saveData.tag_unlock == false)
        {
            // A locked row shows its unlock price on red. UpdateUnlockAndUpgradeBg turns it yellow
            // right away if the checkpoint can already pay and the previous row is unlocked.
            string unlockMoney = m_OnHookController.translateNumFormat(oriData.unlockMoney);
            string txCode = string.Format(LanguageController.GetText("tx_code_OnHookItemUnlokMoney"), unlockMoney);
            txUnlock.text = txCode;
            bgUnlock.color = red;
            UpdateUnlockAndUpgradeBg();
            objlock.SetActive(true);
        }
        else
        {
            objlock.SetActive(false);
        }
    }
    //显示家族加成
    public void ShowFamilyAddition()
    {
        // Sums additiong over listManager, which always holds all three saved managers, including
        // those in hidden slots.
        long addition = 0;
        foreach (OnHookItemManager man in listManager)
        {
            addition += man.additiong;
        }
        string txCode = string.Format(LanguageController.GetText("tx_code_OnHookFamilyAdditon"), addition);
        txFamilyAddition.text = txCode;
    }

    #region 计时器事件
    /// <summary>
    /// 点击获取金钱
    /// </summary>
    public void ClickToGetIncome()
    {
        // Only raises a flag. The calculator pays out on its next tick once the timer has reached
        // zero, and a click made earlier stays pending until then.
        calculator.tag_workByHand = true;
    }
    #endregion
    #region 经理管理
    /// <summary>
    /// 根据３个经理槽进行
    /// </summary>
    private void SetManagerCount()
    {
        // Hides slots from the end down to index managerCount, so three slots with managerCount 1
        // leave only slot 0. All three saved managers are still added to listManager, which
        // ShowFamilyAddition and allFamilyAddition sum.
        for (int i = listObjManager.Count - 1; i >= oriData.managerCount; i--)
        {
            listObjManager[i].SetActive(false);
        }

        listManager.Add(saveData.manager1);
        listManager.Add(saveData.manager2);
        listManager.Add(saveData.manager3);
    }

    /// <summary>
    /// 点击经理槽，显示经理选择列表
    /// </summary>
    public void ShowManagerSelectTable(int num)
    {
        // Passes the clicked slot number and this row to the manager selection table.
        m_OnHookController.m_OnHookManagerSelect.ShowTable(num, this);
    }
    #endregion

    /// <summary>
    /// 解锁或升级按钮点击刷新
    /// </summary>
    public void UpdateUnlockAndUpgradeBg()
    {
        //只有在前一个条目解锁后，才会开放
        if (formerItem != null && formerItem.saveData.tag_unlock == false) { return; }
        // A locked row compares the unlock price with the checkpoint balance. If the price is no
        // more than the balance, the button turns yellow and Unlock is allowed; otherwise it turns
        // red.
        if (saveData.tag_unlock == false)
        {
            StringBuilder unlockMoneySB = new StringBuilder(oriData.unlockMoney);
            StringBuilder incomeSB = new StringBuilder(ownCheckPoint.saveData.income);
            bool isAsc = bigCal.IsAscOrEqual(unlockMoneySB, incomeSB);
            if (isAsc)
            {
                bgUnlock.color = yellow;
                tag_allowUnlock = true;
            }
            else
            {
                bgUnlock.color = red;
                tag_allowUnlock = false;
            }
            bigCal.tag_error = false;
        }
        else
        {
            int stepping = m_OnHookController.curUpgradeStepping;
            //升级费用计算，大数计算
            StringBuilder moneyNeedSB = null;
            // For stepping n, the price is the sum of 1000 × k for each level k from curLv+1 to
            // curLv+n, computed as n × ((curLv+1)×1000 + (curLv+n)×1000) / 2. Example: curLv 5 and
            // n 10 give 10 × (6000 + 15000) / 2 = 105000. Max (-1) prices one level, (curLv+1) ×
            // 1000. Upgrade repeats this formula, so the two must be changed together or the shown
            // price will differ from the charge.
            if (stepping != -1)
            {
                // (当前等级+1）/2*（当前等级）
                double coefficient = Convert.ToDouble((saveData.curLv + 1) / 2 * saveData.curLv);
                //<功能在生成配置表时已经使用>上面得到的每个段位的倍率，要转为实际倍率的话还需要乘以1000？而且向下取整,然后转换为大数相乘
                long rate = Convert.ToInt64(Math.Floor(oriData.b * Math.Log(coefficient, oriData.a) * mulCoefficient));
                string currLvString = (saveData.curLv + 1).ToString();
                string upgradeLvString = (saveData.curLv + stepping).ToString();
                StringBuilder currLvSB1 = bigCal.Multiplication(new StringBuilder(currLvString), new StringBuilder(eachUpgradeMoney));
                StringBuilder upgradeLvSB2 = bigCal.Multiplication(new StringBuilder(upgradeLvString), new StringBuilder(eachUpgradeMoney));
                StringBuilder add = bigCal.Addition(currLvSB1, upgradeLvSB2);
                string strStepping = stepping.ToString();
                StringBuilder mul = bigCal.Multiplication(add, new StringBuilder(strStepping));
                moneyNeedSB = bigCal.Division(mul, new StringBuilder("2"));
            }
            else
            {
                stepping = 1;
                string upgradeLvString = (saveData.curLv + stepping).ToString();
                moneyNeedSB = bigCal.Multiplication(new StringBuilder(upgradeLvString), new StringBuilder(eachUpgradeMoney));
            }
            //条目里的档位有多少钱
            StringBuilder incomeSB = new StringBuilder(ownCheckPoint.saveData.income);
            bool isAsc = bigCal.IsAscOrEqual(moneyNeedSB, incomeSB);
            //显示所需要的钱
            txUpGrade.text = m_OnHookController.translateNumFormat(moneyNeedSB.ToString());
            if (isAsc)
            {
                bgUpgrade.color = yellow;
                tag_allowUpgrade = true;
            }
            else
            {
                bgUpgrade.color = Color.white;
                tag_allowUpgrade = false;
            }
            bigCal.tag_error = false;
        }
    }

    /// <summary>
    /// 点击解锁
    /// </summary>
    public void Unlock()
    {
        // Returns unless the last refresh marked the row affordable. It then checks again against
        // the current balance, which may have changed since.
        if (tag_allowUnlock == false) { return; }
        StringBuilder unlockMoneySB = new StringBuilder(oriData.unlockMoney);
        StringBuilder incomeSB = new StringBuilder(ownCheckPoint.saveData.income);
        bool isAsc = bigCal.IsAscOrEqual(unlockMoneySB, incomeSB);
        if (isAsc)
        {
            //条目里的档位有多少钱
            //减去的得到结果
            string result = bigCal.Subtraction(new StringBuilder(ownCheckPoint.saveData.income), new StringBuilder(oriData.unlockMoney)).ToString();
            // Balance, unlock flag and save change only when the subtraction reported no error.
            // The timer then starts from a full cycle, and the row and money text are refreshed.
            if (!bigCal.tag_error)
            {
                //得到的结果存储到档位金钱里面
                ownCheckPoint.saveData.income = result;
                //解锁条目并存储
                saveData.tag_unlock = true;
                PlayerPrfsTools.Instance.WriteOnHookCheckPointData();
                surplusSec = GetCountDown();
                StartCalculating();
                //隐藏解锁物体
                objlock.SetActive(false);
                UpdateUnlockAndUpgradeBg();
                m_OnHookController.UpdateUI();
            }
            bigCal.tag_error = false;
        }
    }
    /// <summary>
    /// 没有经理时，点击升级按钮
    /// </summary>
    public void Upgrade()
    {
        // Ignores the click unless the last refresh found the upgrade affordable.
        if (tag_allowUpgrade == false)
        {
            return;
        }

        #region 算法
        //公式：（n为增加等级）
        //等级2：（1000+1000*2*2）=5000
        //等级3：（1000+1000*2*3）=7000
        //等级4：（1000+1000*2*4）=9000
        //2等级，步长2，增加等级２
        // n/2*[（前等级）*eachUpgradeMoney+（当前等级+n）*eachUpgradeMoney]
        #endregion
        int stepping = m_OnHookController.curUpgradeStepping;
        //升级费用计算，大数计算
        StringBuilder moneyNeedSB = null;
        // Uses the same price rule as UpdateUnlockAndUpgradeBg. For Max, stepping becomes 1, so
        // exactly one level is bought and added to curLv.
        if (stepping != -1)
        {
            // (当前等级+1）/2*（当前等级）
            double coefficient = Convert.ToDouble((saveData.curLv + 1) / 2 * saveData.curLv);
            //<功能在生成配置表时已经使用>上面得到的每个段位的倍率，要转为实际倍率的话还需要乘以1000？而且向下取整,然后转换为大数相乘
            long rate = Convert.ToInt64(Math.Floor(oriData.b * Math.Log(coefficient, oriData.a) * mulCoefficient));
            string currLvString = (saveData.curLv + 1).ToString();
            string upgradeLvString = (saveData.curLv + stepping).ToString();
            StringBuilder currLvSB1 = bigCal.Multiplication(new StringBuilder(currLvString), new StringBuilder(eachUpgradeMoney));
            StringBuilder upgradeLvSB2 = bigCal.Multiplication(new StringBuilder(upgradeLvString), new StringBuilder(eachUpgradeMoney));
            StringBuilder add = bigCal.Addition(currLvSB1, upgradeLvSB2);
            string strStepping = stepping.ToString();
            StringBuilder mul = bigCal.Multiplication(add, new StringBuilder(strStepping));
            moneyNeedSB = bigCal.Division(mul, new StringBuilder("2"));
        }
        else
        {
            stepping = 1;
            string upgradeLvString = (saveData.curLv + stepping).ToString();
            moneyNeedSB = bigCal.Multiplication(new StringBuilder(upgradeLvString), new StringBuilder(eachUpgradeMoney));
        }

        //条目里的档位有多少钱
        StringBuilder incomeSB = new StringBuilder(ownCheckPoint.saveData.income);
        bool isAsc = bigCal.IsAscOrEqual(moneyNeedSB, incomeSB);
        if (isAsc)
        {
            //条目里的档位有多少钱
            //减去的得到结果
            string result = bigCal.Subtraction(new StringBuilder(ownCheckPoint.saveData.income), moneyNeedSB).ToString() ;
            if (!bigCal.tag_error)
            {
                //得到的结果存储到档位金钱里面
                ownCheckPoint.saveData.income = result;
                //升级条目储存
                saveData.curLv += stepping;
                // The new level is saved right after it rises. For example, level 5 with stepping
                // 10 becomes 15 at a cost of 105000.
                PlayerPrfsTools.Instance.WriteOnHookCheckPointData();
                Debug.Log("当期前总等级" + saveData.curLv);

                //刷新经验条数据
                GetCurLvData();
                //刷新进度条最大／初始数值
                if (curlvData.nextLvData != null)
                {
                    //配置数据中存在满级数据时，将满级入场等级设为最大值
                    sdExp.maxValue = curlvData.nextLvData.Lv;
                }
                else
                {
                    //不存在满级数据时，设置第一个等级入场的等级为最大值
                    sdExp.maxValue = curlvData.Lv;
                }

                //刷新进度条初始位置
                sdExp.value = Convert.ToSingle(saveData.curLv - curlvData.cumulativeLv);
                txExp.text = (saveData.curLv - curlvData.cumulativeLv).ToString();
                // Redraws the balance, then re-prices the next upgrade and recomputes the
                // per-cycle earning for the new level.
                m_OnHookController.UpdateUI();
                UpdateUnlockAndUpgradeBg();

                //利润等于 单次收入*等级
                StringBuilder incomeSB1 = bigCal.Multiplication(new StringBuilder(saveData.income), new StringBuilder(saveData.curLv.ToString()));
                txEarn.text = m_OnHookController.translateNumFormat(incomeSB1.ToString());
            }
            bigCal.tag_error = false;
        }
    }

    /// <summary>
    /// 经理带来的家族加成之和
    /// </summary>
    public double allFamilyAddition
    {
        get
        {
            // Same sum as ShowFamilyAddition, returned as a number instead of text.
            double addition = 0;
            foreach (OnHookItemManager man in listManager)
            {
                addition += man.additiong;
            }
            return addition;
        }
    }

    /// <summary>
    /// 收益时间内收入翻倍
    /// </summary>
    public double timeAddition
    {
        // Returns 2 while the multiplied-time effect runs (tag_timeOver false) and 1 after it
        // ends.
        get { return m_OnHookController.m_OnHookMulTime.tag_timeOver ? 1 : 2; }
    }

    #region 工具
    /// <summary>
    /// 计算经理影响后，所用的时间
    /// </summary>
    public float GetCountDown()
    {
        // The cycle shortens as the multiplier grows: countDown 10 with countDownMul 1.4 gives
        // about 7.14 seconds.
        return saveData.countDown / saveData.countDownMul;
    }

    /// <summary>
    /// 每升10级乘数增加0.2。实现为：1 + 等级／１０向下取整后ｘ０．２
    /// </summary>
    private void SetCountDownMul()
    {
        // Integer division floors first: level 25 gives 25 / 10 = 2, so 0.4 is added for a
        // multiplier of 1.4, while levels 1 to 9 keep 1.
        float lvAddition = Convert.ToSingle(saveData.curLv / 10) * 0.2f;
        saveData.countDownMul = 1 + lvAddition;
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    public void StartCalculating()
    {
        // Locked rows never start their calculator.
        if (saveData.tag_unlock)
        {
            calculator.StartCalculating();
        }
    }

    public void UpdateManagerIcon()
    {
        iconManager1.sprite = GetManagerIcon(saveData.manager1.type);
        iconManager2.sprite = GetManagerIcon(saveData.manager2.type);
        iconManager3.sprite = GetManagerIcon(saveData.manager3.type);
    }

    private Sprite GetManagerIcon(OnHookManager_Type type)
    {
        // None and unknown types give a null sprite, which leaves the slot without an icon.
        Sprite sp = null;
        switch (type)
        {
            case OnHookManager_Type.None:
                sp = null;
                break;
            case OnHookManager_Type.Ordinary:
                sp = spMan_Ordinary;
                break;
            case OnHookManager_Type.Millionaire:
                sp = spMan_Millionaire;
                break;
            case OnHookManager_Type.Multimillionaire:
                sp = spMan_Multimillionaire;
                break;
            case OnHookManager_Type.Billionaire:
                sp = spMan_Billionaire;
                break;
            default:
                sp = null;
                break;
        }
        return sp;
    }

    /// <summary>
    /// 转换为xx : xx : xx 格式的时间
    /// </summary>
    private string TranslateTimeFormat(float time)
    {
        // Convert.ToInt32 rounds to the nearest whole second, with ties to even. TimeSpan.ToString
        // gives hh:mm:ss, so 75 seconds shows 00:01:15, and a day or more adds a day count in
        // front.
        TimeSpan ts = new TimeSpan(0, 0, Convert.ToInt32(time));
        return ts.ToString();
    }

    /// <summary>
    /// 获取当前等级数据
    /// </summary>
    private void GetCurLvData()
    {
        // Scans segments from last to first and takes the first whose entry level is at or below
        // curLv. With segments entered at 0, 20 and 50, level 25 picks the one at 20. If none
        // match, curlvData keeps its earlier value.
        for (int i = GameDataController.listOnHookItemLvData.Count - 1; i >= 0; i--)
        {
            OnHookItemLvData lvData = GameDataController.listOnHookItemLvData[i];
            //当前等级大于等于该段入场等级时，得到段位
            if (saveData.curLv >= lvData.cumulativeLv)
            {
                curlvData = lvData;
                break;
            }
            continue;
        }
    }
    #endregion
    public void UpdateUI()
    {
        // Locked rows keep their timer text unchanged.
        if (saveData.tag_unlock == false) { return; }
        txTime.text = TranslateTimeFormat(surplusSec);
    }
}
