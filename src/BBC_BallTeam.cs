/*
 * ShowIntroduce hands this team to the introduction, refreshes its UI, then shows it.
 */
using UnityEngine;

/// <summary>
/// 球队：打开球队介绍时把自己交给介绍界面
/// </summary>
public class BBC_BallTeam : MonoBehaviour
{
    //是否连续升级
    public bool tag_continuouslyUpGrade = false;
    public BBC_Team_Introduce m_BBC_Team_Introduce;

    public void ShowIntroduce()
    {
        m_BBC_Team_Introduce.m_BBC_BallTeam = this;
        m_BBC_Team_Introduce.UpdateUI();
        m_BBC_Team_Introduce.gameObject.SetActive(true);
    }
}
