/*
 * Loads the on-hook and guide sprites from Resources at Awake into dictionaries keyed by sprite
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图标集合：按图片名字取图标
/// </summary>
public class IconGatherController : MonoBehaviour
{
    public Dictionary<string, Sprite> dicIcon_OnHook = new Dictionary<string, Sprite>();
    public Dictionary<string, Sprite> dicIcon_OnHookGuid = new Dictionary<string, Sprite>();

    void Awake()
    {
        dicIcon_OnHook = LoadIcons("Icon/OnHook");
        dicIcon_OnHookGuid = LoadIcons("Icon/OnHookGuid");
    }

    private Dictionary<string, Sprite> LoadIcons(string path)
    {
        Dictionary<string, Sprite> dic = new Dictionary<string, Sprite>();
        foreach (Sprite sp in Resources.LoadAll<Sprite>(path))
        {
            // Indexer assignment means that if two sprites share a name, the last one loaded is
            // kept and nothing throws.
            dic[sp.name] = sp;
        }
        return dic;
    }
}
