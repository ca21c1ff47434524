using UnityEngine;

/// <summary>
/// 助手服装属性
/// </summary>
public class PRIVORAAssistantJerseyPropertyFashion : PRIVORATableEnity
{
    /// <summary>
    /// 效果类型
    /// </summary>
    [PRIVORATableCol]
    public PRIVORAAssistantPropertyEffectType effectType;

    /// <summary>
    /// 效果数值  byValue 对应数值、ByPercent 对应%、ByFixed 对应文本：example 年纪小、时间长、语言好
    /// </summary>
    [PRIVORATableCol]
    public string effectValue;

    /// <summary>
    /// 目标值
    /// </summary>
    [PRIVORATableCol]
    public int target;

    /// <summary>
    /// 添加属性类型
    /// </summary>
    [PRIVORATableCol]
    public PRIVORAAttributeType attributeType;

    /// <summary>
    /// 头球
    /// </summary>
    [PRIVORATableCol]
    public float header;

    /// <summary>
    /// 射门力量
    /// </summary>
    [PRIVORATableCol]
    public float shootStrength;

    /// <summary>
    /// 射门精准
    /// </summary>
    [PRIVORATableCol]
    public float shoot;

    /// <summary>
    /// 传球
    /// </summary>
    [PRIVORATableCol]
    public float passBall;

    /// <summary>
    /// 盘带
    /// </summary>
    [PRIVORATableCol]
    public float dribbling;

    /// <summary>
    /// 跑位
    /// </summary>
    [PRIVORATableCol]
    public float spot;

    /// <summary>
    /// 抗争
    /// </summary>
    [PRIVORATableCol]
    public float compete;

    /// <summary>
    /// 断球
    /// </summary>
    [PRIVORATableCol]
    public float tackle;

    /// <summary>
    /// 扑救
    /// </summary>
    [PRIVORATableCol]
    public float catchSaves;

    /// <summary>
    /// 开球
    /// </summary>
    [PRIVORATableCol]
    public float kickOff;

    /// <summary>
    /// 速度
    /// </summary>
    [PRIVORATableCol]
    public float speed;

    /// <summary>
    /// 体力
    /// </summary>
    [PRIVORATableCol]
    public float energy;

    /// <summary>
    /// 称号：不同天赋出生的球员会有不同的称号。称号的显示与球员的面容是挂钩的，就相当于给球员找了一个星座，给球队的面容相关的球员设置了说辞：
    /// 1年纪小： 少年得志
    /// 2时间长： 时间老大
    /// 3语言好： 能言善道
    /// 4这两项各50%:对手畏惧的眼神
    /// </summary>
    [PRIVORATableCol]
    public string meno;
}
