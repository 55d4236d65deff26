/*
 * Looks up display text by ID from a per-language JSON table in Resources, loading the table on
 * first use.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 多语言文本：按编号从Resources中的语言表取文本
/// </summary>
public class LanguageController
{
    public static Language curLanguage = Language.ch_sp;

    private static Dictionary<string, string> dicText;

    public static string GetText(string id)
    {
        if (dicText == null)
        {
            // The table is loaded only once; changing curLanguage later does not reload it,
            // because dicText stays set.
            dicText = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Language/" + curLanguage).text);
        }
        string text;
        if (dicText.TryGetValue(id, out text))
        {
            return text;
        }
        Debug.Log("语言表中没有：" + id);
        // A missing ID returns the ID itself, so the UI still shows something.
        return id;
    }
}
