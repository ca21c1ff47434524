/// <summary>
/// 帕塔结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_PataMatchResultPanel_ : CenterUiMatchResultPanel
{
}
