/*
 * Fills the game-over summary from the Player each time it is shown: the life record lines and the
 * highest total assets. Init has to run first to find the Player, since OnEnable reads it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结束的合计界面：创业故事和最高总资产
/// </summary>
public class GameOverUIController : MonoBehaviour
{
    public Text record_UI;//创业故事
    public Text totalMoneyMax_UI;//最高总资产

    private Player m_Player;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void OnEnable()
    {
        record_UI.text = string.Join("\n", m_Player.GetPlayerRecord().ToArray());
        totalMoneyMax_UI.text = "最高总资产：" + m_Player.GetTotalMoneyMax();
    }

    public void OnClickClose()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        this.gameObject.SetActive(false);
    }
}
