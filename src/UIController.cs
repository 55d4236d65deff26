/*
 * Drives the main game screen: each frame it redraws cash, total worth and health, and its button
 * handlers run the game through its years. OnClickBeginGame resets the shared GameDataController
 * state and the player, and setting isGameStart lets Update start drawing. OnClickNextYear first
 * shows a retirement hint at year 70. After that it advances the year and runs the player's yearly
 * updates, or calls GameOver once the year passes year_Max. HasAD refreshes the max-year label and
 * hides the hint after the limit has been raised elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public Text money_UI;
    public Text totalMoney_UI;
    public Text yera_UI;
    public Text maxYera_UI;
    public Text health_UI;
    public GameObject health_State_Obj;
    public GameObject ill_State_Obj;

    public GameObject beginGame_UI;//开始游戏UI
    public GameObject closeGame_UI;//关闭游戏UI
    public GameObject gameOver_UI;//合计UI
    public GameObject beforeGameOver_UI;//游戏结束前的hint UI

    public IdentityController identityController;//身份组建
    public HospitalController hospitalController;
    public TopController topController;

    ShopController m_shop;//商店
    IndustryController m_IndustryPanel;//共享面板
    PackControl m_PackController;//事务面板
    Player m_Player;

    /// <summary>
    /// Records that the year-70 retirement hint has already been shown in this run, so the next
    /// click advances the year instead of showing the hint again.
    /// </summary>
    bool ifChosead;

    void Awake()
    {
        // The shop, industry panel, pack and player are found by tag, so each tag must be on
        // exactly one active object when Awake runs.
        m_shop = GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>();
        m_IndustryPanel = GameObject.FindGameObjectWithTag("IndustryPanel").GetComponent<IndustryController>();
        m_PackController = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        gameOver_UI.GetComponent<GameOverUIController>().Init();
        hospitalController.Init();
        topController.Init();
        ifChosead = false;
        beforeGameOver_UI.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
        if (m_Player && GameDataController.isGameStart)
        {
            money_UI.text = m_Player.money + "";
            // Total worth adds cash, the value of owned industries and the value of held items.
            long totalMoney = m_Player.money + m_Player.GetTotalIndustryMoney() + m_Player.GetPackTotalMoney();
            totalMoney_UI.text = totalMoney + "";
            health_UI.text = m_Player.GetHealth() + "";
            if (GameDataController.isill)
            {
                ill_State_Obj.SetActive(true);
                health_State_Obj.SetActive(false);
            }
            else
            {
                ill_State_Obj.SetActive(false);
                health_State_Obj.SetActive(true);
            }
        }
    }
    public void OnClickNextYear()
    {
        // The first click at year 70 only opens the hint and does not advance. Suppose year_Max is
        // 70: a second click makes the year 71, which is above the maximum, so the else branch
        // ends the game. If an ad raised year_Max to 75, year 71 runs normally.
        if (GameDataController.year == 70 && !ifChosead)
        {
            beforeGameOver_UI.SetActive(true);
            ifChosead = true;
            return;
        }

        GameDataController.year += 1;
        GameHintController._instance.Init();
        maxYera_UI.text = m_Player.year_Max + "";
        // This runs before any of this year's updates below, so it takes the figure from the year
        // that just ended.
        m_Player.UpdateLastTotalMoney();
        if (GameDataController.year <= m_Player.year_Max)
        {
            GameDataController._instance.GetCurrentItems();
            m_shop.UpdateShop();
            m_Player.UpdatePackTotalMoney();

            // An empty string means no industry earned anything, and then no income hint is shown.
            string allIndustryIncom = m_Player.UpdateAllIndustryIncom();
            if (allIndustryIncom != string.Empty)
            {
                GameHintController._instance.ShowIndustryIncome(allIndustryIncom);
            }

            // Income is settled first. Buy data, the industry panel and the totals are refreshed
            // afterwards, and the current total and the record are computed last, from those fresh
            // values.
            m_Player.UpdateAllIndustryBuyData();
            m_IndustryPanel.UpdateIndustryUI();
            m_Player.UpdateTotalIndustryMoney();
            m_Player.UpdateCurrentTotalMoney();
            m_Player.UpdateillTime();
            m_Player.RecordByTotalMoney();
            GameHintController._instance.ShowHintText();
            // The year label changes only here, in the branch where the year stays within the
            // limit.
            yera_UI.text = GameDataController.year + "";
        }
        else
        {
            // The year is pulled back to year_Max so the label and the final results never show a
            // year past the limit.
            GameDataController.year = m_Player.year_Max;
            yera_UI.text = m_Player.year_Max + "";
            GameOver();
        }
    }

    public void OnClickBeginGame()
    {

        // The flag is cleared so the year-70 hint shows again in a new run.
        ifChosead = false;

        GameDataController._instance.init();
        GameDataController.isGameStart = true;
        GameDataController._instance.GetCurrentItems();
        ButtonController._instance.OpenAllButton();
        // The player is reset before its identity is read and passed to identityController.
        m_Player.Init();
        identityController.Init(m_Player.GetIdentity());
        m_shop.UpdateShop();
        m_IndustryPanel.UpdateIndustryPanel();

        yera_UI.text = GameDataController.year + "";
        maxYera_UI.text = m_Player.year_Max + "";
    }
    //看广告增加了5年：刷新最大年限，关闭退休提示
    public void HasAD()
    {
        maxYera_UI.text = m_Player.year_Max + "";
        // ifChosead stays true here, so the next click on next year advances past year 70.
        beforeGameOver_UI.SetActive(false);
    }

    //游戏结束
    public void GameOver()
    {

        // Shows the results panel, swaps the close button for the begin button, disables the game
        // buttons and clears the held items.
        gameOver_UI.SetActive(true);
        closeGame_UI.SetActive(false);
        beginGame_UI.SetActive(true);
        GameDataController._instance.GameOver();
        ButtonController._instance.CloseAllButton();
        //清除packcontroller的东西
        m_PackController.DestroyItems();
    }
}
