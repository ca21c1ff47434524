/// <summary>
/// 好友约战结算面板 (CoreGameManager.BreaksAndResultPanels).
/// </summary>
public class CenterUi_Match_FriendChallengeResultPanel_ : CenterUiMatchResultPanel
{
}
