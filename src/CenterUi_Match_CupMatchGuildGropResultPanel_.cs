/// <summary>
/// 战队杯正式赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_CupMatchGuildGropResultPanel_ : CenterUiMatchResultPanel
{
}
