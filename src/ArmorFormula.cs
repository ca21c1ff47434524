/// <summary>
/// A composition recipe: the item (itemType, itemId) is made from the materials, at costMoney coins.
/// materials is a ';'-separated list of "type,id,number" triples, as ItemGroup.contexts.
/// </summary>
public class ArmorFormula : CCTableEnity
{
    public ArmorFormula() : base() { }

    [CCTableCol]
    public ClassType itemType;

    [CCTableCol]
    public int itemId;

    [CCTableCol]
    public int costMoney;

    [CCTableCol]
    public string materials;

    private ItemGroupItem[] materialItems_;

    [CCIgnore]
    public ItemGroupItem[] materialItems
    {
        get
        {
            if (materialItems_ == null)
            {
                materialItems_ = new ItemGroup { contexts = materials ?? "" }.groupItems ?? new ItemGroupItem[0];
            }
            return materialItems_;
        }
    }
}
