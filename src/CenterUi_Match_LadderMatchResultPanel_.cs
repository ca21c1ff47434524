/// <summary>
/// 天梯赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_LadderMatchResultPanel_ : CenterUiMatchResultPanel
{
}
