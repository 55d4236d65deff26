/// <summary>
/// 排位赛段位给挂机系统的加成
/// </summary>
public class OnHookMultipleForQualifying
{
    public long addition;
}
