/// <summary>
/// PVP结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_PVPMatchResultPanel_ : CenterUiMatchResultPanel
{
}
