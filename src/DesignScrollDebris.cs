/// <summary>
/// Table item tagged ClassType.DesignScrollDebris by its constructor, with consume number, consume
/// money and enchantment columns.
/// </summary>
public class DesignScrollDebris : Item
{
	[CCTableCol]
	public int consumeNumber;
	[CCTableCol]
	public int consumeMoney;
	[CCTableCol]
	public int enchantmentNumber;
	public DesignScrollDebris()
	{
		type = ClassType.DesignScrollDebris;
	}
}
