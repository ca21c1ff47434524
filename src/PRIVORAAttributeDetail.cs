/// <summary>
/// Tip data that adds the name of the attribute it describes.
/// </summary>
public class PRIVORAAttributeDetail : PRIVORABaseTipData
{
    /// <summary>
    /// 是对哪一个具体属性的描述
    /// </summary>
    [PRIVORATableCol]
    public string attributeType;
}
