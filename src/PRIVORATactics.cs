///战术中心
public class PRIVORATactics : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string name;                 //显示名称    

    [PRIVORATableCol]
    public int level;                    //阵形等级

    [PRIVORATableCol]
    public int type;                  //阵形类型：0阵形 1强化克制 2备选球员比例站位

    [PRIVORATableCol]
    public int resId;                 //资源Id

    [PRIVORATableCol]
    public string memo;                     //描述

    [PRIVORATableCol]
    public int aiId;
    DFCAIItem aiItem_;
    [PRIVORAIgnore]
    public DFCAIItem aiItem
    {
        get
        {
            // Unlike the other lazy lookups, this one re-creates the item whenever the cached
            // item's id no longer matches aiId. Changing aiId after a read therefore returns the
            // new item.
            if (aiItem_ == null || aiItem_.id != aiId)
            {
               aiItem_ = PRIVORAEntityFactory.create<DFCAIItem>(aiId);
            }

            return aiItem_;
        }
    }

    /// <summary>
    /// The remaining columns come in two numbered sets, 1 and 2. Each set holds a position id
    /// string, a property and a value.
    /// </summary>
    [PRIVORATableCol]
    public string cardPositionId1;

    [PRIVORATableCol]
    public int property1;

    [PRIVORATableCol]
    public int value1;

    [PRIVORATableCol]
    public string cardPositionId2;

    [PRIVORATableCol]
    public int property2;                    

    [PRIVORATableCol]
    public int value2;
}
