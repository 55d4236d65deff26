/// <summary>
/// 挂机系统引导步骤
/// </summary>
public enum OnHookGuidStep
{
    /// <summary>
    /// None comes first, so Step1 through Step15 have the values 1 to 15.
    /// </summary>
    None,
    Step1,
    Step2,
    Step3,
    Step4,
    Step5,
    Step6,
    Step7,
    Step8,
    Step9,
    Step10,
    Step11,
    Step12,
    Step13,
    Step14,
    Step15,
}
