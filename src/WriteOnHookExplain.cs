/*
 * On each enable, loads the on-hook explanation text and shows it with full-width commas turned
 * into ASCII commas.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteOnHookExplain : MonoBehaviour
{
    public Text txContent;
    string strContent=string.Empty;
    void OnEnable()
    {
        this.strContent = LanguagePackage.OnHookExplain;
        WriteContent();
    }

    void WriteContent()
    {
        this.txContent.text = this.strContent.Replace('，', ',');
    }

    
}
