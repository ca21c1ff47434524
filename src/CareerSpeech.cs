using UnityEngine;

/// <summary>
/// Scripted speech step, ordered by number.
/// </summary>
public class CareerSpeech : CCTableEnity
{
    /// <summary>
    /// 是否执行本操作
    /// </summary>
    [CCTableCol]
    public int haveSpeech;
    /// <summary>
    /// npc的id
    /// npc的出场位置默认值0左边/1右边
    /// </summary>
    [CCTableCol]
    public int NPCId;
    /// <summary>
    /// 出场方式
    /// 7台词信息
    /// </summary>
    [CCTableCol]
    public string memo;
    /// <summary>
    /// 执行顺序
    /// </summary>
    [CCTableCol]
    public int number;

}
