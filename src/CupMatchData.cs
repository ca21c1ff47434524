using UnityEngine;

/// <summary> 这是一个杯赛节点对应的对手信息结构. </summary>
public class CupMatchData
{
    /// <summary> 对手的状态，晋级，失败等等. </summary>
    public string type;
    
    /// <summary> 一个杯赛节点对应的对手. </summary>
    public CupMatchGroup data;

    public CupMatchData()
    {
    }
}
public static class CupMatchRound//杯赛对阵轮次列表
{
    public static string GetCupMatchRound(int total, int round)
    {
        // total picks the row and round the column; both must be 0–4. An empty string marks a
        // round that row's bracket never plays.
        return cupMatchRound[total, round];
    }
    static string[,] cupMatchRound = {
    {"第一轮", "第二轮", "第三轮", "半决赛", "决赛"}, 
    { "", "第一轮", "第二轮", "半决赛", "决赛" }, 
    {"", "", "第一轮", "半决赛", "决赛" }, 
    { "", "", "", "半决赛", "决赛"}, 
    {"", "", "", "", "决赛" } };
}
