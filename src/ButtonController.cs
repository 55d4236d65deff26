/*
 * Switches every button in buttons between interactable and not, through the instance that Awake
 * sets.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏操作按钮的开关：游戏开始时打开，游戏结束时关闭
/// </summary>
public class ButtonController : MonoBehaviour
{
    public static ButtonController _instance;

    public Button[] buttons;//游戏操作按钮

    void Awake()
    {
        _instance = this;
    }

    public void OpenAllButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = true;
        }
    }

    public void CloseAllButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
    }
}
