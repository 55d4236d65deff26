/// <summary>
/// 成就控制器
/// </summary>
public class AchievementController
{
    public static readonly AchievementController Instance = new AchievementController();

    /// <summary>
    /// 达成的成就数量：这个版本还没有成就
    /// </summary>
    public int GetAchievementCount()
    {
        return 0;
    }
}
