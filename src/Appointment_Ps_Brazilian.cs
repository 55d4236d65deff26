/*
 * Defines a hidden appointment person who can be married once at least one ball team is bought,
 * and who while married sets the player's ball team income flag. Divorce clears the flag and
 * removes the yearly subscription that Marry adds, so the two calls must alternate.
 */
using UnityEngine;

public class Appointment_Ps_Brazilian : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        m_Player.tag_upBallTeamIncomeRate = true;
    }
    public override bool MarryCondition()
    {
        // One bought team is enough; with zero teams marriage stays unavailable.
        if (GameDataController._instance.m_BBC_BallTeamController.GetBoughtTeamCount() >= 1)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        m_Player.tag_upBallTeamIncomeRate = false;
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
