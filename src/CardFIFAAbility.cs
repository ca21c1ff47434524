/// <summary>
/// Table row holding six integer columns, level1 through level6.
/// </summary>
public class CardFIFAAbility : CCTableEnity
{
	[CCTableCol]
	public int level1;
	
	[CCTableCol]
	public int level2;
	
	[CCTableCol]
	public int level3;
	
	[CCTableCol]
	public int level4;
	
	[CCTableCol]
	public int level5;

	[CCTableCol]
	public int level6;
}
