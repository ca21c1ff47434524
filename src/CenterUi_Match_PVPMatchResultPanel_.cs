/// <summary>
/// PVP结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_PVPMatchResultPanel_ : CenterUiMatchResultPanel
{
}
