/// <summary>
/// Table item with an enchantmentNumber column. Its constructor tags it with
/// ClassType.DesignScroll.
/// </summary>
public class DesignScroll : Item
{
	[CCTableCol]
	public int enchantmentNumber;
	public DesignScroll()
	{
		type = ClassType.DesignScroll;
	}
}
