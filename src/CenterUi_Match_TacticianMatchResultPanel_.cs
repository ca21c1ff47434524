/// <summary>
/// 主教练结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_TacticianMatchResultPanel_ : CenterUiMatchResultPanel
{
}
