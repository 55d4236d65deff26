/*
 * Builds the main trading screen. This covers the data and player objects, the hint popup, the
 * shop and pack with one prefab row per goods, the industry rows with their buy and sell dialogs,
 * and the HUD held by UIController. BuildShop and BuildPack run before BuildHud, because BuildHud
 * looks up the PackControl that BuildPack makes. The ui field saved here is read later by
 * BuildAds. Each dialog's parts are moved under its panel, so hiding the panel hides them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main screen of the trading game: HUD, shop, pack, companies, hospital, game over.</summary>
public static partial class Scene
{
    /// <summary>
    /// Parallel to itemNames: index i of both arrays describes one goods, and both hold eight
    /// entries, so a new key needs a name at the same index.
    /// </summary>
    static readonly string[] itemKeys = { "BTC", "Car", "Domain", "Goal", "Jade", "Phone", "Seeds", "White" };
    static readonly string[] itemNames = { "比特币", "二手车", "域名", "黄金", "翡翠", "手机", "种子", "白酒" };
    // In the order IndustryController reads them: Game, Estate, Elec, Drink, Online.
    static readonly string[] industryKeys = { "Game", "Estate", "Elec", "Drink", "Online" };

    /// <summary>
    /// Set by BuildHud and read by the builders that run after it.
    /// </summary>
    static UIController ui;

    /// <summary>
    /// Order matters here, because BuildHud needs the PackControl made by BuildPack.
    /// </summary>
    static void BuildMain(GameObject game)
    {
        Transform screen = game.transform;
        Add<GameDataController>("GameDataController", screen);
        // Tagged "Player", as the other scripts look for it.
        Add<Player>("Player", screen).tag = "Player";

        GameHintController hint = Add<GameHintController>("GameHintController", screen);
        Fill(hint);
        // The text is moved under hint_Obj, so hiding hint_Obj hides the text with it.
        hint.hint_Text.transform.SetParent(hint.hint_Obj.transform, false);
        hint.hint_Obj.SetActive(false);
        Btn("GameHintController.btnClose", hint.hint_Obj.transform, "知道了", hint, "CloseHint");

        BuildShop(pageGoods);
        BuildPack(pageGoods);
        BuildIndustry(pageCompany);
        BuildHud(screen);
    }

    static void BuildHud(Transform screen)
    {
        // Tagged "UIController" for scripts that look it up.
        ui = Add<UIController>("UIController", screen);
        ui.tag = "UIController";
        ui.topController = Add<TopController>("TopController", ui.transform);

        IdentityController identity = Add<IdentityController>("IdentityController", ui.transform);
        // Three identity sprites, in the order given.
        identity.identity_Sprites = new Sprite[] { Art("identity_Difficult"), Art("identity_Normal"), Art("identity_simple") };
        Fill(identity);
        // The identity image starts disabled while its object stays active.
        identity.identity_Image.enabled = false;
        ui.identityController = identity;

        // The hospital starts hidden; btnHospital on the action bar shows it.
        HospitalController hospital = Add<HospitalController>("HospitalController", ui.transform, false);
        Fill(hospital);
        // The cost and "not needed" parts are moved under their own panels, so each hides with its
        // panel.
        hospital.cost_UI.transform.SetParent(hospital.hospitalBG_Obj.transform, false);
        hospital.notNeed_Text.transform.SetParent(hospital.notNeed_Obj.transform, false);
        Btn("HospitalController.btnOK", hospital.hospitalBG_Obj.transform, "治疗", hospital, "OnClickOK");
        Label("HospitalController.notEnough_Obj.label", hospital.notEnough_Obj.transform, "钱不够，无法治疗");
        Btn("HospitalController.btnClose", hospital.transform, "离开", hospital.gameObject, "SetActive", false);
        ui.hospitalController = hospital;

        // The game-over panel starts hidden and is stored as ui.gameOver_UI before Fill(ui), so
        // Fill keeps it.
        GameOverUIController over = Add<GameOverUIController>("GameOverUIController", ui.transform, false);
        Fill(over);
        Btn("GameOverUIController.btnClose", over.transform, "关闭", over, "OnClickClose");
        ui.gameOver_UI = over.gameObject;

        // Fill runs after topController, identityController, hospitalController and gameOver_UI
        // are set, so only the panels still empty are created. These include health_State_Obj,
        // beforeGameOver_UI, beginGame_UI and closeGame_UI.
        Fill(ui);
        Label("UIController.health_State_Obj.label", ui.health_State_Obj.transform, "健康");
        Label("UIController.ill_State_Obj.label", ui.ill_State_Obj.transform, "住院中");
        ui.health_State_Obj.SetActive(false);
        ui.ill_State_Obj.SetActive(false);

        ui.beforeGameOver_UI.SetActive(false);
        Label("UIController.beforeGameOver_UI.label", ui.beforeGameOver_UI.transform, "你已经70岁了，到了退休的年纪。再过一年，这一生就要画上句号了。");
        // One click both hides the retirement prompt and calls OnClickNextYear.
        Button retire = Btn("UIController.btnRetire", ui.beforeGameOver_UI.transform, "安心退休", ui.beforeGameOver_UI, "SetActive", false);
        retire.onClick.AddPersistentListener(ui, "OnClickNextYear");

        // Starting a game calls OnClickBeginGame, hides the begin panel, shows the action bar
        // (closeGame_UI), and hides the game-over and retirement panels.
        Button begin = Btn("UIController.btnBegin", ui.beginGame_UI.transform, "开始新的人生", ui, "OnClickBeginGame");
        begin.onClick.AddPersistentListener(ui.beginGame_UI, "SetActive", false);
        begin.onClick.AddPersistentListener(ui.closeGame_UI, "SetActive", true);
        begin.onClick.AddPersistentListener(ui.gameOver_UI, "SetActive", false);
        begin.onClick.AddPersistentListener(ui.beforeGameOver_UI, "SetActive", false);

        // The action bar stays hidden until a game begins.
        ui.closeGame_UI.SetActive(false);
        Transform bar = ui.closeGame_UI.transform;
        // Found with true because the search must also reach objects built inactive; BuildPack
        // made this PackControl earlier.
        PackControl pack = screen.GetComponentInChildren<PackControl>(true);
        List<Button> actions = new List<Button>();
        actions.Add(Btn("UIController.btnNextYear", bar, "下一年", ui, "OnClickNextYear"));
        actions.Add(Btn("UIController.btnHospital", bar, "医院", hospital.gameObject, "SetActive", true));
        actions.Add(Btn("UIController.btnPackRoom", bar, "扩充背包", pack, "OnClickBuyPackRoom"));
        // ButtonController is handed the three action buttons in bar order: next year, hospital,
        // pack room.
        ButtonController buttons = Add<ButtonController>("ButtonController", screen);
        buttons.buttons = actions.ToArray();
    }

    /// <summary>
    /// Makes a prefab under the inactive prefab root, so Scene.All skips it. It adds the row
    /// script, an Image, an optional caption label, and the script's own UI fields through Fill.
    /// </summary>
    static GameObject Row(string name, System.Type script, string caption)
    {
        GameObject row = Prefab(name);
        Component c = row.AddComponent(script);
        row.AddComponent<Image>();
        if (caption != null)
        {
            Label(name + ".name", row.transform, caption);
        }
        Fill(c);
        return row;
    }

    /// <summary>One prefab a goods, in ItemName order: its name, its picture, a click on the row.</summary>
    static GameObject[] GoodsRows(string name, System.Type script)
    {
        // One prefab for each itemKeys entry, all sharing the given name. The row at index i shows
        // itemNames[i] and sprite "item_" plus itemKeys[i].
        GameObject[] rows = new GameObject[itemKeys.Length];
        for (int i = 0; i < itemKeys.Length; i++)
        {
            rows[i] = Row(name, script, itemNames[i]);
            Component c = rows[i].GetComponent(script);
            ((Image)script.GetField("itemNameImage_UI").GetValue(c)).sprite = Art("item_" + itemKeys[i]);
            // A Button on the row sends its click to the row script's OnClick.
            rows[i].AddComponent<Button>().onClick.AddPersistentListener(c, "OnClick");
        }
        return rows;
    }

    static void BuildShop(Transform page)
    {
        ShopController shop = Add<ShopController>("ShopController", page);
        shop.tag = "shop";
        shop.item_S = GoodsRows("Item_Shop", typeof(Item_Shop));
        Fill(shop);
        // The five parts of the buy dialog move under buy_UI, so opening or closing buy_UI shows
        // or hides all of them.
        foreach (Component c in new Component[] { shop.buyName_UI, shop.buyPrice_UI, shop.buyCount_Slider, shop.buyCount_UI, shop.buyTotal_UI })
        {
            c.transform.SetParent(shop.buy_UI.transform, false);
        }
        Btn("ShopController.btnBuy", shop.buy_UI.transform, "买入", shop, "OnClickBuy");
        Btn("ShopController.btnClose", shop.buy_UI.transform, "取消", shop, "OnClickClose");
    }

    static void BuildPack(Transform page)
    {
        // A separate parent for the dialogs keeps the pack's own children for its goods rows.
        GameObject dialogs = Obj("PackDialogs", page);
        PackControl pack = Add<PackControl>("PackControl", page);
        pack.tag = "pack";
        pack.item_P = GoodsRows("Item_Pack", typeof(Item_Pack));
        SealController seal = Add<SealController>("SealController", dialogs.transform);
        Fill(seal);
        Btn("SealController.btnSeal", seal.transform, "卖出", seal, "OnClickSeal");
        Btn("SealController.btnClose", seal.transform, "取消", seal, "OnClickClose");
        pack.seal_UI = seal.gameObject;

        // The pack-room dialog starts hidden; BuildAds finds it later with an inactive-aware
        // search.
        BuyPackRoom room = Add<BuyPackRoom>("BuyPackRoom", dialogs.transform, false);
        Fill(room);
        Btn("BuyPackRoom.btnBuy", room.transform, "购买", room, "OnClickBuy");
        Btn("BuyPackRoom.btnClose", room.transform, "取消", room, "OnClickClose");
        pack.buyPackRoom_UI = room.gameObject;
        // seal_UI and buyPackRoom_UI are set first, so Fill keeps them. The remaining filled
        // objects go under the dialogs parent instead of the pack.
        Fill(pack, dialogs.transform);
    }

    static void BuildIndustry(Transform page)
    {
        GameObject dialogs = Obj("IndustryDialogs", page);
        IndustryController industry = Add<IndustryController>("IndustryController", page);
        industry.tag = "IndustryPanel";
        // One slot per industryKeys entry, filled in the same index order.
        industry.IndustryType_Obj = new GameObject[industryKeys.Length];
        for (int i = 0; i < industryKeys.Length; i++)
        {
            // Uses no caption, as each row is told apart by its sprite, "industry_" plus the key.
            GameObject row = Row("Industry_Type", typeof(Industry_Type), null);
            Industry_Type type = row.GetComponent<Industry_Type>();
            type.industryImage_UI.sprite = Art("industry_" + industryKeys[i]);
            // Fill made openObj_UI, closeObj_UI and createObi_UI; each gets a status label here.
            Label("Industry_Type.openObj_UI.label", type.openObj_UI.transform, "经营中");
            Label("Industry_Type.closeObj_UI.label", type.closeObj_UI.transform, "已倒闭");
            Label("Industry_Type.createObi_UI.label", type.createObi_UI.transform, "可创立");
            type.freezeText_UI.transform.SetParent(type.freezeObj_UI.transform, false);
            Btn("Industry_Type.btnBuy", row.transform, "买入", type, "OnClickBuy");
            Btn("Industry_Type.btnSale", row.transform, "卖出", type, "OnClickSale");
            industry.IndustryType_Obj[i] = row;
        }
        // The buy and sell dialogs are created active, unlike the pack's room dialog.
        BuyIndustryController buy = Add<BuyIndustryController>("BuyIndustryController", dialogs.transform);
        Fill(buy);
        Btn("BuyIndustryController.btnBuy", buy.transform, "买入", buy, "OnClickBuy");
        Btn("BuyIndustryController.btnClose", buy.transform, "取消", buy, "OnClickClose");
        industry.buy_Industry_Obj = buy.gameObject;

        SaleIndustryController sale = Add<SaleIndustryController>("SaleIndustryController", dialogs.transform);
        Fill(sale);
        Btn("SaleIndustryController.btnSale", sale.transform, "卖出", sale, "OnClickSale");
        Btn("SaleIndustryController.btnClose", sale.transform, "取消", sale, "OnClickClose");
        industry.sale_Industry_Obj = sale.gameObject;
    }
}
