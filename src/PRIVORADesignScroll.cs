
/// <summary>
/// 设计图
/// </summary>
public class PRIVORADesignScroll : PRIVORAItem
{

	/// <summary>
	/// 技能ID
	/// </summary>
	[PRIVORATableColAttribute]
	public int enchantmentNumber;

	/// <summary>
	/// Tags the row as a design scroll.
	/// </summary>
	public PRIVORADesignScroll()
	{
		this.type = PRIVORAClassType.PRIVORADesignScroll;
	}
}
