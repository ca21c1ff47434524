/// <summary>
/// Another upgrade-level table row that adds nothing to its base.
/// </summary>
public class PRIVORASocietyShopLevel : PRIVORAUpgradeLevel
{
}
