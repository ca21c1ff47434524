/// <summary>
/// 巅峰7000结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_TopspeedMatchResultPanel_ : CenterUiMatchResultPanel
{
}
