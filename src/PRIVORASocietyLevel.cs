/// <summary>
/// An upgrade-level table row with no fields of its own.
/// </summary>
public class PRIVORASocietyLevel : PRIVORAUpgradeLevel
{
}
