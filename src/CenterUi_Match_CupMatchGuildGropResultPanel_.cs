/// <summary>
/// 战队杯正式赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_CupMatchGuildGropResultPanel_ : CenterUiMatchResultPanel
{
}
