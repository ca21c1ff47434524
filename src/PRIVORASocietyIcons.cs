///社团标识合集
public class PRIVORASocietyIcons : PRIVORATableEnity
{
    /// <summary>
    /// The only column: the icon resource id of one entry in the collection.
    /// </summary>
    [PRIVORATableCol]
    public int societyResId;    //社团图标
}
