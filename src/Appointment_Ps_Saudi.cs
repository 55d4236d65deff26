/*
 * Defines a hidden appointment person who needs at least two owned coal mines to marry. Marry and
 * Divorce each flip the player's coal-to-petroleum flag and then call ExChangeCoalAndPetroleum, so
 * the exchange runs on both transitions.
 */
using UnityEngine;

public class Appointment_Ps_Saudi : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        // Set before the exchange call, so any read of the flag during the exchange gets the new
        // value; Divorce keeps the same order.
        m_Player.tag_turnCoalToPetroleum = true;
        GameDataController._instance.m_BBC_CoalMineController.ExChangeCoalAndPetroleum();
    }
    public override bool MarryCondition()
    {
        if (GameDataController._instance.m_BBC_CoalMineController.GetOwnCoalCount() >= 2)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();

        m_Player.tag_turnCoalToPetroleum = false;
        GameDataController._instance.m_BBC_CoalMineController.ExChangeCoalAndPetroleum();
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
