/// <summary>
/// 较长的说明文本
/// </summary>
public class LanguagePackage
{
    /// <summary>
    /// 挂机系统说明
    /// </summary>
    public static string OnHookExplain
    {
        get { return LanguageController.GetText("tx_code_OnHookExplain"); }
    }
}
