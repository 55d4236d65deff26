/*
 * Defines a hidden appointment person who can be married once any filming exists, and who while
 * married raises the player's film income rate by a fixed step.
 */
using UnityEngine;

public class Appointment_Ps_Japanese : Appointment_Person
{
    /// <summary>
    /// Added in Marry and subtracted in Divorce, so a rate r becomes r + 0.2 and then returns to r.
    /// Repeating either call without the other makes the rate drift.
    /// </summary>
    double filmIncomeUpRate = 0.2;
    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
		
        m_Player.filmIncomeUpRate += filmIncomeUpRate;
    }
    public override bool MarryCondition()
    {
        if (GameDataController._instance.m_BBC_FilmingController.ifHadFilming())
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        m_Player.filmIncomeUpRate -= filmIncomeUpRate;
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
