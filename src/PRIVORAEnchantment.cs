/*
 * One enchantment level row for an enchantment type, with its level-up and total amounts and money
 * rate, plus an item group that is created from itemGroupId on first read and then cached.
 */
using UnityEngine;

public class PRIVORAEnchantment : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int typeId;
    [PRIVORATableCol]
    public int level;
    [PRIVORATableCol]
    public int levelUpEnchantment;
    [PRIVORATableCol]
    public int totalEnchantment;
    [PRIVORATableCol]
    public int consumeMoneyRate;
   
    [PRIVORATableCol]
    public int itemGroupId;

    PRIVORAItemGroup itemGroup_;
    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            if (this.itemGroup_ == null) this.itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(this.itemGroupId);
            return this.itemGroup_;
        }
    }
    
}
