/*
 * Drives a ball team's upgrade mode toggle: a button press flips the team's continuous upgrade
 * flag and redraws the label and five backgrounds from it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBC_Team_Introduce : MonoBehaviour
{
    public Text txUpgrade;
    [HideInInspector]
    public BBC_BallTeam m_BBC_BallTeam;
    public GameObject objBtnModeChange;

    public Sprite spUpgradeDefault;
    public Sprite spUpgradeContinously;

    public Image bgUpgrade1;
    public Image bgUpgrade2;
    public Image bgUpgrade3;
    public Image bgUpgrade4;
    public Image bgUpgrade5;

    public void ChangeUpgradeMode()
    {
        m_BBC_BallTeam.tag_continuouslyUpGrade = !m_BBC_BallTeam.tag_continuouslyUpGrade;

        UpdateUI();
        GameSoundController._instance.PlayOnClickButtonSound();
    }

    public void UpdateUI()
    {
        string content = string.Format(LanguageController.GetText("tx_ui_oridinaryUpgrade"));
        // Defaults to ordinary mode and switches text and sprite together, so the label and all
        // backgrounds always agree.
        Sprite t_sprite = spUpgradeDefault;
        if (m_BBC_BallTeam.tag_continuouslyUpGrade)
        {
            content = string.Format(LanguageController.GetText("tx_ui_coutinouslyUpgrade"));
            t_sprite = spUpgradeContinously;
        }
        txUpgrade.text = content;
        bgUpgrade1.sprite = t_sprite;
        bgUpgrade2.sprite = t_sprite;
        bgUpgrade3.sprite = t_sprite;
        bgUpgrade4.sprite = t_sprite;
        bgUpgrade5.sprite = t_sprite;
    }
}
