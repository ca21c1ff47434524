///社团标识
public class PRIVORASocietyIcon : PRIVORATableEnity
{
    /// <summary>
    /// Every field here is a table column; the trailing comments give the meaning of each id column
    /// for one icon row.
    /// </summary>
    [PRIVORATableCol]
    public int resId;             //资源id
    [PRIVORATableCol]
    public int societyResId;      //社团图标id
    [PRIVORATableCol]
    public string name;           //名字
    [PRIVORATableCol]
    public int jerseyId;          //球衣id
    [PRIVORATableCol]
    public int secretaryClothId;  //秘书着装id
    [PRIVORATableCol]
    public int drawCardId;        //抽卡背景id
}
