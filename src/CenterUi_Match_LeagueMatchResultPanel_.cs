/// <summary>
/// 联赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_LeagueMatchResultPanel_ : CenterUiMatchResultPanel
{
}
