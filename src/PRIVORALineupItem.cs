/// <summary>
/// A match item the club holds (core-game armor, prop or skill book): the server gives which item
/// it is, which card wears it and its counts; the rest is read from the item's table row.
/// </summary>
public class PRIVORALineupItem : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// The card that wears it, 0 or less when none.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cardId = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAClassType itemType;
    [PRIVORAAsyncResponse]
    public int itemId = -99;
    /// <summary>
    /// 激活状态
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isActive;
    [PRIVORAAsyncResponse]
    public int itemNumber;
    [PRIVORAAsyncResponse]
    public int itemUseNum;

    private PRIVORAItem item_;

    /// <summary>
    /// The table row of the item, looked up again when itemType or itemId change.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORAItem item
    {
        get
        {
            if (item_ == null || item_.id != itemId || item_.type != itemType)
            {
                item_ = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
            }
            return item_;
        }
    }

    [PRIVORAIgnore]
    public int qualityId
    {
        get { return item.qualityId; }
    }

    /// <summary>
    /// 装备类型 of a core-game armor, 0 for other items.
    /// </summary>
    [PRIVORAIgnore]
    public int armorType
    {
        get
        {
            var armor = item as PRIVORACoreGameArmor;
            return armor == null ? 0 : armor.itemType;
        }
    }

    /// <summary>
    /// 道具类型 of a core-game prop, 0 for other items.
    /// </summary>
    [PRIVORAIgnore]
    public int propType
    {
        get
        {
            var prop = item as PRIVORACoreGameProp;
            return prop == null ? 0 : prop.goodsType;
        }
    }

    /// <summary>
    /// 技能类型 of a skill book, 0 for other items.
    /// </summary>
    [PRIVORAIgnore]
    public int skillType
    {
        get
        {
            var book = item as PRIVORACoreGameSkillBook;
            return book == null ? 0 : book.skillType;
        }
    }

    /// <summary>
    /// Positions a core-game armor may be worn in; null for other items.
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardPostion[] cardPostion
    {
        get
        {
            var armor = item as PRIVORACoreGameArmor;
            return armor == null ? null : armor.privoRaCardPostion;
        }
    }

    public PRIVORALineupItem ShallowCopy()
    {
        return (PRIVORALineupItem)this.MemberwiseClone();
    }
}
