/*
 * Table row pairing a memo string with its DescType type column.
 */
using UnityEngine;
/// <summary>
/// 频道表
/// </summary>
public class ChannelIdTableDesc : CCTableEnity
{
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public DescType type;
}
