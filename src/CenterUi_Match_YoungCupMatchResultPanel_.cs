/// <summary>
/// 育成杯结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_YoungCupMatchResultPanel_ : CenterUiMatchResultPanel
{
}
