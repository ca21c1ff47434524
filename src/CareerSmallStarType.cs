/*
 * Holds two text columns, memo and matchMemo, read from its table.
 */
using UnityEngine;

/// <summary>
/// 小关卡描述表
/// </summary>
public class CareerSmallStarType : CCTableEnity
{

    [CCTableCol]
    public string memo;
    [CCTableCol]
    public string matchMemo;

}
