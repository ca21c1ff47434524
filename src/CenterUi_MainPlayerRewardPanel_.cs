/// <summary>
/// PVP奖励结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_MainPlayerRewardPanel_ : CenterUiMatchResultPanel
{
}
