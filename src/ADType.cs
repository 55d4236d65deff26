/// <summary>
/// Six named values, InitAD through HookEntrustKeepLvAD, numbered 0 to 5 in declaration order.
/// </summary>
public enum ADType
{
    InitAD,
    GameAD,
    GameOverAD,
    HookAD,
    HookTimeIncomeAD,
    HookEntrustKeepLvAD,
}
