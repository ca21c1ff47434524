using UnityEngine;
using UniLinq;

/// <summary>
/// A row of the draw-card table; one row per draw option.
/// </summary>
public class DrawCard : CCTableEnity
{
    [CCTableCol]
    public DrawCardType type; //大类型：钻石抽卡 external:0;友情点抽卡 internal:1

    [CCTableCol]
    public string name; //抽卡类型名称

    /// <summary>
    /// 0 is a normal draw; this covers single and ten-draw for diamonds, and single, ten and
    /// hundred for friendship points.
    /// </summary>
    [CCTableCol]
    public int drawCardType; //普通抽 normal:0 包括钻石抽卡的一次抽取\十次抽取,友情点抽卡的一次抽取\十次抽取\百次抽取

    [CCTableCol]
    public int times; //抽卡次数

    [CCTableCol]
    public int firstDrawCardType; //是否首次抽卡

    [CCTableCol]
    public ClassType currencyType; //消费货币类型

    /// <summary>
    /// Used together with costNumber as the item spent per draw.
    /// </summary>
    [CCTableCol]
    public int consumeItemId; //消耗物品id * 信物

    [CCTableCol]
    public int costNumber; //抽卡消耗数量

    [CCTableCol]
    public string memo; //描述

    [CCTableCol]
    public string firstTenTimesMemo; //首次十连抽保底描述

    [CCTableCol]
    public string tenTimesMemo; //十连抽保底描述

    /// <summary>
    /// Kept as raw table text; any parsing happens elsewhere.
    /// </summary>
    [CCTableCol]
    public string beginTime; //开始时间

    [CCTableCol]
    public string endTime; //结束时间

    [CCTableCol]
    public int resId; //图片资源

    [CCTableCol]
    public int textImage; //标题图片资源

    [CCTableCol]
    public int giveMoney; //每次抽卡获得游戏币数量

}
