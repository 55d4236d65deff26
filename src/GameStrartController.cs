using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 遊戲開始的控制器
/// </summary>
public class GameStrartController : MonoBehaviour {

    public GameObject cover_UI;

    public GameObject introduce_UI;

    private int isFirst;

    // Use this for initialization
    void Start() {
        // A missing key reads as 0, so a fresh install counts as a first launch.
        isFirst = PlayerPrefs.GetInt("IsFirst_Record", 0);
        // Once the introduction has been seen, it is hidden at start so StartGame skips straight
        // to the game.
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
        if (isFirst == 0) {
            m_TextController.StartTextShow();
            // Polls every half second, so the hide animation can start up to 0.5 s after the text
            // finishes.
            while (!m_TextController.IsEnd()) {
                yield return new WaitForSeconds(0.5f);
            }

            introduce_UI.GetComponent<Animator>().SetBool("isHide", true);
            // Waits one second for the "isHide" animation to play before the object is
            // deactivated.
            yield return new WaitForSeconds(1f);
            introduce_UI.SetActive(false);
        }

        // 開始進入遊戲
        transform.parent.gameObject.SetActive(false);
        isFirst = 1;
        

        // Saved only after the whole introduction has finished, so quitting midway shows it again
        // next launch.
        PlayerPrefs.SetInt("IsFirst_Record", isFirst);
    }

    public void test() {
        StartCoroutine(StartGame());

    }

}
