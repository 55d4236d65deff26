using System;

/// <summary>
/// 金额显示格式，与挂机资产一样带单位
/// </summary>
public class MoneyFormat
{
    public static string Default(string money)
    {
        return GameDataController._instance.m_OnHookController.translateNumFormat(money);
    }

    public static string Default(double money)
    {
        // Rounds down first, e.g. 1234.9 is formatted as 1234.
        return Default(Math.Floor(money).ToString("F0"));
    }
}
