/// <summary>
/// 天梯赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_LadderMatchResultPanel_ : CenterUiMatchResultPanel
{
}
