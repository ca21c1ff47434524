///社团加成
public class PRIVORASocietyProperty : PRIVORABaseTipData
{
    /// <summary>
    /// Derives from PRIVORABaseTipData rather than PRIVORATableEnity, yet lists its own columns the
    /// same way.
    /// </summary>
    [PRIVORATableCol]
    public PRIVORASocietyPropertyEffectType effectType;   //加成类型
    [PRIVORATableCol]
    public string effectValue;  //加成目标,球员Id，球员品质Id
    [PRIVORATableCol]
    public int target;  //影响对象,为空时全部影响，1我方球队，2对手球队
    [PRIVORATableCol]
    public PRIVORAAttributeType attributeType;  //影响属性
    /// <summary>
    /// Each per-attribute bonus starts at 0, so a column the table never sets adds nothing to that
    /// attribute.
    /// </summary>
    [PRIVORATableCol]
    public float header = 0;  //头球
    [PRIVORATableCol]
    public float shootStrength = 0;  //射门力量
    [PRIVORATableCol]
    public float shoot = 0;  //射门
    [PRIVORATableCol]
    public float passBall = 0;  //短传
    [PRIVORATableCol]
    public float dribbling = 0;  //盘带
    [PRIVORATableCol]
    public float spot = 0;   //定位球
    [PRIVORATableCol]
    public float compete = 0;  //争抢
    [PRIVORATableCol]
    public float tackle = 0;  //铲球
    [PRIVORATableCol]
    public float catchSaves = 0;   //接扑
    [PRIVORATableCol]
    public float kickOff = 0;  //开球
    [PRIVORATableCol]
    public float speed = 0;  //速度
    [PRIVORATableCol]
    public float energy = 0;  //能力
    [PRIVORATableCol]
    public int resId;  //属性icon
}
