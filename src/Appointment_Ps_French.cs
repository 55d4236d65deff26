/*
 * Defines a hidden appointment person who can be married once four persons reach good feeling 99.
 * While married, each yearly event may end the marriage by chance and pays a cash bonus scaled by
 * total money and by how many persons have any good feeling. SayGoodBye calls Divorce itself,
 * which unsubscribes every handler that Marry added.
 */
using UnityEngine;

public class Appointment_Ps_French : Appointment_Person
{
    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.ExtraAppointmentEventForEveryYear += SayGoodBye;
        UIController.ExtraAppointmentEventForEveryYear += AddCashByAssociatePersonCount;
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
    }
    public override bool MarryCondition()
    {
        // Counts persons at 99 or more; for example, feelings of 99, 100, 99, 99 and 50 give 4,
        // which allows marriage.
        int goodFeelingDegree = 0;
        foreach (var item in GameDataController.Appointment_Persons_Datas)
        {
            if (item.Value.curGoodFeeling >= 99)
            {
                goodFeelingDegree++;
            }
        }
        if (goodFeelingDegree >= 4)
        {
            return true;
        }
        return false;
        
    }
    public override void Divorce()
    {
        UIController.ExtraAppointmentEventForEveryYear -= SayGoodBye;
        UIController.ExtraAppointmentEventForEveryYear -= AddCashByAssociatePersonCount;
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

    private void AddCashByAssociatePersonCount()
    {
        long totalMoney = m_Player.GetTotalMoney();

        int associatePersonCount = 0;
       
        foreach (var item in GameDataController.Appointment_Persons_Datas)
        {
            if (item.Value.curGoodFeeling > 0)
            {
                associatePersonCount++;
            }
        }
        // Adds 0.1% of total money for each person with positive good feeling: a total of
        // 5,000,000 with 3 such persons gives 15,000. Convert.ToInt64 rounds the double to the
        // nearest whole number.
        long addMoney = System.Convert.ToInt64(totalMoney * 0.001 * associatePersonCount);
        m_Player.money += addMoney;
    }

    private void SayGoodBye()
    {
        // The integer overload returns 0 to 99, so the values 0 to 5 pass, which gives a 6% chance
        // on each yearly event.
        float t_chance = Random.Range(0, 100);
        if(t_chance <= 5f)
        {
            string sayingWords = string.Format(LanguageController.GetText("tx_code_frenchSayGoodBye"));
            GameHintController._instance.ShowOtherInformEventHint(sayingWords, false, true, false, HintType_Other.Common);
            Divorce();
        }
    }
}
