/// <summary>
/// 公会对战结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_GuildBattleReslutPanel_ : CenterUiMatchResultPanel
{
}
