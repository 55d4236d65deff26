using UnityEngine;

/// <summary>
/// 单独加成的界面条目
/// </summary>
public class OnHookSoloAdditionItem : MonoBehaviour
{
}
