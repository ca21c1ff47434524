/// <summary>
/// 联赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_LeagueMatchResultPanel_ : CenterUiMatchResultPanel
{
}
