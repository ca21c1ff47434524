/// <summary>
/// 竞技场结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_ArenaMatchResultPanel_ : CenterUiMatchResultPanel
{
}
