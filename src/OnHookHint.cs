/*
 * Shows a timed on-hook hint with an icon and text; SetContent fills it and resets the countdown,
 * and ShowHint starts a coroutine that hides the panel after about defaultTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//挂机的提示界面
public class OnHookHint : MonoBehaviour
{
    public GameObject bg;
    public Image icon;
    public Text txHint;
    float surplusTime;
    Coroutine ct;
    public float defaultTime=2f;
    public void SetContent(string strHint, string iconName)
    {
        // Resetting here means new content shown while the hint is already up extends its display
        // time.
        ResetTime();
        this.txHint.text = strHint;
        this.icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[iconName];
    }

    /// <summary>
    /// 显示提示界面
    /// </summary>
    public void ShowHint()
    {
        // An already visible hint is not restarted; only its content and timer change.
        if (this.bg.activeSelf)
            return;
        ct=StartCoroutine(ShowAndHide());
    }

    private IEnumerator ShowAndHide()
    {
        bg.SetActive(true);
        while (true)
        {
            // Ticks every 0.5 s, so with defaultTime 2 the panel hides after four ticks, about 2
            // seconds.
            yield return new WaitForSeconds(0.5f);
            surplusTime -= 0.5f;
            if (surplusTime <= 0f)
            {
                bg.SetActive(false);
                StopCoroutine(ct);
            }
        }
    }

    public void ResetTime()
    {
        surplusTime = defaultTime;
    }
}
