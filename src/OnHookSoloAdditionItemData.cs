/*
 * Serializable per-item addition record; the two NonSerialized scene references are left out when
 * serialized, so they are null on a deserialized copy.
 */
using UnityEngine;
using System;

[Serializable]
public class OnHookSoloAdditionItemData
{
    public int num;
    [NonSerialized]
    public OnHookItem m_OnHookItem;
    [NonSerialized]
    public OnHookSoloAdditionItem m_OnHookSoloAdditionItem;
    public bool tag_used;
    public bool tag_show;
    public double mul;
}
