/// <summary>
/// 职业生涯结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_MatchResultPanel_ : CenterUiMatchResultPanel
{
}
