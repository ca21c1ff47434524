/// <summary>
/// 战队世界BOSS结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_GuildWorldBossResultPanel_ : CenterUiMatchResultPanel
{
}
