/// <summary>
/// 冠军赏金赛结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_GoldenAwardsMatchResultPanel_ : CenterUiMatchResultPanel
{
}
