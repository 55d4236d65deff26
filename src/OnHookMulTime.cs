/*
 * Holds the remaining multi-time bonus in seconds, clamped to a maximum, and mirrors it onto this
 * panel and the on-hook controller's icon and text. Ad and diamond purchases each add two hours,
 * recalculate the controller's extra addition and may advance the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnHookMulTime : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public Text txSurplusTime;
    public Slider sdSurplusTime;

    public Button btnDiamond;
    public GameObject objCostDiamondAskTab;
    float mulTimeSurplus;
    [HideInInspector]
    public bool tag_timeOver = true;

    [HideInInspector]
    public float MulTimeSurplus
    {
        set
        {
            this.mulTimeSurplus = value;
            // Clamps to [0, max hours × 3600]; for example, if the max were 4 hours, adding 7200
            // to 10000 would store 14400.
            if (mulTimeSurplus >= GameDataController.onHookMulTimeMaxHours * 3600)
            {
                mulTimeSurplus = GameDataController.onHookMulTimeMaxHours * 3600;
            }
            if (MulTimeSurplus <= 0)
            {
                mulTimeSurplus = 0f;
            }
        }
        get
        {
            return this.mulTimeSurplus;
        }
    }


    void OnEnable()
    {
        UpdateSurplusTimeTx();
        // Reads the backing field directly, which always holds the clamped value.
        sdSurplusTime.value = mulTimeSurplus;
    }

    /// <summary>
    /// 该方法在OnHookController的使用等级界面启用时被调用，
    /// </summary>
    public void UpdateUI()
    {
        // Does nothing once the timer has run out; the first refresh that sees zero sets
        // tag_timeOver and recalculates the extra addition exactly once.
        if (tag_timeOver)
            return;
        UpdateSurplusTimeTx();
        this.sdSurplusTime.value = mulTimeSurplus;

        if (MulTimeSurplus == 0)
        {
            tag_timeOver = true;
            this.m_OnHookController.CalExAddition();
        }
    }

    public void UpdateSurplusTimeTx()
    {
        string time = TimeTool.TranslateTimeFormat(MulTimeSurplus);
        // Fill percent of the maximum; with a 4-hour maximum, 3600 s gives 25 %, which falls in
        // the low band.
        float tPercent=this.MulTimeSurplus/ (GameDataController.onHookMulTimeMaxHours * 3600)*100f;
        Sprite tSp = null;
        // Bands: exactly 0 is empty, (0, 50] is low, (50, 90] is mid and (90, 100] is high.
        if (tPercent == 0f)
        {
            tSp = m_OnHookController.spPowerEmpty;
        }
        else if(tPercent>0f&&tPercent<=50f)
        {
            tSp = m_OnHookController.spPowerLow;
        }
        else if(tPercent>50f&&tPercent<=90f)
        {
            tSp = m_OnHookController.spPowerMid;
        }
        else if(tPercent>90f&&tPercent<=100f)
        {
            tSp = m_OnHookController.spPowerHigh;
        }
        this.txSurplusTime.text = time;
        this.m_OnHookController.txMulTimeSurplus.text = time;
        this.m_OnHookController.imgMulTime.sprite = tSp;
    }

    public void AddMulTime_AD()
    {
        // 7200 s is two hours, matching the hint text shown below.
        MulTimeSurplus += 7200;
        tag_timeOver = false;
        this.m_OnHookController.CalExAddition();
        this.UpdateUI();
        // During the tutorial, buying time advances the guide and closes this panel.
        if (m_OnHookController.tag_showGuid)
        {
            m_OnHookController.m_OnHookGuid.IncreaseStep();
            this.gameObject.SetActive(false);
        }
        MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText("tx_code_OnHookTwoHoursMulTime")), true);
        MainHintController._instance.ShowHintText();
    }

    public void AddMulTime_Diamond()
    {
        
        // Fixed price of 10 diamonds; when the balance is lower, nothing is deducted and only a
        // hint is shown.
        int tNeedDiamond = 10;
        LocalSelfJsonData PlayerData = PlayerPrfsTools.PlayData;
        if (PlayerData.diamond < tNeedDiamond)
        {
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), false);
            MainHintController._instance.ShowHintText();
        }
        else
        {
            PlayerData.diamond -= tNeedDiamond;
            PlayerPrfsTools.Instance.SaveUserData(PlayerData);
            MulTimeSurplus += 7200;
            tag_timeOver = false;
            this.m_OnHookController.CalExAddition();
            this.UpdateUI();
            if (m_OnHookController.tag_showGuid)
            {
                m_OnHookController.m_OnHookGuid.IncreaseStep();
                this.gameObject.SetActive(false);
            }
            MainHintController._instance.ShowMainOtherHint(string.Format(LanguageController.GetText("tx_code_OnHookTwoHoursMulTime")), true);
            MainHintController._instance.ShowHintText();
            GameDataController._instance.m_GameStrartController.ShowDiamond();
        }
        // The confirmation tab is closed in both branches.
        objCostDiamondAskTab.SetActive(false);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        // Closing the panel counts as finishing its tutorial step.
        if (m_OnHookController.tag_showGuid)
        {
            m_OnHookController.m_OnHookGuid.IncreaseStep();
        }
    }

    public void HideBtn()
    {
        // The diamond button is hidden unless tag_TestIOS is set.
        if(!GameDataController._instance.tag_TestIOS)
            btnDiamond.gameObject.SetActive(false);
    }
}
