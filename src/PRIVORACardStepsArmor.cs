using UnityEngine;

/// <summary>
/// 卡牌升级阶段对应表
/// </summary>
public class PRIVORACardStepsArmor : PRIVORAEnity
{
    /// <summary>
    /// 类型（后端使用）
    /// </summary>
    [PRIVORATableCol]
    public int typeId;

    /// <summary>
    /// 阶段
    /// </summary>
    [PRIVORATableCol]
    public int steps;

    /// <summary>
    /// 位置1
    /// </summary>
    [PRIVORATableCol]
    public int position1;

    /// <summary>
    /// 位置2
    /// </summary>
    [PRIVORATableCol]
    public int position2;

    /// <summary>
    /// 位置3
    /// </summary>
    [PRIVORATableCol]
    public int position3;

    /// <summary>
    /// 位置4
    /// </summary>
    [PRIVORATableCol]
    public int position4;

    /// <summary>
    /// 位置5
    /// </summary>
    [PRIVORATableCol]
    public int position5;

    /// <summary>
    /// 位置6
    /// </summary>
    [PRIVORATableCol]
    public int position6;
}
