/// <summary>
/// 精英生涯结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_EliteMatchResultPanel_ : CenterUiMatchResultPanel
{
}
