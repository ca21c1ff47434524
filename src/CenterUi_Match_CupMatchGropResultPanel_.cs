/// <summary>
/// 杯赛正式赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_CupMatchGropResultPanel_ : CenterUiMatchResultPanel
{
}
