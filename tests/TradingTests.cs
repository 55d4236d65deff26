/*
 * Plays whole trading runs through Play sessions and checks the money, holdings, texts and sounds
 * that result. Most tests call play.Begin() to start a run. They then either send scripted
 * commands ("Item_Shop#7.OnClick", "ShopController.buyCount_Slider = 100", "click
 * UIController.btnRetire") or call Player methods directly. Game state lives in static
 * GameDataController fields such as year, isGameStart, isill, itemDatas and IndustryDatas, which
 * tests set directly to reach a case. Rows are addressed as Type#n counting from 1, so
 * IndustryDatas[2] is shown by Industry_Type#3 and itemDatas[6] by Item_Shop#7. TradingRuleTests
 * exercise Player and IndustryBuyData rules with hand-built pack rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TradingJobTests
{
    /// <summary>
    /// Gets the Text component of the scene object with this name.
    /// </summary>
    static Text TextOf(string name)
    {
        return Play.Obj(name).GetComponent<Text>();
    }

    [Fact]
    public void ANewRunRollsAnIdentityAndFillsTheScreen()
    {
        using (Play play = new Play())
        {
            play.Do("GameLoadingController.EnterGame");
            // Every item's p_Low..p_Height pair is set to 0..100 before the run begins. The
            // opening hint checked below must then name the first item's height_Text.
            foreach (ItemData item in GameDataController.itemDatas)
            {
                item.p_Low = 0;
                item.p_Height = 100;
            }
            List<string> output = play.Do("UIController.OnClickBeginGame");
            Player p = Play.Player;
            Assert.Equal(20, GameDataController.year);
            Assert.True(GameDataController.isGameStart);
            // Start money depends on the rolled identity: index 0 takes difficult_Money, 1 takes
            // normal_Money and 2 takes simple_Money. So identity 2, for example, starts with
            // simple_Money.
            long[] cash = { p.difficult_Money, p.normal_Money, p.simple_Money };
            int identity = (int)p.GetIdentity();
            Assert.Equal(cash[identity], p.money);
            IdentityController icon = Play.Get<IdentityController>();
            // The identity icon uses the sprite at the same index.
            Assert.Same(icon.identity_Sprites[identity], icon.identity_Image.sprite);
            Assert.Contains(output, line => line.StartsWith("GameHintController.hint_Text: 你") && line.Contains(" | " + GameDataController.itemDatas[0].height_Text));
            Assert.StartsWith("20岁", p.GetPlayerRecord()[0]);
            // A new run shows eight goods rows and five company rows. The top bar shows year 20 of
            // a last year 70 and the money, and the next-year button is enabled.
            Assert.Equal(8, Play.Active<Item_Shop>().Count);
            Assert.Equal(5, Play.Active<Industry_Type>().Count);
            Assert.Contains("UIController.yera_UI: 20", output);
            Assert.Contains("UIController.maxYera_UI: 70", output);
            Assert.Contains("UIController.money_UI: " + p.money, output);
            Assert.True(Play.Obj("UIController.btnNextYear").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void NextYearRepricesGoodsAndCompanies()
    {
        using (Play play = new Play())
        {
            play.Begin();
            IndustryData estate = GameDataController.IndustryDatas[1];
            // Estate (data 1) is made to rise by one and electronics (data 2) to fall by 0.5 for
            // the coming year, so both colour cases can be checked.
            estate.r_Price_Data[1] = estate.r_Price_Data[0] + 1f;
            IndustryData elec = GameDataController.IndustryDatas[2];
            elec.r_Price_Data[1] = elec.r_Price_Data[0] - 0.5f;
            List<string> output = play.Do("GameHintController.CloseHint", "UIController.OnClickNextYear");
            Assert.Equal(21, GameDataController.year);
            Assert.Contains("UIController.yera_UI: 21", output);
            Assert.Contains(output, line => line.StartsWith("Item_Shop#8.price_UI: "));
            // A rising price is wrapped in the c4473d colour tag and a falling one in 3d6e53, on
            // rows 2 and 3 for data 1 and 2.
            Assert.Equal("<color=#c4473dFF>" + estate.r_Price_Data[1] + "</color>", Play.Get<Industry_Type>(2).price_UI.text);
            Assert.Equal("<color=#3d6e53FF>" + elec.r_Price_Data[1] + "</color>", Play.Get<Industry_Type>(3).price_UI.text);
        }
    }

    [Fact]
    public void DividendsArePaidOnceTheFreezeTimeIsOver()
    {
        using (Play play = new Play())
        {
            play.Begin();
            IndustryData game = GameDataController.IndustryDatas[0];
            // Every yearly price of the game company is pinned to basePrice, so the dividend
            // depends only on count, price and income.
            for (int i = 0; i < game.r_Price_Data.Count; i++)
            {
                game.r_Price_Data[i] = game.basePrice;
            }
            Player p = Play.Player;
            p.money = 100000;
            // Founding with create starts the holding frozen for freezeTime years. Each next year
            // takes one off, and the row shows the years left.
            p.BuyIndustry(0, 1000, game.basePrice, IndustryState.create);
            Assert.Equal(game.freezeTime, p.GetIndustryCurrentFreezeTime(0));
            play.Do("UIController.OnClickNextYear");
            Assert.Equal(game.freezeTime - 1, p.GetIndustryCurrentFreezeTime(0));
            Assert.Equal("发展中(1年)", Play.Get<Industry_Type>(1).freezeText_UI.text);
            play.Do("UIController.OnClickNextYear");
            long before = p.money;
            List<string> output = play.Do("UIController.OnClickNextYear");
            // The dividend is count × price × income / 100, truncated to a long: with basePrice 10
            // and income 5, 1000 × 10 × 5 / 100 = 500. It arrives on the third year and plays the
            // add-money sound.
            long dividend = (long)(1000 * game.basePrice * game.income / 100f);
            Assert.Equal(before + dividend, p.money);
            Assert.Contains(output, line => line.Contains("游戏公司获得分红： | " + dividend));
            Assert.Contains("sound: GameSoundController.addMoney_Sound", output);
        }
    }

    [Fact]
    public void ACompanyUnderItsStopPriceClosesWithItsPayout()
    {
        using (Play play = new Play())
        {
            play.Begin();
            IndustryData elec = GameDataController.IndustryDatas[2];
            elec.r_Price_Data[0] = elec.basePrice;
            // Next year's price is half the stop price (basePrice × stop_K × 0.5), so the company
            // closes that year.
            elec.r_Price_Data[1] = elec.basePrice * elec.stop_K * 0.5f;
            Player p = Play.Player;
            p.money = 100000;
            p.BuyIndustry(2, 1000, elec.basePrice, IndustryState.create);
            long before = p.money;
            List<string> output = play.Do("UIController.OnClickNextYear");
            // The payout is count × new price × sale_K, rounded by Convert.ToInt64. The shares
            // drop to 0, the hint names the payout, the story gets a first-setback entry and row 3
            // shows its closed overlay.
            long payout = System.Convert.ToInt64(1000 * elec.r_Price_Data[1] * elec.sale_K);
            Assert.Equal(before + payout, p.money);
            Assert.Equal(0, p.GetIndustryTotalCountByNo(2));
            Assert.Contains(output, line => line.Contains("电子公司经营不善倒闭了") && line.Contains("收回" + payout + "元"));
            Assert.Contains("21岁第一次遇到了事业挫折，投资的电子公司倒闭了", p.GetPlayerRecord());
            Assert.True(Play.Get<Industry_Type>(3).closeObj_UI.activeSelf);
        }
    }

    [Fact]
    public void PoorHealthPutsThePlayerInHospitalUntilCured()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            // Health falls by 50, and the next year puts the player in hospital with the ill panel
            // shown. One more year says one year remains, and the third year discharges the player
            // with health back at 100.
            p.ChangeHealth(-50);
            play.Do("UIController.OnClickNextYear");
            Assert.True(GameDataController.isill);
            Assert.True(Play.Get<UIController>().ill_State_Obj.activeSelf);
            List<string> output = play.Do("UIController.OnClickNextYear");
            Assert.Contains(output, line => line.Contains("正在住院疗养，还需1年才能出院"));
            output = play.Do("UIController.OnClickNextYear");
            Assert.Contains(output, line => line.Contains("你已康复出院"));
            Assert.False(GameDataController.isill);
            Assert.Equal(100, p.GetHealth());
        }
    }

    [Fact]
    public void MilestonesGoIntoTheStory()
    {
        using (Play play = new Play())
        {
            play.Begin();
            // Two million in cash is enough for the millionaire entry at age 21.
            Play.Player.money = 2000000;
            play.Do("UIController.OnClickNextYear");
            Assert.Contains("21岁崭露头角，成为百万富翁", Play.Player.GetPlayerRecord());
        }
    }

    [Fact]
    public void At70ThePromptComesFirstThenTheGameEndsAndANewRunCanBegin()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Play.Player.money = 123456;
            // Buying item 7 gives one pack row, which the game end must hide.
            play.Do("Item_Shop#7.OnClick", "ShopController.OnClickBuy");
            Assert.Single(Play.Active<Item_Pack>());
            GameDataController.year = 69;
            // Starting from 69, two next-year clicks stop at 70 with the before-game-over prompt
            // open instead of ending the run.
            play.Do("UIController.OnClickNextYear", "UIController.OnClickNextYear");
            Assert.Equal(70, GameDataController.year);
            Assert.True(Play.Get<UIController>().beforeGameOver_UI.activeSelf);
            // Retiring ends the run: isGameStart turns false, and the game-over panel shows the
            // story from age 20 and the highest total. Next-year is disabled, and no pack row
            // stays active.
            List<string> output = play.Do("click UIController.btnRetire");
            Assert.False(GameDataController.isGameStart);
            Assert.True(Play.Obj("GameOverUIController").activeSelf);
            Assert.Contains(output, line => line.StartsWith("GameOverUIController.record_UI: 20岁"));
            Assert.Contains("GameOverUIController.totalMoneyMax_UI: 最高总资产：" + Play.Player.GetTotalMoneyMax(), output);
            Assert.False(Play.Obj("UIController.btnNextYear").GetComponent<Button>().interactable);
            Assert.DoesNotContain(Scene.All<Item_Pack>(), row => row.gameObject.activeInHierarchy);

            // Beginning again resets the year to 20 and hides the game-over panel.
            play.Do("UIController.OnClickBeginGame");
            Assert.Equal(20, GameDataController.year);
            Assert.True(GameDataController.isGameStart);
            Assert.False(Play.Obj("GameOverUIController").activeSelf);
        }
    }

    [Fact]
    public void BuyingGoodsAndEachRefusal()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            // Each refusal is reached by setting one static flag or the money. A run not started
            // plays the failure sound, being ill gives the hospital hint, and one coin gives the
            // not-enough-money hint.
            GameDataController.isGameStart = false;
            Assert.Contains("sound: GameSoundController.click_Failed_Sound", play.Do("Item_Shop#1.OnClick"));
            GameDataController.isGameStart = true;
            GameDataController.isill = true;
            Assert.Contains(play.Do("Item_Shop#1.OnClick"), line => line.Contains("你正在住院"));
            GameDataController.isill = false;

            p.money = 1;
            play.Do("Item_Shop#1.OnClick");
            Assert.Contains("GameHintController.hint_Text: 钱不够了！", play.Do("ShopController.OnClickBuy"));

            p.money = 1000000000;
            // A hundred of item 7 fill the 100-unit pack, so any further purchase is refused for
            // room, with the failure sound.
            play.Do("Item_Shop#7.OnClick", "ShopController.buyCount_Slider = 100", "ShopController.OnClickBuy");
            Assert.Equal(100, p.GetItemCurrentCount());
            play.Do("Item_Shop#7.OnClick");
            List<string> output = play.Do("ShopController.OnClickBuy");
            Assert.Contains(output, line => line.Contains("背包放不下了"));
            Assert.Contains("sound: GameSoundController.click_Failed_Sound", output);

            // With room raised to 1000, four more kinds make five rows, and a sixth kind is
            // refused for too many kinds.
            p.item_MaxCount = 1000;
            for (int i = 1; i <= 4; i++)
            {
                play.Do("Item_Shop#" + i + ".OnClick", "ShopController.OnClickBuy");
            }
            Assert.Equal(5, Play.Active<Item_Pack>().Count);
            play.Do("Item_Shop#5.OnClick");
            Assert.Contains(play.Do("ShopController.OnClickBuy"), line => line.Contains("种类太多"));
        }
    }

    [Fact]
    public void SellingGoodsRefreshesRowsAndCapacity()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 100000;
            // Twenty of item 7 (itemDatas[6]) are bought, then five are sold at its current price.
            // The row count, the ( held/room ) label and the add-money sound all update.
            play.Do("Item_Shop#7.OnClick", "ShopController.buyCount_Slider = 20", "ShopController.OnClickBuy");
            int price = GameDataController.itemDatas[6].GetCurrentPrice();
            long before = p.money;
            play.Do("Item_Pack.OnClick", "SealController.count_Slider = 5");
            List<string> output = play.Do("SealController.OnClickSeal");
            Assert.Equal(before + 5 * price, p.money);
            Assert.Contains("Item_Pack#1.count_UI: 15", output);
            Assert.Contains("PackControl.showPackCount_UI: ( 15/100 )", output);
            Assert.Contains("sound: GameSoundController.addMoney_Sound", output);
            // Selling again with the slider untouched leaves no active row that has a count label.
            play.Do("Item_Pack.OnClick", "SealController.OnClickSeal");
            Assert.Empty(Play.Active<Item_Pack>().FindAll(r => r.count_UI != null));
        }
    }

    [Fact]
    public void BuyingPackRoom()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 10000;
            // Five steps of room cost 2500 here (10000 → 7500) and raise room from 100 to 105.
            // With 100 money the purchase is refused, and room stays 105.
            play.Do("PackControl.OnClickBuyPackRoom", "BuyPackRoom.count_Slider = 5");
            List<string> output = play.Do("BuyPackRoom.OnClickBuy");
            Assert.Equal(105, p.item_MaxCount);
            Assert.Equal(7500, p.money);
            Assert.Contains("PackControl.showPackCount_UI: ( 0/105 )", output);
            p.money = 100;
            play.Do("PackControl.OnClickBuyPackRoom");
            Assert.Contains("GameHintController.hint_Text: 钱不够了！", play.Do("BuyPackRoom.OnClickBuy"));
            Assert.Equal(105, p.item_MaxCount);
        }
    }

    [Fact]
    public void FoundingACompanyBuyingMoreAndTheRefusals()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 1000000;
            play.Do("ObjectShowORHide.ShowObj Game.pageCompany");
            // With the run not started, the buy dialog does not open; while ill, the hospital hint
            // appears instead.
            GameDataController.isGameStart = false;
            play.Do("Industry_Type#3.OnClickBuy");
            Assert.False(Play.Get<BuyIndustryController>().gameObject.activeSelf);
            GameDataController.isGameStart = true;
            GameDataController.isill = true;
            Assert.Contains(play.Do("Industry_Type#3.OnClickBuy"), line => line.Contains("你正在住院"));
            GameDataController.isill = false;

            IndustryData elec = GameDataController.IndustryDatas[2];
            play.Do("Industry_Type#3.OnClickBuy");
            // The dialog starts at 5 hands. Buying founds electronics with createCount shares and
            // the full freeze time, adds a story entry, and makes the row total show 5.
            Assert.Equal("5手", Play.Get<BuyIndustryController>().count_UI.text);
            List<string> output = play.Do("BuyIndustryController.OnClickBuy");
            Assert.Equal(elec.createCount, p.GetIndustryTotalCountByNo(2));
            Assert.Equal(elec.freezeTime, p.GetIndustryCurrentFreezeTime(2));
            Assert.Contains("20岁正式开始创业，创立了一家电子公司", p.GetPlayerRecord());
            Assert.Contains(output, line => line.StartsWith("Industry_Type#3.totalCount_UI: ") && line.Contains(">5<"));

            // Two more hands add 200 shares, so one hand is 100 shares.
            play.Do("Industry_Type#3.OnClickBuy", "BuyIndustryController.count_Slider = 2", "BuyIndustryController.OnClickBuy");
            Assert.Equal(elec.createCount + 200, p.GetIndustryTotalCountByNo(2));

            // Founding a second, different company is refused with a hint.
            Assert.Contains("GameHintController.hint_Text: 您已经创立了一家公司了！", play.Do("Industry_Type#1.OnClickBuy"));
        }
    }

    [Fact]
    public void SellingShares()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 1000000;
            play.Do("ObjectShowORHide.ShowObj Game.pageCompany", "Industry_Type#3.OnClickBuy", "BuyIndustryController.OnClickBuy");
            float price = Play.Get<Industry_Type>(3).GetPrice();
            long before = p.money;
            play.Do("Industry_Type#3.OnClickSale");
            Assert.Equal("5手", Play.Get<SaleIndustryController>().hold_UI.text);
            // Selling 2 of the 5 hands takes 200 shares off, leaving 300, and pays 200 × price
            // truncated to a long. The second sale, with the slider left as is, ends with freeze
            // time -1.
            play.Do("SaleIndustryController.count_Slider = 2", "SaleIndustryController.OnClickSale");
            Assert.Equal(300, p.GetIndustryTotalCountByNo(2));
            Assert.Equal(before + (long)(200 * price), p.money);
            play.Do("Industry_Type#3.OnClickSale", "SaleIndustryController.OnClickSale");
            Assert.Equal(-1, p.GetIndustryCurrentFreezeTime(2));
        }
    }

    [Fact]
    public void TheHospitalShowsItsCostAndHeals()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            // Full health gets the no-treatment text. At 70 health the cost reads 2192, and 100
            // money is not enough (overlay and failure sound). 5000 pays, restores health to 100,
            // leaves 2808 and closes the dialog; while ill, the dialog shows the in-hospital text
            // instead.
            Assert.Contains("HospitalController.notNeed_Text: 无需接受医疗服务", play.Do("click UIController.btnHospital"));
            play.Do("click HospitalController.btnClose");
            p.ChangeHealth(-30);
            p.money = 100;
            Assert.Contains("HospitalController.cost_UI: 需要花费：2192", play.Do("click UIController.btnHospital"));
            List<string> output = play.Do("HospitalController.OnClickOK");
            Assert.True(Play.Get<HospitalController>().notEnough_Obj.activeSelf);
            Assert.Contains("sound: GameSoundController.click_Failed_Sound", output);
            play.Do("click HospitalController.btnClose");
            p.money = 5000;
            play.Do("click UIController.btnHospital");
            Assert.Contains("sound: GameSoundController.costMoney_Sound", play.Do("HospitalController.OnClickOK"));
            Assert.Equal(100, p.GetHealth());
            Assert.Equal(5000 - 2192, p.money);
            Assert.False(Play.Get<HospitalController>().gameObject.activeSelf);
            GameDataController.isill = true;
            Assert.Contains("HospitalController.notNeed_Text: 您正处于住院疗养中", play.Do("click UIController.btnHospital"));
        }
    }
}

public class TradingRuleTests
{
    /// <summary>The first row the pack shows, once the frame has replaced the old rows.</summary>
    static Item_Pack FirstRow(Play play)
    {
        play.Do("wait 0.05");
        return Play.Get<PackControl>().transform.GetChild(0).GetComponent<Item_Pack>();
    }

    static Item_Pack Pack(ItemData data, long count, long total)
    {
        // Builds a row outside the pack holding count units that cost total in all; UpdatePerPrice
        // derives its per-unit price.
        Item_Pack item = new GameObject("bought").AddComponent<Item_Pack>();
        item.SetData(data);
        item.count = count;
        item.totalMoney = total;
        item.UpdatePerPrice();
        return item;
    }

    [Fact]
    public void BuyItemToPackChecksRoomThenKinds()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            List<ItemData> items = GameDataController.itemDatas;
            p.item_MaxCount = 10;
            // With room 10, eleven units return -2. Four units for 400 and one for 700 both return
            // 1 and merge into one row: (400 + 700) / 5 = 220 per unit.
            Assert.Equal(-2, p.BuyItemToPack(Pack(items[0], 11, 11)));
            Assert.Equal(1, p.BuyItemToPack(Pack(items[0], 4, 400)));
            Assert.Equal(1, p.BuyItemToPack(Pack(items[0], 1, 700)));
            Assert.Equal(220, FirstRow(play).GetPerPrice());
            p.item_MaxCount = 100;
            // With room 100, four more kinds make five. A sixth kind returns -1, while more of a
            // kind already held still returns 1.
            for (int i = 1; i < 5; i++)
            {
                Assert.Equal(1, p.BuyItemToPack(Pack(items[i], 1, 1)));
            }
            Assert.Equal(-1, p.BuyItemToPack(Pack(items[5], 1, 1)));
            Assert.Equal(1, p.BuyItemToPack(Pack(items[4], 1, 1)));
        }
    }

    [Fact]
    public void SealItemBranches()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            ItemData seeds = GameDataController.itemDatas[6];
            // Money starts at 0 and the 10-for-100 purchase is charged. Selling 4 at 30 then
            // leaves 120 − 100 = 20, with 6 left worth 60 at 10 each.
            p.money = 0;
            p.BuyItemToPack(Pack(seeds, 10, 100));
            Assert.True(p.SealItem(seeds.name, 4, 30));
            Assert.Equal(120 - 100, p.money);
            Assert.Equal(6, p.GetItemCurrentCount());
            Assert.Equal(60, FirstRow(play).totalMoney);
            // Asking for 9 when 6 are held still succeeds and sells all 6 (6 × 30 = 180); with
            // none left, SealItem returns false.
            Assert.True(p.SealItem(seeds.name, 9, 30));
            Assert.Equal(20 + 180, p.money);
            Assert.Equal(0, p.GetItemCurrentCount());
            Assert.False(p.SealItem(seeds.name, 1, 30));
        }
    }

    [Fact]
    public void CompanyHoldingsAverageEarnCloseAndSell()
    {
        // Runs without a Play: one IndustryData with basePrice 10, income 5, sale_K 0.5,
        // freezeTime 1 and a single price of 10 for year 0.
        IndustryData data = new IndustryData();
        data.basePrice = 10f;
        data.income = 5f;
        data.sale_K = 0.5f;
        data.freezeTime = 1;
        data.r_Price_Data.Add(10f);
        data.GetCurrentPriceByYear(0);
        IndustryBuyData hold = new IndustryBuyData();
        hold.m_Data = data;
        // RecoedBuyData(3, 333.333f) stores perPrice as 333.33, two decimals.
        hold.RecoedBuyData(3, 333.333f);
        Assert.Equal(333.33f, hold.perPrice);
        // While frozen the holding earns 0. After UpdateIndustryData the income is
        // Convert.ToInt64(3 × 10 × 0.05) = Convert.ToInt64(1.5) = 2.
        hold.ResetFreezeTime();
        Assert.Equal(0, hold.CalculateIncome());
        hold.UpdateIndustryData();
        Assert.Equal(System.Convert.ToInt64(3 * 10f * 0.05f), hold.CalculateIncome());
        // Closing pays 3 × 10 × 0.5 = 15, empties the holding and sets freeze time to -1; closing
        // again pays 0.
        Assert.Equal(15, hold.CloseIndustry());
        Assert.Equal(0, hold.total_Count);
        Assert.Equal(-1, hold.currentFreezeTime);
        Assert.Equal(0, hold.CloseIndustry());
        // Ten at 3 cost 30 in all. Selling 4 leaves 6 × 3 = 18, and selling the last 6 leaves 0
        // and freeze time -1.
        hold.RecoedBuyData(10, 3f);
        hold.ResetFreezeTime();
        hold.SaleIndustry(4);
        Assert.Equal(18, hold.total_Money);
        hold.SaleIndustry(6);
        Assert.Equal(0, hold.total_Money);
        Assert.Equal(-1, hold.currentFreezeTime);
    }

    [Fact]
    public void StressOnlyCountsForTheRichAndHealthy()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            // Each step records the last total, changes cash, then records the current total.
            // 600000 → 1000000 costs 10 health (90), 1000000 → 400000 costs none, 3000000 →
            // 1000000 costs 10 more (80), and while ill 1000000 → 9000000 costs none.
            p.ill_P = 100;
            p.money = 600000;
            p.UpdateLastTotalMoney();
            p.money = 1000000;
            p.UpdateCurrentTotalMoney();
            Assert.Equal(90, p.GetHealth());
            p.UpdateLastTotalMoney();
            p.money = 1000000 * 4 / 10;
            p.UpdateCurrentTotalMoney();
            Assert.Equal(90, p.GetHealth());
            p.money = 3000000;
            p.UpdateLastTotalMoney();
            p.money = 1000000;
            p.UpdateCurrentTotalMoney();
            Assert.Equal(80, p.GetHealth());
            GameDataController.isill = true;
            p.UpdateLastTotalMoney();
            p.money = 9000000;
            p.UpdateCurrentTotalMoney();
            Assert.Equal(80, p.GetHealth());
        }
    }

    [Fact]
    public void IllnessStartsUnder60AndEndsAfterItsTime()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            // Health 59 is under 60, so the first UpdateillTime starts a two-year stay. The count
            // goes 2, 1, then -1, with isill false and health restored to 100.
            p.ChangeHealth(-41);
            p.UpdateillTime();
            Assert.True(GameDataController.isill);
            Assert.Equal(2, p.GetCurrentillTime());
            p.UpdateillTime();
            Assert.Equal(1, p.GetCurrentillTime());
            p.UpdateillTime();
            Assert.False(GameDataController.isill);
            Assert.Equal(-1, p.GetCurrentillTime());
            Assert.Equal(100, p.GetHealth());
        }
    }

    [Fact]
    public void OneBigJumpAddsEveryMilestoneOnce()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            int before = p.GetPlayerRecord().Count;
            // Two billion at once adds four milestone entries in one call and raises the recorded
            // maximum; a second call adds none.
            p.money = 2000000000;
            p.RecordByTotalMoney();
            Assert.Equal(before + 4, p.GetPlayerRecord().Count);
            Assert.Equal(2000000000, p.GetTotalMoneyMax());
            p.RecordByTotalMoney();
            Assert.Equal(before + 4, p.GetPlayerRecord().Count);
        }
    }

    [Fact]
    public void OnlyAnotherCompanysSharesBlockFounding()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Player p = Play.Player;
            p.money = 100000;
            // Only electronics (2) is held, yet ifHasIndustry(2) is false and ifHasIndustry(0)
            // true. Here it answers whether a company other than the given one is held.
            p.BuyIndustry(2, 500, 1f, IndustryState.create);
            Assert.False(p.ifHasIndustry(2));
            Assert.True(p.ifHasIndustry(0));
        }
    }

    [Fact]
    public void HospitalCostGrowsWithAge()
    {
        using (Play play = new Play())
        {
            play.Begin();
            Play.Player.ChangeHealth(-10);
            // With the year set back to 17 and health at 90, the cost reads 1368.
            GameDataController.year = 17;
            Assert.Contains("HospitalController.cost_UI: 需要花费：1368", play.Do("click UIController.btnHospital"));
        }
    }
}
