/*
 * Measures how long the app sat in the background and, on resume, charges those seconds to the
 * on-hook timers reached through GameDataController. The seconds accumulate in time_outside and
 * are taken off the time-income countdown. Then, unless a blocking flag is set, a total below
 * time_outsideLowest shortens the multiplier time, and a longer one is passed to offline income
 * when tag_onMain is set.
 */
using UnityEngine;

public class MTool : MonoBehaviour
{
    int gameHTtime; //游戏后台暂停时间
    int startHTtime; //游戏后台暂停开始时间

    //游戏前后台监控
    public void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            // Whole seconds are kept: pausing at 100.7 and resuming at 130.2 gives 130 - 100 = 30.
            startHTtime = (int)Time.realtimeSinceStartup;
        }
        else
        {
            // A resume before the game is entered changes nothing.
            if (!GameDataController.tag_enterGame)
                return;

            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;

            GameDataController.tag_outside = true;
            GameDataController.time_outside += gameHTtime;

            //刷新挂机剩余时间
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus -= GameDataController.time_outside;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.SetUI();
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.UpdateUI();

            //新手期间不判断
            if(
                GameDataController._instance.m_OnHookController.tag_showGuid ||
                !GameDataController._instance.m_OnHookController.tag_init || GameDataController.tag_hasAnounce
              )
            {
                // Clears the accumulated absence so it is not charged again on a later resume.
                GameDataController.tag_outside = false;
                GameDataController.time_outside = 0;
                return;
            }

            if(GameDataController.time_outside < GameDataController.time_outsideLowest)
            {
                GameDataController._instance.m_OnHookController.m_OnHookMulTime.MulTimeSurplus -= GameDataController.time_outside;
                GameDataController._instance.m_OnHookController.m_OnHookMulTime.UpdateUI();
            }
            else
            {
                //判断游戏是否在主场景里
                if (GameDataController.tag_onMain)
                {
                    //刷新游戏离线时间
                    GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.GetOfflineIncomeForPause(GameDataController.time_outside);
                }
            }
        }
    }
}
