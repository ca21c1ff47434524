/// <summary>
/// 主教练结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_TacticianMatchResultPanel_ : CenterUiMatchResultPanel
{
}
