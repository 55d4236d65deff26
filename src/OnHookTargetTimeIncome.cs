/*
 * Pays out one hour of estimated on-hook income on demand, then starts a 900-second cooldown
 * stored in the player data. Income is summed over items that are both unlocked and managed, each
 * scaled by level and the controller's multipliers; speed-up clears the cooldown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class OnHookTargetTimeIncome : MonoBehaviour
{

    public OnHookController m_OnHookController;
    public Button btnLingQu;
    public Button btnSpeedUp;
    public Text txTitle;
    /// <summary>
    /// 领取冷却剩余秒数
    /// </summary>
    float timeSurplus;
    public Text txTargetTimeIncomeSurplus;
    /// <summary>
    /// Seconds of income granted per claim, and seconds of cooldown after a claim.
    /// </summary>
    float targetTime = 3600;
    float coldTime = 900;

    public float TimeSurplus
    {
        get
        {
            return timeSurplus;
        }
        set
        {
            timeSurplus = value;
            // Negative values clamp to 0, which SetUI treats as "ready to claim".
            if (timeSurplus <= 0)
            {
                timeSurplus = 0;
            }
        }
    }
    public void ShowTab()
    {
        ADManager._instance.PerLoadAD(ADType.HookTimeIncomeAD);
        GameSoundController._instance.PlayOnClickButtonSound();
        SetUI();
        UpdateUI();
        this.gameObject.SetActive(true);
        
    }

    public void UpdateUI()
    {
        txTargetTimeIncomeSurplus.text = string.Format(LanguageController.GetText("tx_code_onHookColdSurplus"), TimeTool.TranslateTimeFormat(TimeSurplus));
    }

    /// <summary>
    /// 进入该界面的时候设置UI，该界面秒表显示倒计时
    /// 领取按钮默认是关闭的，当倒计时为0的时候开启
    /// 加速按钮默认是关闭的，倒计时未结束且加速次数少于2次时开启
    /// </summary>
    public void SetUI()
    {
        btnLingQu.gameObject.SetActive(false);
        btnSpeedUp.gameObject.SetActive(false);
        string strCode = string.Empty;
        // A zero cooldown shows only the claim button; otherwise the speed-up button appears only
        // while fewer than 2 speed-ups are recorded.
        if (TimeSurplus == 0)
        {
            txTargetTimeIncomeSurplus.gameObject.SetActive(false);
            strCode = "tx_code_onHookGetTargetTimeIncome";
            btnLingQu.gameObject.SetActive(true);
        }
        else
        {
            txTargetTimeIncomeSurplus.gameObject.SetActive(true);
            LocalSelfJsonData PlayerData = PlayerPrfsTools.PlayData;
            if (PlayerData.OnHookSpeedUpTime >= 2)
            {
                strCode = "tx_code_onHookNoSpeedUp";
            }
            else
            {
                strCode = "tx_code_onHookTargetTimeIncomeNotCold";
                btnSpeedUp.gameObject.SetActive(true);
            }
        }
        txTitle.text = string.Format(LanguageController.GetText(strCode));
    }

    public void GetDefaultMinutesIncome()
    {
        double money = CalIncome(targetTime);
        double tSum = 0d;

        double tIncome = Convert.ToDouble(m_OnHookController.curCheckPoint.saveData.income);
        double tAllIncome = Convert.ToDouble(m_OnHookController.curCheckPoint.saveData.AllIncome);
        // Zero income means no unlocked, managed item produced anything, so nothing is saved and
        // no cooldown starts.
        if (money == 0d)
        {
            MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText("tx_code_onHookNeedManager")), false);
            MainHintController._instance.ShowHintText();
            this.gameObject.SetActive(false);
        }
        else {
            try {
                tSum = tIncome + money;
                // Income is stored as a whole-number string ("F0"), so fractional parts are
                // dropped.
                m_OnHookController.curCheckPoint.saveData.income = tSum.ToString("F0");
            }
            catch { Debug.Log("获得默认目标分钟时间收益，求营收累计值（参与消耗）超出了c# double类型可计算的范围"); }

            try {
                tSum = tAllIncome + money;
                m_OnHookController.curCheckPoint.saveData.AllIncome = tSum.ToString("F0");
            }
            catch { Debug.Log("获得默认目标分钟时间收益，求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围"); }
            LocalSelfJsonData PlayerData = PlayerPrfsTools.PlayData;
            // The cooldown begins only after a successful payout and is saved with the checkpoint
            // data.
            TimeSurplus = coldTime;
            PlayerData.onHookADIncomeTimeSurplus = this.TimeSurplus;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(PlayerData);

            MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText("tx_ui_onHookGetIncome"), MoneyFormat.Default(money)), true);
            MainHintController._instance.ShowHintText();
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 计算获得指定时间收益
    /// </summary>
    /// <param name="pTime">单位 秒</param>
    /// <returns></returns>
    public double CalIncome(float pTime)
    {
        double tTotle = 0d;
        // Refreshes the controller's extra addition first, since CalItemIncome reads it.
        this.m_OnHookController.CalExAddition();
        foreach (OnHookItem item in this.m_OnHookController.curCheckPoint.listItems)
        {
            if (item.saveData.tag_unlock && item.saveData.tag_hasManager)
            {
                try {
                    tTotle += CalItemIncome(item, pTime);
                }
                catch
                {
                    Debug.Log("计算指定时间收益时，计算总值超出double界限");
                }
            }

        }
        return tTotle;
    }


    /// <summary>
    /// 计算获得指定时间辅助利益收益
    /// </summary>
    /// <param name="pTime"></param>
    /// <returns></returns>
    public double CalItemIncome(OnHookItem pItem, float pTime)
    {
        double tTotle = 0;
        // Convert.ToInt32 rounds to the nearest cycle count; for example, 3600 / 7 ≈ 514.3 gives
        // 514 cycles.
        int tRepeateCount = Convert.ToInt32(pTime / pItem.GetCountDown());
        // Per-cycle income is base income × level; for example, 5 × 10 = 50.
        double tIncome = Convert.ToDouble(pItem.saveData.income) *  Convert.ToDouble(pItem.saveData.curLv);
        double tMul = Convert.ToDouble(GameDataController._instance.m_OnHookController.allExAddition) * pItem.allFamilyAddition * pItem.saveData.soloAdditionMul * pItem.timeAddition;
        // A zero product of multipliers is skipped rather than applied, so income is never zeroed
        // by it; with multiplier 2 and countdown 60, 60 cycles × 100 give 6000.
        if (tMul!=0)
        {
            tIncome *= tMul;
        }
        try {
             tTotle = Convert.ToDouble(tRepeateCount) * tIncome;
        }
        catch {
            Debug.Log("计算指定时间收益时，计算总值超出double界限");
        }
        return tTotle;
    }

    public void SpeedUp()
    {
        // SetUI then shows the claim button at once.
        this.TimeSurplus = 0;
        SetUI();
    }
}
