/// <summary>
/// 帕塔结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_PataMatchResultPanel_ : CenterUiMatchResultPanel
{
}
