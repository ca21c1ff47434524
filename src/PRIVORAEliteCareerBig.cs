using UnityEngine;

/// <summary>
/// 精英生涯大关卡
/// </summary>
public class PRIVORAEliteCareerBig : PRIVORATableEnity
{

	/// <summary>
	/// 名字
	/// </summary>
	[PRIVORATableColAttribute]
	public string name;

	/// <summary>
	/// 资源id
	/// </summary>
	[PRIVORATableColAttribute]
	public int resId;

	/// <summary>
	/// 奖励id
	/// </summary>
	[PRIVORATableColAttribute]
	public int rewards;

	/// <summary>
	///满星1
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStar1;

	/// <summary>
	/// 满星奖励
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStarRewards1;

	/// <summary>
	///满星2
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStar2;

	/// <summary>
	/// 满星奖励
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStarRewards2;

	/// <summary>
	///满星3
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStar3;
	
	/// <summary>
	/// 满星奖励
	/// </summary>
	[PRIVORATableColAttribute]
	public int fullStarRewards3;

	/// <summary>
	/// 解锁俱乐部等级
	/// </summary>
	[PRIVORATableColAttribute]
	public int clubLevel;

	/// <summary>
	/// 地球坐标
	/// </summary>
	[PRIVORATableColAttribute]
	public Vector3 posOnEarth;

	/// <summary>
	/// 备注
	/// </summary>
	[PRIVORATableColAttribute]
	public string memo;
}
