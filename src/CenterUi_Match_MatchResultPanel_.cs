/// <summary>
/// 职业生涯结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_MatchResultPanel_ : CenterUiMatchResultPanel
{
}
