

/// <summary>
/// 连败奖励
/// </summary>
public class PRIVORAContinueLostReward : PRIVORATableEnity
{
	
	
	/// <summary>
	/// 金钱
	/// </summary>
	[PRIVORATableColAttribute]
	public int money;
	
}
