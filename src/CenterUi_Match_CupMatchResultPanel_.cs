/// <summary>
/// 杯赛训练赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_CupMatchResultPanel_ : CenterUiMatchResultPanel
{
}
