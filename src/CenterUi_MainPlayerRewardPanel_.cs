/// <summary>
/// PVP奖励结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_MainPlayerRewardPanel_ : CenterUiMatchResultPanel
{
}
