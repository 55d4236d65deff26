/// <summary>
/// 两步引导的步骤，超过Step2的值表示引导结束
/// </summary>
public enum GuidStep
{
    None,
    Step1,
    Step2,
}
