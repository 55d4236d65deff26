/*
 * Keeps the shared FamilyInfluenceItem_Data list in step with live items: each one adds itself on
 * Awake and removes itself on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家族影响力条目，出现时登记到数据中心
/// </summary>
public class FamilyInfluenceItem : MonoBehaviour
{
    public Button btn;

    void Awake()
    {
        GameDataController.FamilyInfluenceItem_Data.Add(this);
    }

    void OnDestroy()
    {
        GameDataController.FamilyInfluenceItem_Data.Remove(this);
    }
}
