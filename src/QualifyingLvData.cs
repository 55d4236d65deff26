/// <summary>
/// 排位赛段位数据
/// </summary>
public class QualifyingLvData
{
    public int ID;
}
