/// <summary>
/// Level table row with the experience needed to level up and a total experience.
/// </summary>
public class UpgradeLevel : CCTableEnity
{
	[CCTableCol]
	public int levelUpExp;

	[CCTableCol]
	public int totalExp;
}
