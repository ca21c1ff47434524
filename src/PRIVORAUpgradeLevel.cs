/// <summary>
/// A level row holding the experience for the next level and the running total.
/// </summary>
public class PRIVORAUpgradeLevel : PRIVORATableEnity
{
	[PRIVORATableCol]
	public int levelUpExp;

	[PRIVORATableCol]
	public int totalExp;
}
