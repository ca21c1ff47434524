using UnityEngine;

/// <summary>
/// Champion record per server.
/// </summary>
public class Champions : CCTableEnity{
    /// <summary>
    /// 冠军索引
    /// </summary>
    [CCTableCol]
    public int id;
    /// <summary>
    /// 服务器id
    /// </summary>
    [CCTableCol]
    public int serverID;
    [CCTableCol]
    public int championType;
    /// <summary>
    /// 判断当前需要哪次赛后获得荣誉
    /// </summary>
    [CCTableCol]
    public int matchId;
    /// <summary>
    /// 俱乐部名字
    /// </summary>
    [CCTableCol]
    public string name;
    /// <summary>
    /// 获得荣誉位置
    /// 0、1、2
    /// </summary>
    [CCTableCol]
    public int pos;
}
