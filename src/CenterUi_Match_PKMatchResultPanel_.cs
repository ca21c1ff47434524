/// <summary>
/// PK对决结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_PKMatchResultPanel_ : CenterUiMatchResultPanel
{
}
