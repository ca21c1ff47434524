/// <summary>
/// 赛后状态: what is still pending for the club after a match (upgrades, level-ups, a skill change, a
/// transfer, the assistant's line), which the end of the match waits on before it lets go.
/// </summary>
public class ClubMatchState
{
    /// <summary>
    /// 助手: what the assistant comes out with after a match (outPut names the match kind).
    /// </summary>
    public class PrettyGirl
    {
        public string outPut;
    }

    /// <summary>
    /// 球员升级: a player upgrade; isAllCell once every cell of it has been filled.
    /// </summary>
    public class PlayerUpgrade
    {
        public bool isAllCell;
    }

    public PrettyGirl prettygirl;
    public object transferOpenfire;
    public object playerSkillTwist;
    public PlayerUpgrade playerUpgrade;
    public object clubUpgrade;
    public bool clubLevelUp;
    public bool clubStadiumLevelUp;
    /// <summary>
    /// Set when the result screen waits for a touch to close.
    /// </summary>
    public bool touchScreen;
    public int ladderTournamentPlayCount;
}
