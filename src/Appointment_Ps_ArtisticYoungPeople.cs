/// <summary>
/// 年轻的美术人员
/// </summary>
public class Appointment_Ps_ArtisticYoungPeople : Appointment_Person
{
    /// <summary>
    /// Set true by Marry and false by Divorce and ResetData.
    /// </summary>
    public bool blYoung;//驯良
    /// <summary>
    /// Skill adds this amount to the player's money on every call, with no limit here.
    /// </summary>
    private long skillMoney = 2000000;//巨款
    public override void Associate()
    {
    }
    public override void Marry()
    {
        // Each Marry call adds one more yearly subscription, and Divorce removes one.
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
        blYoung = true;
        objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
    }
    public override bool MarryCondition()
    {
        // Marriage is allowed only when money is 10000 or less: 10000 passes, 10001 fails.
        if (m_Player.money <= 10000)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.AppointmentSpecialEventForEveryYear -= ChangeDefaultPropertyEveryYear;
        SetHideOnDivorcing();
        blYoung = false;
    }
    public override void CheckAppearCondition()
    {
        // Returning early means the hint and red point fire only the first time. ResetDefaultData
        // turns tag_Show off again for persons that are not "defalut".
        if (tag_Show)
        {
            return;
        }
        tag_Show = true;
        objAppointmentRedPoint.SetActive(true);
        string message = string.Format(LanguageController.GetText("tx_code_MeetPersonTip"), name, meetWords);
        GameHintController._instance.ShowAppointmentHidePersonEventHint(message,true);
        // Moving the button to index 0 puts the newly met person at the top of the list.
        objBtn.transform.SetSiblingIndex(0);
        objBtn.SetActive(true);
    }
    public override void ResetData()
    {
        blYoung = false;
        ResetDefaultData();
    }
    /// <summary>
    /// 技能事件
    /// </summary>
    public void Skill()
    {
        m_Player.money += skillMoney;
    }
}
