using UnityEngine;

/// <summary>
/// 球队比赛概况: a team's name and the match figures the half-time and full-time summaries read, taken
/// from the team's statistics. LastScored and Count run from the last time they were set (half
/// time sets them to 0, so the second half counts from nothing).
/// </summary>
public class TeamName
{
    private readonly Team team_;
    private int scoreBase_;
    private int shootBase_;

    public TeamName(Team team)
    {
        team_ = team;
    }

    public string name
    {
        get { return team_.data.name; }
    }

    /// <summary>
    /// Goals since the figure was last set.
    /// </summary>
    public int LastScored
    {
        get { return team_.score - scoreBase_; }
        set { scoreBase_ = team_.score - value; }
    }

    /// <summary>
    /// Shots since the figure was last set.
    /// </summary>
    public int Count
    {
        get { return team_.teamStatisticData.shootNumber - shootBase_; }
        set { shootBase_ = team_.teamStatisticData.shootNumber - value; }
    }

    /// <summary>
    /// Possession in whole percent.
    /// </summary>
    public int BallPossessionNumber
    {
        get { return Mathf.RoundToInt(team_.teamStatisticData.ballRate * 100f); }
    }

    public int Interception
    {
        get { return team_.teamStatisticData.interceptNumber; }
    }

    /// <summary>
    /// Shots that did not end in a goal.
    /// </summary>
    public int MissedShotsCount
    {
        get { return Mathf.Max(0, team_.teamStatisticData.shootNumber - team_.score); }
    }

    public int FoulStatistics
    {
        get { return team_.teamStatisticData.ruleBreakNumber; }
    }

    public int SuccessPassing
    {
        get { return team_.teamStatisticData.passSuccessNumber; }
    }
}
