/// <summary>
/// 修行赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_QualifyingMatchResultPanel_ : CenterUiMatchResultPanel
{
}
