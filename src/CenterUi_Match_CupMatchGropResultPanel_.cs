/// <summary>
/// 杯赛正式赛结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_CupMatchGropResultPanel_ : CenterUiMatchResultPanel
{
}
