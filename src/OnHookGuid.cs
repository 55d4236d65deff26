/*
 * Runs a step-by-step tutorial over the on-hook screen, with the current step read from and saved
 * to the player data. ActGuid branches on the stored step: talk steps open a dialog box, button
 * steps lay one of four highlight overlays over a real button taken from OnHookController, and
 * caption steps show a single text line. The step changes only in IncreaseStep, which bumps and
 * saves it, clears every overlay and calls ActGuid again, so the guide moves forward one stored
 * step per player action. A step value past the listed ones ends the guide and re-enables the
 * start-screen store buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OnHookGuid : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public OnHookManagerSelect m_OnHookManagerSelect;

    /// <summary>
    /// 指示対象全体を含んでいます。
    /// </summary>
    public GameObject objGuid;

    /// <summary>
    /// マスク背景を含んでいます。
    /// </summary>
    public GameObject objBgMaskAll;

    public Text txMainWord;
    public GameObject objTalk;
    public Text txTalk;

    /// <summary>
    /// Each of the four LU/LD/RU/RD groups is one overlay variant: a container, a mask sprite, a
    /// click-through button and its caption, all filled in by the matching UseStep_ method.
    /// </summary>
    public GameObject objStep_LU;
    public Image mask_LU;
    public Button btnStep_LU;
    public Text txStep_LU;
    /// <summary>
    /// Key into the guide icon dictionary; each button step sets it just before calling a UseStep_
    /// method, which reads it.
    /// </summary>
    private string maskName = string.Empty;

    public GameObject objStep_LD;
    public Image mask_LD;
    public Button btnStep_LD;
    public Text txStep_LD;

    public GameObject objStep_RU;
    public Image mask_RU;
    public Button btnStep_RU;
    public Text txStep_RU;

    public GameObject objStep_RD;
    public Image mask_RD;
    public Button btnStep_RD;
    public Text txStep_RD;

    /// <summary>
    /// 記録されたガイドのステップによって実行する
    /// </summary>
    public void ActGuid()
    {
        // The component is activated before the switch, so even the None and finished cases leave
        // it active and hide only objGuid.
        this.gameObject.SetActive(true);
        LocalSelfJsonData tPlayerData = PlayerPrfsTools.PlayData;
        switch (tPlayerData.m_OnHookGuidStep)
        {
            // None keeps the step unchanged, so every later call lands here again and the guide
            // stays hidden.
            case OnHookGuidStep.None:
                //不需要引导，让引导不启用
                objGuid.SetActive(false);
                break;
            case OnHookGuidStep.Step1:
                Step1();
                break;
            case OnHookGuidStep.Step2:
                Step2();
                break;
            case OnHookGuidStep.Step3:
                Step3();
                break;
            case OnHookGuidStep.Step4:
                Step4();
                break;
            case OnHookGuidStep.Step5:
                Step5();
                break;
            case OnHookGuidStep.Step6:
                Step6();
                break;
            case OnHookGuidStep.Step7:
                Step7();
                break;
            case OnHookGuidStep.Step8:
                Step8();
                break;
            case OnHookGuidStep.Step9:
                Step9();
                break;
            case OnHookGuidStep.Step10:
                Step10();
                break;
            case OnHookGuidStep.Step11:
                Step11();
                break;
            case OnHookGuidStep.Step12:
                Step12();
                break;
            case OnHookGuidStep.Step13:
                Step13();
                break;
            case OnHookGuidStep.Step14:
                Step14();
                break;
            case OnHookGuidStep.Step15:
                Step15();
                break;
            default:
                // Reached once IncreaseStep pushes the step past Step15, or for any other unlisted
                // value; the completion flag, the controller flag and the store buttons are set
                // together and the player data is saved with them.
                tPlayerData.tag_onHookGuid = true;
                m_OnHookController.tag_showGuid = false;
                GameDataController._instance.m_GameStrartController.btnStoreTalent.interactable = true;
                GameDataController._instance.m_GameStrartController.btnStoreDiamond.interactable = true;
                GameDataController._instance.m_GameStrartController.btnWatchADGetTalent.interactable = true;
                PlayerPrfsTools.Instance.SaveUserData(tPlayerData);
                objGuid.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 获得步骤的字符串
    /// </summary>
    /// <returns>The step tx.</returns>
    /// <param name="step">Step.</param>
    private string GetStepTx(OnHookGuidStep step = OnHookGuidStep.None)
    {
        // An explicit step wins; the default None argument means "use the stored step", so None
        // itself can never be requested explicitly.
        OnHookGuidStep tType = OnHookGuidStep.None;
        if (step != OnHookGuidStep.None)
        {
            tType = step;
        }
        else
        {
            LocalSelfJsonData PlayerData = PlayerPrfsTools.PlayData;
            tType = PlayerData.m_OnHookGuidStep;
        }
        // The caption key is the fixed prefix followed by the enum's integer value, so every step
        // needs a matching language entry.
        string tKey = "tx_code_OnHookGuidStep" + Convert.ToInt32(tType);
        return LanguageController.GetText(tKey);
    }

    /// <summary>
    /// 引导的前两句台词
    /// </summary>
    private void Step1()
    {
        ShowTalk(GetStepTx());
    }

    /// <summary>
    /// 引导左键解锁第一个利益
    /// </summary>
    private void Step2()
    {
        maskName = "mask_OnHook_1";
        // Highlights the unlock button of the first on-hook item; clicking the overlay runs that
        // button's own handlers and then IncreaseStep.
        UseStep_LU(m_OnHookController.listItems[0].btn_unlock);
    }

    /// <summary>
    /// 引导右键雇佣第一个利益
    /// </summary>
    private void Step3()
    {
        maskName = "mask_OnHook_2";
        UseStep_LU(m_OnHookController.listItems[0].btn_manager1);
    }

    /// <summary>
    /// 对第一个利益的介绍，包含对三个利益按钮的介绍。
    /// </summary>
    private void Step4()
    {
        // Caption-only step: no overlay button or talk box is opened, the manager panel's close
        // button is locked, and the full-screen mask is hidden so the screen underneath stays
        // usable.
        m_OnHookManagerSelect.btnClose.interactable = false;
        txMainWord.text = GetStepTx();
        // Fixed local position for the caption, shared with Step15.
        txMainWord.transform.localPosition = new Vector3(0f, -946f, 0f);
        txMainWord.gameObject.SetActive(true);
        objBgMaskAll.SetActive(false);
    }

    /// <summary>
    /// 引导玩家走进利益升级界面
    /// </summary>
    private void Step5()
    {
        ShowTalk(GetStepTx());
    }

    /// <summary>
    /// 对利益升级界面的介绍
    /// </summary>
    private void Step6()
    {
        ShowTalk(GetStepTx());
    }

    /// <summary>
    /// 引导玩家用右键升级，让玩家升级1等
    /// </summary>
    private void Step7()
    {
        maskName = "mask_OnHook_3";
        // Steps 7 to 10 use the same mask sprite and upgrade button; only the caption differs,
        // because GetStepTx builds its key from the current step.
        UseStep_RU(m_OnHookController.listItems[0].btn_upgrade);
    }

    /// <summary>
    /// 引导玩家右键升级，让玩家升级10等
    /// </summary>
    private void Step8()
    {
        maskName = "mask_OnHook_3";
        UseStep_RU(m_OnHookController.listItems[0].btn_upgrade);
    }

    /// <summary>
    /// 引导玩家右键升级，让玩家升级50等
    /// </summary>
    private void Step9()
    {
        maskName = "mask_OnHook_3";
        UseStep_RU(m_OnHookController.listItems[0].btn_upgrade);
    }

    /// <summary>
    /// 引导玩家右键升级，让玩家升级100等
    /// </summary>
    private void Step10()
    {
        maskName = "mask_OnHook_3";
        UseStep_RU(m_OnHookController.listItems[0].btn_upgrade);
    }

    /// <summary>
    /// 介绍利益升级以及对手动收益1次的介绍
    /// </summary>
    private void Step11()
    {
        ShowTalk(GetStepTx());
    }

    /// <summary>
    /// 指引玩家解锁第二个利益
    /// </summary>
    private void Step12()
    {
        maskName = "mask_OnHook_4";
        // Same overlay as Step2, but on the second item's unlock button.
        UseStep_LU(m_OnHookController.listItems[1].btn_unlock);
    }

    /// <summary>
    /// 介绍批量购买收益时间控件
    /// </summary>
    private void Step13()
    {
        ShowTalk(GetStepTx());
    }

    /// <summary>
    /// 引导玩家点击批量购买收益时间按钮，
    /// </summary>
    private void Step14()
    {
        maskName = "mask_OnHook_5";
        // The lower-left overlay is placed on the controller's multi-time button.
        UseStep_LD(m_OnHookController.btn_mulTime);
    }

    /// <summary>
    /// 介绍批量购买后玩家收益时间之和上限是4小时
    /// </summary>
    private void Step15()
    {
        // Same caption-only layout as Step4, without locking the manager close button.
        txMainWord.text = GetStepTx();
        txMainWord.transform.localPosition = new Vector3(0f, -946f, 0f);
        txMainWord.gameObject.SetActive(true);
        objBgMaskAll.SetActive(false);
    }

    /// <summary>
    /// 引导玩家用左上键处理真正逻辑
    /// </summary>
    private void UseStep_LU(Button btn)
    {
        txStep_LU.text = GetStepTx();
        // maskName must already hold the key for the current step, since it is read here and not
        // passed in.
        mask_LU.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHookGuid[maskName];
        // Button.onClick is a reference type, so the overlay now shares the target button's event
        // object; the IncreaseStep listener added next also sits on the real button until
        // IncreaseStep removes it.
        btnStep_LU.onClick = btn.onClick;
        btnStep_LU.onClick.AddListener(IncreaseStep);
        // Position and size are copied so the overlay's clickable area sits exactly over the
        // target button.
        btnStep_LU.transform.position = btn.transform.position;
        btnStep_LU.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
        objStep_LU.SetActive(true);
    }

    /// <summary>
    /// 引导玩家用左下键处理真正逻辑
    /// </summary>
    private void UseStep_LD(Button btn)
    {
        txStep_LD.text = GetStepTx();
        mask_LD.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHookGuid[maskName];
        btnStep_LD.onClick = btn.onClick;
        btnStep_LD.onClick.AddListener(IncreaseStep);
        btnStep_LD.transform.position = btn.transform.position;
        btnStep_LD.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
        objStep_LD.SetActive(true);
    }

    /// <summary>
    /// 引导玩家用右上键处理真正的逻辑
    /// </summary>
    private void UseStep_RU(Button btn)
    {
        txStep_RU.text = GetStepTx();
        mask_RU.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHookGuid[maskName];
        btnStep_RU.onClick = btn.onClick;
        btnStep_RU.onClick.AddListener(IncreaseStep);
        btnStep_RU.transform.position = btn.transform.position;
        btnStep_RU.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
        objStep_RU.SetActive(true);
    }

    /// <summary>
    /// 引导玩家用右下键处理真正的逻辑
    /// </summary>
    private void UseStep_RD(Button btn)
    {
        txStep_RD.text = GetStepTx();
        mask_RD.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHookGuid[maskName];
        btnStep_RD.onClick = btn.onClick;
        btnStep_RD.onClick.AddListener(IncreaseStep);
        btnStep_RD.transform.position = btn.transform.position;
        btnStep_RD.gameObject.GetComponent<RectTransform>().sizeDelta = btn.gameObject.GetComponent<RectTransform>().sizeDelta;
        objStep_RD.SetActive(true);
    }

    /// <summary>
    /// 处理说话框的情况
    /// </summary>
    /// <param name="words"> Words.要说的话</param>
    private void ShowTalk(string words)
    {
        txTalk.text = words;
        objTalk.SetActive(true);
    }

    /// <summary>
    /// 关闭对话框
    /// </summary>
    public void CloseTalk()
    {
        // Talk steps advance here, when the dialog is closed.
        objTalk.SetActive(false);
        IncreaseStep();
    }

    /// <summary>
    /// 让引导进入下一步
    /// </summary>
    public void IncreaseStep()
    {
        // The enum is incremented as an integer, so the next step is whatever value follows; for
        // example, Step15 + 1 falls to ActGuid's default case.
        LocalSelfJsonData tPlayerData = PlayerPrfsTools.PlayData;
        tPlayerData.m_OnHookGuidStep += 1;
        PlayerPrfsTools.Instance.SaveUserData(tPlayerData);
        // Restores the full-screen mask that caption steps hide, and clears every overlay so only
        // the next step's UI is shown.
        objBgMaskAll.SetActive(true);
        objStep_LU.SetActive(false);
        objStep_LD.SetActive(false);
        objStep_RU.SetActive(false);
        objStep_RD.SetActive(false);
        txMainWord.gameObject.SetActive(false);
        // Detaches IncreaseStep from the shared click events, so the real buttons stop advancing
        // the guide once their step is over.
        btnStep_LU.onClick.RemoveListener(IncreaseStep);
        btnStep_LD.onClick.RemoveListener(IncreaseStep);
        btnStep_RU.onClick.RemoveListener(IncreaseStep);
        btnStep_RD.onClick.RemoveListener(IncreaseStep);
        // Re-enters ActGuid to show the step just saved.
        ActGuid();
        return;
    }

    /// <summary>
    /// 返回步骤数量
    /// </summary>
    /// <returns>The step count.</returns>
    public int GetStepCount()
    {
        // Counts every enum name, including None.
        return Enum.GetNames(OnHookGuidStep.None.GetType()).Length;
    }

    /// <summary>
    /// 检测当前引导的步骤是否还没有超出最大步骤。
    /// </summary>
    public bool IfLocalGuidStepBigger()
    {
        LocalSelfJsonData tPlayerData = PlayerPrfsTools.PlayData;
        // Returns true while the stored step's integer value is at most the name count minus one;
        // with N names that is values 0 to N−1. The count is taken through the controller's guide
        // instance, not this one.
        return (int)tPlayerData.m_OnHookGuidStep <= GameDataController._instance.m_OnHookController.m_OnHookGuid.GetStepCount() - 1 ? true : false;
    }
}
