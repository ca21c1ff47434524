using UnityEngine;

/// <summary>
/// Its getValue is read per attribute name by the PRIVORAArmor text builders.
/// </summary>
public class PRIVORAEnchantmentAttribute : PRIVORACardAttributeFactor
{
    [PRIVORATableCol]
    public int typeId;

    [PRIVORATableCol]
    public int level;
}
