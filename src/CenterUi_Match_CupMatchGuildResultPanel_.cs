/// <summary>
/// 战队杯训练赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_CupMatchGuildResultPanel_ : CenterUiMatchResultPanel
{
}
