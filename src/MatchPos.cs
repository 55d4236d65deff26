/*
 * On each OnGUI call, puts this object beside rf, offset on X by half of both rect widths plus 10;
 * Y and Z offsets stay zero.
 */
using UnityEngine;

public class MatchPos : MonoBehaviour
{
    public RectTransform rf;
    private float offset_X;
    private float offset_Y;
    private float offset_Z;

    void OnGUI()
    {
        SetOffset();
        transform.position = new Vector3(rf.position.x + offset_X, rf.position.y + offset_Y, rf.position.z + offset_Z);
    }

    void SetOffset()
    {
        RectTransform rt = GetComponent<RectTransform>();
        offset_X = rf.rect.width / 2 + rt.rect.width / 2 + 10f;
    }
}
