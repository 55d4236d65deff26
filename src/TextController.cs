/*
 * Types out, one character every perCharTime seconds, the text that m_Text held at Awake.
 * StartTextShow clears the label, plays a sound and starts the coroutine. IsEnd reports whether
 * showCount has reached the full length.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 逐字显示文本的控制器
/// </summary>
public class TextController : MonoBehaviour {

    public Text m_Text;

    // 每个字出现的间隔时间
    public float perCharTime = 0.05f;

    private string fullText = string.Empty;

    private int showCount = 0;

    void Awake() {
        // The text must be set in the scene before Awake, since later changes to m_Text are not
        // picked up.
        fullText = m_Text.text;
    }

    /// <summary>
    /// 开始逐字显示文本
    /// </summary>
    public void StartTextShow() {
        showCount = 0;
        m_Text.text = string.Empty;
        GameSoundController._instance.PlayTextShowSound();
        StartCoroutine(ShowText());
    }

    IEnumerator ShowText() {
        while (showCount < fullText.Length) {
            showCount++;
            // With "abc" and 0.05 s, the label shows "a", then "ab", then "abc", about 0.05 s
            // apart.
            m_Text.text = fullText.Substring(0, showCount);
            yield return new WaitForSeconds(perCharTime);
        }
    }

    /// <summary>
    /// 文本是否已全部显示
    /// </summary>
    public bool IsEnd() {
        return showCount >= fullText.Length;
    }
}
