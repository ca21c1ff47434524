/// <summary>
/// PK对决结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_PKMatchResultPanel_ : CenterUiMatchResultPanel
{
}
