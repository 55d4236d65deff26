/// <summary>
/// 已经安排到条目上的经理数量
/// </summary>
public class OnHookManagerState
{
    /// <summary>
    /// Counts of assigned managers for each paid tier, changed by the manager selection screen.
    /// </summary>
    public int Millionaire;
    public int Multimillionaire;
    public int Billionaire;
}
