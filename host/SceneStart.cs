/*
 * Builds the first screens: the sound controller, the hidden Game screen with its two pages,
 * notice panel and coin animation, the loading screen that holds Game and the notice, and the
 * start screen with its introduction and start button. Static fields carry results between
 * builders: BuildSounds sets sounds for buttons made later, and pageGoods and pageCompany keep the
 * two page roots. BuildLoading looks up the AnnouncementManager under the Game object it is given,
 * so BuildGame must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The screens a player meets first: the start screen, loading, the notice, the sounds.</summary>
public static partial class Scene
{
    static GameSoundController sounds;
    static Transform pageGoods;
    static Transform pageCompany;
    static void BuildSounds(Transform canvas)
    {
        sounds = Add<GameSoundController>("GameSoundController", canvas);
        Fill(sounds);
    }

    /// <summary>The game's own screen, hidden (scaled to nothing) until loading ends.</summary>
    static GameObject BuildGame(Transform canvas)
    {
        GameObject game = Obj("Game", canvas);
        // A zero scale hides the whole screen while its scripts stay active; Session.Visible
        // treats any zero x or y scale on the way to the root as hidden.
        game.transform.localScale = Vector3.zero;

        // Two pages of the main screen, switched by scale so that their scripts keep running.
        ObjectShowORHide pages = Add<ObjectShowORHide>("ObjectShowORHide", game.transform);
        GameObject goods = Obj("Game.pageGoods", game.transform);
        GameObject company = Obj("Game.pageCompany", game.transform);
        pageGoods = goods.transform;
        pageCompany = company.transform;
        // A zero y scale hides the company page at the start while goods shows; the page is not
        // deactivated, so its components keep running.
        company.transform.localScale = new Vector3(1f, 0f, 1f);
        Button toGoods = Btn("Game.btnGoods", game.transform, "货物", pages, "ShowObj", goods);
        // A second persistent call on the same button makes one click show goods and hide company;
        // the company button mirrors this.
        toGoods.onClick.AddPersistentListener(pages, "HideObj", company);
        Button toCompany = Btn("Game.btnCompany", game.transform, "公司", pages, "ShowObj", company);
        toCompany.onClick.AddPersistentListener(pages, "HideObj", goods);

        AnnouncementManager notice = Add<AnnouncementManager>("AnnouncementManager", game.transform, false);
        // The notice address is the configured server base with /notice appended.
        notice.noticeUrl = settings.server + "/notice";
        Fill(notice);
        Btn("AnnouncementManager.btnUpdate", notice.transform, "前往更新", notice, "OnClickIOSUpdate");
        Btn("AnnouncementManager.btnClose", notice.transform, "关闭", notice, "CloseAnnouncement");
        Btn("Game.btnNotice", game.transform, "公告", notice, "ShowAnnouncement");

        PointToPointAniCtrl coins = Add<PointToPointAniCtrl>("PointToPointAniCtrl", game.transform);
        GameObject coin = Prefab("Coin");
        coin.AddComponent<Image>().sprite = Art("coin");
        coin.AddComponent<PointToPointAni>();
        coins.PreCoin = coin;
        Fill(coins);
        // p1 and p2 are dereferenced right after Fill, so Fill must leave them set.
        coins.p1.localPosition = new Vector3(0f, -300f, 0f);
        coins.p2.localPosition = new Vector3(-250f, 600f, 0f);

        Add<SetNumDynamically>("SetNumDynamically", game.transform);
        return game;
    }

    static void BuildLoading(Transform canvas, GameObject game)
    {
        GameLoadingController loading = Add<GameLoadingController>("GameLoadingController", canvas);
        loading.game_UI = game;
        // The true argument also finds the notice when it or one of its parents is inactive.
        loading.m_AnnouncementManager = game.GetComponentInChildren<AnnouncementManager>(true);
        loading.m_slider = Bar("GameLoadingController.m_slider", loading.transform, 100f);
        loading.m_slider.GetComponent<RectTransform>().sizeDelta = Size(600f, 40f);
        Fill(loading);
        MatchPos percent = loading.m_slider_Text.gameObject.AddComponent<MatchPos>();
        percent.rf = loading.m_slider.GetComponent<RectTransform>();
        loading.m_slider_Text.GetComponent<RectTransform>().sizeDelta = Size(80f, 40f);
        Btn("GameLoadingController.btnEnter", loading.transform, "进入游戏", loading, "EnterGame");
    }

    static void BuildStart(Transform canvas)
    {
        GameObject screen = Obj("StartScreen", canvas);
        GameStrartController start = Add<GameStrartController>("GameStrartController", screen.transform);
        BuildNameAndStore(start);
        Fill(start);
        Img("GameStrartController.cover_UI.image", start.cover_UI.transform, "cover");
        // introduce_UI must already be set by Fill; the label for m_Text is placed inside that
        // same object.
        TextController intro = start.introduce_UI.AddComponent<TextController>();
        intro.m_Text = Label("TextController.m_Text", start.introduce_UI.transform,
            "二十岁那年，你离开家乡来到大城市。口袋里的钱不多，心里的梦想很大。买卖货物、投资公司、照顾好身体，看你能在七十岁退休前攒下多少财富。");
        start.introduce_UI.AddComponent<Animator>();

        // The start button calls the controller's test method; OnBtnClickChange supplies sprites
        // and colours for its normal and pressed looks.
        Button begin = Btn("GameStrartController.btnStart", screen.transform, "开始游戏", start, "test");
        OnBtnClickChange change = begin.gameObject.AddComponent<OnBtnClickChange>();
        change.SpriteNormal = Art("btn_start_normal");
        change.SpriteClick = Art("btn_start_click");
        change.colorNormal = new Color32(255, 255, 255, 255);
        change.colorClick = new Color32(255, 210, 80, 255);
    }
}
