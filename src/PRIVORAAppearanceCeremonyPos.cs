/// <summary>
/// Table row for one player's walk-on run in the appearance ceremony: start and end points on the
/// X/Z plane.
/// </summary>
public class PRIVORAAppearanceCeremonyPos : PRIVORATableEnity
{
	/// <summary>
	/// 人物ID
	/// </summary>
	[PRIVORATableCol]
	public int chracterId;
	/// <summary>
	/// 是不是主场队长
	/// </summary>
	[PRIVORATableCol]
	public bool isChaptain;
	/// <summary>
	/// 奔跑的开始坐标X
	/// </summary>
	[PRIVORATableCol]
	public float posX;
	/// <summary>
	/// 奔跑的开始坐标Z
	/// </summary>
	[PRIVORATableCol]
	public float posZ;
	/// <summary>
	/// 奔跑的结束坐标X
	/// </summary>
	[PRIVORATableCol]
	public float posXEnd;
	/// <summary>
	/// 奔跑的结束坐标Z
	/// </summary>
	[PRIVORATableCol]
	public float posZEnd;
}
