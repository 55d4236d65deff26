/*
 * Defines a hidden appointment person who needs six or more gambling losses in a row to marry.
 * While married, each yearly event grants Goal goods in one of two ways. If a Goal entry exists in
 * the mid item data, 100 units are bought through the buy controller; otherwise money is paid at
 * the not-chosen goods price.
 */
using UnityEngine;

public class Appointment_Ps_SouthAfrican : Appointment_Person
{
    /// <summary>
    /// The item passed to BuyItemForAppointment as the goods bought each year.
    /// </summary>
    public Item_Shop gold = new Item_Shop();

    public override void Associate()
    {

    }
    public override void Marry()
    {
        UIController.ExtraAppointmentEventForEveryYear += AddGold;
        UIController.AppointmentSpecialEventForEveryYear += ChangeDefaultPropertyEveryYear;
		objRedPoint.SetActive(true);
        objKnapsackRedPoint.SetActive(true);
    }
    public override bool MarryCondition()
    {
        if (GameDataController._instance.m_Payment_Recreation_Gambling.GetContinuouslyFailCount() >= 6)
        {
            return true;
        }
        return false;
    }
    public override void Divorce()
    {
        UIController.ExtraAppointmentEventForEveryYear -= AddGold;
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

    public void AddGold()
    {
        foreach(var item in GameDataController.itemMidDatas)
        {
            if(item.Value.m_ItemName == ItemName.Goal)
            {
                // Returns after the first match, so the purchase happens once per year however
                // many entries match.
                GameDataController._instance.m_BuyController.BuyItemForAppointment(gold, 100, false);
                return;
            }
        }
        foreach(var item in GameDataController.itemDatas)
        {
            if(item.m_ItemName == ItemName.Goal)
            {
                // This loop has no return, so each Goal entry in itemDatas adds 100 times
                // notChooseGoodPrice; for example, a price of 50 adds 5,000 per entry.
                long t_addMoney = 100 * GameDataController._instance.notChooseGoodPrice;
                m_Player.money += t_addMoney;
                if (GameDataController._instance.tag_sellNotChooseGoods)
                {
                    // Cleared before the hint is shown, so the hint appears at most once until the
                    // tag is set again.
                    GameDataController._instance.tag_sellNotChooseGoods = false;
                    string content = string.Format(LanguageController.GetText("tx_code_GoodsMarketTip"), item.name, t_addMoney);
                    GameHintController._instance.ShowOtherInformEventHint(content, true, true, false, HintType_Other.Common);
                }
            }
        }
    }
}
