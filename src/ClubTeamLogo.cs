/*
 * Table row for a club logo: class and resource types, resource id, name, memo and a tifoId
 * column.
 */
using UnityEngine;

public class ClubTeamLogo : CCTableEnity
{
    /// <summary>
    /// 类型
    /// </summary>
    [CCTableCol]
    public int classType;
	[CCTableCol]
	public int resType;
	[CCTableCol]
	public int resId;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public string memo;
    /// <summary>
    /// 框徽
    /// </summary>
    [CCTableCol]
    public int tifoId;
}
