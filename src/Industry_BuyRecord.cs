/// <summary>
/// 行业买入记录
/// </summary>
[System.Serializable]
public class Industry_BuyRecord
{
}
