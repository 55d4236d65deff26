/*
 * Defines a hidden appointment person who can be married after at least one challenge success, and
 * who while married sets the player's flag for a shorter XinPianChang freeze. Marry and Divorce
 * mirror each other: each subscribes or unsubscribes the yearly property change, sets or clears
 * the flag, and refreshes the industry. CheckAppearCondition reveals the person and its button.
 */
using UnityEngine;

public class Appointment_Ps_American : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        // Events keep duplicate handlers, so a second Marry without a Divorce between makes the
        // yearly change run twice per year.
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        m_Player.tag_reduceXianPianChangFreezeTime = true;
        UpdateXinPianChang(true);
    }
    public override bool MarryCondition()
    {
        if (GameDataController._instance.m_ChallengeController.GetSuccessCount() >= 1)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        m_Player.tag_reduceXianPianChangFreezeTime = false;
        UpdateXinPianChang(false);
    }
    public override void CheckAppearCondition()
    {
        tag_Show = true;
        objAppointmentRedPoint.SetActive(true);
        string content = string.Format(LanguageController.GetText("tx_code_MeetPersonTip"), name, meetWords);
        GameHintController._instance.ShowAppointmentHidePersonEventHint(content, true);
        objBtn.transform.SetSiblingIndex(0);
        objBtn.SetActive(true);
    }

    public override void ResetData()
    {
        ResetDefaultData();
    }

    /// <summary>
    /// Keeps the last industry named XinPianChang and returns if there is none. When
    /// tag_changeFreeze is true and that industry is frozen, it first calls ChangeFreezeTime(1);
    /// the state is refreshed in every other case as well.
    /// </summary>
    private void UpdateXinPianChang(bool tag_changeFreeze = false)
    {
        Industry_Type xinpianchang = null;
        foreach (Industry_Type item in GameDataController._instance.m_IndustryController.GetIndustryTypesList())
        {
            if (item.GetData().m_IndustryName == IndustryName.XinPianChang)
            {
                xinpianchang = item;
            }
        }

        if (xinpianchang == null)
        {
            return;
        }
        if(tag_changeFreeze && xinpianchang.GetCurrentState() == IndustryState.freeze)
        {
            xinpianchang.ChangeFreezeTime(1);
        }
        xinpianchang.UpdateIndustryState();
    }
}
