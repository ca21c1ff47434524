/// <summary>
/// A composition recipe: the item (itemType, itemId) is made from the materials, at costMoney coins.
/// materials is a ';'-separated list of "type,id,number" triples, as PRIVORAItemGroup.contexts.
/// </summary>
public class PRIVORAArmorFormula : PRIVORATableEnity
{
    public PRIVORAArmorFormula() : base() { }

    [PRIVORATableCol]
    public PRIVORAClassType itemType;

    [PRIVORATableCol]
    public int itemId;

    [PRIVORATableCol]
    public int costMoney;

    [PRIVORATableCol]
    public string materials;

    private PRIVORAItemGroupItem[] materialItems_;

    [PRIVORAIgnore]
    public PRIVORAItemGroupItem[] materialItems
    {
        get
        {
            if (materialItems_ == null)
            {
                materialItems_ = new PRIVORAItemGroup { contexts = materials ?? "" }.groupItems ?? new PRIVORAItemGroupItem[0];
            }
            return materialItems_;
        }
    }
}
