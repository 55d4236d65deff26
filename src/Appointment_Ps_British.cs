/*
 * Defines a hidden appointment person who needs 1000 reputation to marry. While married it joins
 * two yearly events: the shared property change and a flat cash bonus that pays only in late
 * years. Divorce removes both handlers.
 */
using UnityEngine;

public class Appointment_Ps_British : Appointment_Person
{
    /// <summary>
    /// Cash added to the player on each yearly event once the year passes 55.
    /// </summary>
    private long addCashAfterTargetYearNum = 1000000;

    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.ExtraAppointmentEventForEveryYear += AddCashAfterTargetYear;
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
    }
    public override bool MarryCondition()
    {
        if (m_Player.GetReputation() >= 1000)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.ExtraAppointmentEventForEveryYear -= AddCashAfterTargetYear;
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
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

    private void AddCashAfterTargetYear()
    {
        // The test is strictly greater, so year 55 pays nothing, and year 56 and every later year
        // add 1,000,000 each time the event fires.
        if(GameDataController.year > 55) { m_Player.money += addCashAfterTargetYearNum; }
    }
}
