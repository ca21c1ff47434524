/// <summary>
/// 战队世界BOSS结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_GuildWorldBossResultPanel_ : CenterUiMatchResultPanel
{
}
