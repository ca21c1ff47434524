/// <summary>
/// 战队杯训练赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_CupMatchGuildResultPanel_ : CenterUiMatchResultPanel
{
}
