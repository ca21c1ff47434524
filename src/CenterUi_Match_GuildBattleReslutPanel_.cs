/// <summary>
/// 公会对战结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_GuildBattleReslutPanel_ : CenterUiMatchResultPanel
{
}
