/// <summary>
/// 修行赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_QualifyingMatchResultPanel_ : CenterUiMatchResultPanel
{
}
