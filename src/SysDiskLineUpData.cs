/// <summary>
/// Lineup reminder switches. Each defaults to 1 until a server reply overwrites it.
/// </summary>
public class SysDiskLineUpData : DiskDataBase
{
    [CCAsyncResponse]
    public int notifyLineupTactics = 1; //[1]战术结束提醒， [0]战术还没结束，不提醒
    [CCAsyncResponse]
    public int notifyLineupSkill = 1; //[1]技能结束提醒， [0]技能还没结束，不提醒
    /// <summary>
    /// The meaning here is inverted: 1 turns the substitute-in-starting-lineup hint off, not on.
    /// </summary>
    [CCAsyncResponse]
    public int notifyLineupPlacementBallers = 1; //[1]关闭替补球员在主力的提示， [0]开启替补球员在主力的提示
    [CCAsyncResponse]
    public int notifyLineupFormation = 1; //[1]站位结束提醒， [0]站位还没结束，不提醒
}
