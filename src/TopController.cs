/*
 * Init finds the object tagged Player and caches its Player component.
 */
using UnityEngine;

/// <summary>
/// 顶部栏控制器
/// </summary>
public class TopController : MonoBehaviour
{
    private Player m_Player;

    public void Init()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }
}
