using System.Linq;

/// <summary>
/// The composition tree of an item, built from PRIVORAArmorFormula: each node is an item and the
/// number of it its parent needs; its children are the materials of its own recipe, or null when it
/// has none.
/// </summary>
public class PRIVORAItemComTree
{
    public PRIVORAClassType itemType;
    public int itemId;
    /// <summary>
    /// How many of this item the parent's recipe needs (1 for the root).
    /// </summary>
    public int itemNumber;
    /// <summary>
    /// Coins the recipe of this node costs; 0 when it has no recipe.
    /// </summary>
    public int costMoney;
    /// <summary>
    /// Depth in the tree, 0 for the root.
    /// </summary>
    public int level;
    public PRIVORAItemComTree parent;
    public PRIVORAItemComTree[] children;

    public PRIVORAItemComTree(PRIVORAClassType itemType, int itemId, int itemNumber = 1, PRIVORAItemComTree parent = null)
    {
        this.itemType = itemType;
        this.itemId = itemId;
        this.itemNumber = itemNumber;
        this.parent = parent;
        this.level = parent == null ? 0 : parent.level + 1;

        var formula = PRIVORATableReader.current.LoadFromSourceOrCache<PRIVORAArmorFormula>().FirstOrDefault(a => a.itemType == itemType && a.itemId == itemId);
        if (formula != null && formula.materialItems.Length > 0)
        {
            costMoney = formula.costMoney;
            children = formula.materialItems.Where(a => a != null)
                .Select(a => new PRIVORAItemComTree(a.type, a.id, a.number, this)).ToArray();
        }
    }

    /// <summary>
    /// Number of levels of the whole tree this node belongs to.
    /// </summary>
    public int levelCount
    {
        get
        {
            var root = this;
            while (root.parent != null)
            {
                root = root.parent;
            }
            return root.depth();
        }
    }

    private int depth()
    {
        if (children == null || children.Length == 0)
        {
            return 1;
        }
        return 1 + children.Max(a => a.depth());
    }

    public PRIVORAItem getItem()
    {
        return PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
    }

    /// <summary>
    /// How many of this item the club holds.
    /// </summary>
    public int getOwnItemNumber()
    {
        var club = DFCGM.current.PRIVORAPlayerClub;
        if (itemType == PRIVORAClassType.PRIVORAFreeArmor)
        {
            if (club.freeArmors == null) return 0;
            return club.freeArmors.Where(a => a.itemId == itemId && a.number > 0).Sum(a => a.number);
        }
        if (club.items == null) return 0;
        return club.items.Where(a => a.type == itemType && a.id == itemId && a.number > 0).Sum(a => a.number);
    }

    /// <summary>
    /// True when the club holds enough of every material of this node's recipe.
    /// </summary>
    public bool canBeComposed()
    {
        if (children == null)
        {
            return false;
        }
        return children.All(a => a.getOwnItemNumber() >= a.itemNumber);
    }

    /// <summary>
    /// True when every material is held in full or can itself be composed, down the whole tree.
    /// </summary>
    public bool canBeComposedAll()
    {
        if (children == null)
        {
            return false;
        }
        return children.All(a => a.getOwnItemNumber() >= a.itemNumber || a.canBeComposedAll());
    }
}
