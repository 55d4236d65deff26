using UnityEngine;

/// <summary>
/// 排位赛控制器
/// </summary>
public class QualifyingController : MonoBehaviour
{
    // 当前段位
    public QualifyingLvData curLv = new QualifyingLvData();
    // 结算界面
    public QualifyingSettlementController m_QualifyingSettlementController;
}
