

/// <summary>
/// 赌王挑战奖励
/// </summary>
public class PRIVORAInterestReward : PRIVORATableEnity
{
	/// <summary>
	/// 金钱
	/// </summary>
	[PRIVORATableColAttribute]
	public int money;

	/// <summary>
	/// 利率
	/// </summary>
	[PRIVORATableColAttribute]
	public int interest;
}
