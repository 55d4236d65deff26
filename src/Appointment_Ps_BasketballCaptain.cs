/// <summary>
/// 篮球队长
/// </summary>
public class Appointment_Ps_BasketballCaptain : Appointment_Person
{
    public override void Associate()
    {
    }
    public override void Marry()
    {
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
        objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
    }
    public override bool MarryCondition()
    {
        // Health must be strictly above 95: 96 qualifies, 95 does not.
        if (m_Player.GetHealth() > 95)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        // Removing the same handler that Marry added stops the yearly marriage effects.
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
    }
    /// <summary>
    /// The body is empty, so visibility is left to tag_Show as set by ResetDefaultData.
    /// </summary>
    public override void CheckAppearCondition()
    {
    }
    public override void ResetData()
    {
        ResetDefaultData();
    }
}
