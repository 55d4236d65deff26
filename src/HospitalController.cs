/*
 * Shows exactly one of three panels whenever the object is enabled: a notice if the player is
 * already hospitalized, a priced treatment offer if health is below 100, or a no-need notice
 * otherwise. The offer's price is stored in cost at enable time. OnClickOK charges that stored
 * value through Player.Hospital, or switches to the not-enough panel when money is short.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 医院控制器，针对玩家生病后进行可选服务
/// </summary>
public class HospitalController : MonoBehaviour
{
    public Text cost_UI;
    public GameObject hospitalBG_Obj;
    public GameObject notEnough_Obj;
    public GameObject notNeed_Obj;
    public Text notNeed_Text;
    private Player m_Player;
    private long cost;
    private float costGrowth = 1.17f;
    private int baseYear = 15;
    private int baseCost = 1000;


    public void Init()
    {

        // m_Player is only assigned here, so the health check in OnEnable and the money check in
        // OnClickOK depend on Init having run first.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    //UI界面展示
    private void OnEnable()
    {
        if (GameDataController.isill)//如果玩家正在住院治疗
        {
            notNeed_Text.text = "您正处于住院疗养中";
            notNeed_Obj.SetActive(true);
            hospitalBG_Obj.SetActive(false);
            notEnough_Obj.SetActive(false);
        }
        else
        {
            if (m_Player.GetHealth() < 100)//如果玩家健康值小于100
            {
                // The price grows 17% per year from 1000 at year 15. Year 17 gives 1000 × 1.3689 =
                // 1368.9, which the long cast truncates to 1368. Years before 15 give less than
                // 1000.
                cost = (long)(baseCost * Mathf.Pow(costGrowth, GameDataController.year - baseYear));//计算所需治疗费用
                cost_UI.text = "需要花费：" + cost;//展示治疗费用
                hospitalBG_Obj.SetActive(true);
                notEnough_Obj.SetActive(false);
                notNeed_Obj.SetActive(false);
            }
            else//否则，玩家健康值满，无需治疗
            {
                notNeed_Text.text = "无需接受医疗服务";
                notNeed_Obj.SetActive(true);
                hospitalBG_Obj.SetActive(false);
                notEnough_Obj.SetActive(false);
            }
        }
    }


    public void OnClickOK()//点击治疗按钮
    {
        if (m_Player.money >= cost)//如果玩家携带资金大于需要花费的费用
        {
            m_Player.Hospital(cost);//进行治疗
            GameSoundController._instance.PlayCostMoneySound();
            this.gameObject.SetActive(false);
        }
        else//否则
        {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            hospitalBG_Obj.SetActive(false);
            notEnough_Obj.SetActive(true);
            notNeed_Obj.SetActive(false);
        }
    }
}
