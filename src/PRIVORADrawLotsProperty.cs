

/// <summary>
/// 抽奖属性
/// </summary>
public class PRIVORADrawLotsProperty : PRIVORATableEnity
{
	/// <summary>
	/// 效果类型
	/// </summary>
	[PRIVORATableColAttribute]
	public PRIVORADrawLotsPropertyEffectType effectType;

	/// <summary>
	/// 效果值
	/// </summary>
	[PRIVORATableColAttribute]
	public string effectValue;

	/// <summary>
	/// 作用目标
	/// </summary>
	[PRIVORATableColAttribute]
	public int target;

	/// <summary>
	/// 属性加成类型
	/// </summary>
	[PRIVORATableColAttribute]
	public PRIVORAAttributeType attributeType;

	/// <summary>
	/// 头球
	/// </summary>
	[PRIVORATableColAttribute]
	public float header;

	/// <summary>
	/// 射门力量
	/// </summary>
	[PRIVORATableColAttribute]
	public float shootStrength;

	/// <summary>
	/// 射门
	/// </summary>
	[PRIVORATableColAttribute]
	public float shoot;

	/// <summary>
	/// 传球
	/// </summary>
	[PRIVORATableColAttribute]
	public float passBall;

	/// <summary>
	/// 盘带
	/// </summary>
	[PRIVORATableColAttribute]
	public float dribbling;

	/// <summary>
	/// 站位
	/// </summary>
	[PRIVORATableColAttribute]
	public float spot;

	/// <summary>
	/// 争抢
	/// </summary>
	[PRIVORATableColAttribute]
	public float compete;

	/// <summary>
	/// 铲截
	/// </summary>
	[PRIVORATableColAttribute]
	public float tackle;

	/// <summary>
	/// 守门扑接
	/// </summary>
	[PRIVORATableColAttribute]
	public float catchSaves;

	/// <summary>
	/// 开球
	/// </summary>
	[PRIVORATableColAttribute]
	public float kickOff;

	/// <summary>
	/// 速度
	/// </summary>
	[PRIVORATableColAttribute]
	public float speed;

	/// <summary>
	/// 耐力
	/// </summary>
	[PRIVORATableColAttribute]
	public float energy;

	/// <summary>
	/// 备注
	/// </summary>
	[PRIVORATableColAttribute]
	public string meno;
}
