/*
 * Shows at most one tab of listTabs at a time. Start registers this controller with each tab,
 * hooks each button to OnClickTab, hides every content and then shows the first tab. A switch
 * happens only when the current tab's HideCondition and the target's ShowCondition both allow it.
 * Only then does it play the click sound, hide the old content and show the new one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 报表标签控制器：点击标签时按条件隐藏当前标签、显示点击的标签
/// </summary>
public class TabCtrl_OutLine : MonoBehaviour
{
    public Sprite normalSprite;
    public Sprite highSprite;
    public List<TabBase_OutLine> listTabs = new List<TabBase_OutLine>();

    private TabBase_OutLine curTab;

    void Start()
    {
        foreach (TabBase_OutLine tab in listTabs)
        {
            TabBase_OutLine t = tab;
            t.SetCtrl(this);
            t.btn.onClick.AddListener(delegate { OnClickTab(t); });
            t.HideContent();
        }
        if (listTabs.Count > 0)
        {
            curTab = listTabs[0];
            curTab.ShowContent();
        }
    }

    public void OnClickTab(TabBase_OutLine targetTab)
    {
        // Clicking the open tab does nothing and plays no sound.
        if (targetTab == curTab)
        {
            return;
        }
        // The current tab can veto leaving it, depending on the target.
        if (curTab != null && !curTab.HideCondition(targetTab))
        {
            return;
        }
        if (!targetTab.ShowCondition(targetTab))
        {
            return;
        }
        GameSoundController._instance.PlayOnClickButtonSound();
        if (curTab != null)
        {
            curTab.HideContent();
        }
        targetTab.ShowContent();
        curTab = targetTab;
    }
}
