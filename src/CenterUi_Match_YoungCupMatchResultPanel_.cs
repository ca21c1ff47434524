/// <summary>
/// 育成杯结算面板 (CoreGameManager.6).
/// </summary>
public class CenterUi_Match_YoungCupMatchResultPanel_ : CenterUiMatchResultPanel
{
}
