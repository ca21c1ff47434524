/// <summary>
/// 助理战袍时装（基于战袍时装，扩展新属性关联助理加成属性）
/// </summary>
public class PRIVORAAssistantJerseyFashion : PRIVORABaseTipData
{
    /// <summary>
    /// 品质
    /// </summary>
    [PRIVORATableCol]
    public int qualityId;

    /// <summary>
    /// 助理战袍徽章
    /// </summary>
    [PRIVORATableCol]
    public int badgeId;

    /// <summary>
    /// 助理战袍素材
    /// </summary>
    [PRIVORATableCol]
    public string resId;

    /// <summary>
    /// 战袍战袍素材象征颜色：0-红色; 1-蓝色;2-黄色;3-橙色;
    /// </summary>
    [PRIVORATableCol]
    public int model;

    /// <summary>
    /// 素材示意
    /// </summary>
    [PRIVORATableCol]
    public string material;

    /// <summary>
    /// 展示用
    /// </summary>
    [PRIVORATableCol]
    public string jersey;

    /// <summary>
    /// 是否默认穿上
    /// </summary>
    [PRIVORATableCol]
    public bool dressNow;

    /// <summary>
    /// 关联属性加成 PRIVORAAssistantJerseyPropertyFashion
    /// </summary>
    [PRIVORATableCol]
    public int property;

    /// <summary>
    /// 文字素材
    /// </summary>
    [PRIVORATableCol]
    public string modelName;
}
