/*
 * Defines a hidden appointment person who can be married once the player's item_MaxCount reaches
 * 200. While married, it sets tag_allowSealNotShow and subscribes the yearly property change.
 * Divorce clears both and hides the person.
 */
using UnityEngine;

public class Appointment_Ps_Turks : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        m_Player.tag_allowSealNotShow = true;
    }
    public override bool MarryCondition()
    {
        if (m_Player.item_MaxCount >= 200)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        m_Player.tag_allowSealNotShow = false;
    }
    public override void CheckAppearCondition()
    {
        tag_Show = true;
        objAppointmentRedPoint.SetActive(true);
        string content = string.Format(LanguageController.GetText("tx_code_MeetPersonTip"), name, meetWords);
        GameHintController._instance.ShowAppointmentHidePersonEventHint(content, true);
        objBtn.transform.SetSiblingIndex(0);
        // The button is moved to the first sibling before activation, so the newly revealed
        // person's button is placed first in its parent.
        objBtn.SetActive(true);
    }

    public override void ResetData()
    {
        ResetDefaultData();
    }
}
