using System;
using System.Collections.Generic;

/// <summary>
/// One team's statistics of a match (Team.teamStatisticData), sent with the settlement requests.
/// </summary>
[Serializable]
public class MatchData : CCAsyncNetEntity
{
    public static Dictionary<string,string> NameKeys;
    /// <summary>
    /// Maps stat field names to display labels used for the match summary. The settlement requests
    /// send returnValues in this key order.
    /// </summary>
    static MatchData()
    {
        NameKeys = new Dictionary<string, string>();
        NameKeys.Add("shootNumber", "射门");
        NameKeys.Add("shootInGoalAreaNumber", "射正");
        NameKeys.Add("ballRate", "控球率");
        NameKeys.Add("passNumber", "传球");
        NameKeys.Add("passSuccessRate", "传球成功率");
        NameKeys.Add("interceptNumber", "抢断");
        NameKeys.Add("ruleBreakNumber", "犯规");
        NameKeys.Add("spotBallNumber", "拦截");
    }
    /// <summary>
    /// 射门数
    /// </summary>
    public int shootNumber;
    /// <summary>
    /// 射门正锁数
    /// </summary>
    public int shootInGoalAreaNumber;
    /// <summary>
    /// 控球时间
    /// </summary>
    public float ballTime;
    /// <summary>
    /// 控球率
    /// </summary>
    public float ballRate;
    /// <summary>
    /// 传球数
    /// </summary>
    public int passNumber;
    /// <summary>
    /// 传球成功数
    /// </summary>
    public int passSuccessNumber;
    float passSuccessRate_;
    /// <summary>
    /// 传球成功率, 两位小数, 最大为1
    /// </summary>
    public float passSuccessRate
    {
        get
        {
            float rate = passNumber > 0 ? (float)passSuccessNumber / (float)passNumber : 0f;
            if(rate > 1)
            {
                rate = 1;
            }
            rate = UnityEngine.Mathf.RoundToInt(rate * 100);
            rate = rate / 100;
            passSuccessRate_ = rate;
            return passSuccessRate_;
        }
        set
        {
            passSuccessRate_ = value;
        }
    }
    /// <summary>
    /// 抢断数
    /// </summary>
    public int interceptNumber;
    /// <summary>
    /// 犯规数
    /// </summary>
    public int ruleBreakNumber;
    /// <summary>
    /// 任意球的数目
    /// </summary>
    public int freeBallNumber;
    /// <summary>
    /// 点球的数目
    /// </summary>
    public int spotBallNumber;
}
