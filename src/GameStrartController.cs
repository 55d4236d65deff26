/*
 * Drives the start screen by first reading a saved flag in Start to decide whether the
 * introduction panel stays visible. The StartGame coroutine, launched through test, shows the
 * introduction text on first run and waits for it to finish. It then sets the panel's Animator
 * isHide flag, hides the parent start UI and saves the flag. CheckName and SaveName gate on a
 * stored player name, opening the name window when the name is empty. ShowDiamond copies the
 * stored diamond count into its label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 遊戲開始的控制器
/// </summary>
public class GameStrartController : MonoBehaviour {

    public GameObject cover_UI;

    public GameObject introduce_UI;

    // 输入名字的窗口
    public GameObject objNameTab;
    public InputField inputName;

    // 钻石数量
    public Text txDiamond;

    // 商店按钮
    public Button btnStoreTalent;
    public Button btnStoreDiamond;
    public Button btnWatchADGetTalent;

    /// <summary>
    /// Mirrors the PlayerPrefs key "IsFirst_Record": 0 until the introduction has run, 1
    /// afterwards.
    /// </summary>
    private int isFirst;

    // Use this for initialization
    void Start() {
        // Defaults to 0 when the key was never written, so a fresh install keeps the introduction
        // panel active.
        isFirst = PlayerPrefs.GetInt("IsFirst_Record", 0);
        if (isFirst == 1) {
            introduce_UI.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// 隱藏封面遮罩
    /// </summary>
    void HideCover() {
        cover_UI.SetActive(false);
    }

    /// <summary>
    /// 開始遊戲
    /// </summary>
    IEnumerator StartGame() {
        yield return new WaitForSeconds(1f);
        

        TextController m_TextController = introduce_UI.GetComponent<TextController>();
        // On later runs the panel was already deactivated in Start, so the coroutine goes straight
        // to hiding the start UI.
        if (isFirst == 0) {
            m_TextController.StartTextShow();
            // Polls every half second, so hiding can lag the end of the text by up to 0.5 s.
            while (!m_TextController.IsEnd()) {
                yield return new WaitForSeconds(0.5f);
            }

            introduce_UI.GetComponent<Animator>().SetBool("isHide", true);
            yield return new WaitForSeconds(1f);
            introduce_UI.SetActive(false);
        }

        // 開始進入遊戲
        transform.parent.gameObject.SetActive(false);
        isFirst = 1;
        

        // Persists the flag so the next Start deactivates the introduction panel.
        PlayerPrefs.SetInt("IsFirst_Record", isFirst);
    }

    /// <summary>
    /// 玩家是否已经起了名字，没有时打开输入名字的窗口
    /// </summary>
    public bool CheckName() {
        // An empty name counts as unset; when a name exists this returns true without touching any
        // UI.
        if (PlayerPrfsTools.PlayData.playerName != string.Empty) {
            return true;
        }
        objNameTab.SetActive(true);
        return false;
    }

    /// <summary>
    /// 保存输入的名字
    /// </summary>
    public void SaveName() {
        string playerName = inputName.text.Trim();
        // Whitespace-only input trims to empty and is rejected with the failure sound, leaving the
        // window open.
        if (playerName == string.Empty) {
            GameSoundController._instance.PlayOnClickButtonFailedSound();
            return;
        }
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        playData.playerName = playerName;
        PlayerPrfsTools.Instance.SaveUserData(playData);
        objNameTab.SetActive(false);
    }

    /// <summary>
    /// 显示钻石数量
    /// </summary>
    public void ShowDiamond() {
        txDiamond.text = PlayerPrfsTools.PlayData.diamond.ToString();
    }

    public void test() {
        // Each call starts a separate StartGame coroutine.
        StartCoroutine(StartGame());

    }

}
