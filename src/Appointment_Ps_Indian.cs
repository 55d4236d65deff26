/*
 * Defines a hidden appointment person who can be married once the knapsack holds six or more
 * houses. While married, the player's children count flag is set and the yearly property change is
 * subscribed. Divorce reverses both and hides the person.
 */
using UnityEngine;

public class Appointment_Ps_Indian : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        // Events keep duplicates, so Marry must not run twice without a Divorce between.
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        m_Player.tag_upChildrenCount = true;
    }
    public override bool MarryCondition()
    {
        if (m_Player.knapsackController.GetHouseCount() >= 6)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        m_Player.tag_upChildrenCount = false;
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
}
