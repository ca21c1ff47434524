/// <summary>
/// Table row placing one slot of a formation at its X/Z world position for a match.
/// </summary>
public class PRIVORAVersusInfo : PRIVORATableEnity
{
	/// <summary>
	/// 阵型ID
	/// </summary>
	[PRIVORATableCol]
	public int formationId;
	/// <summary>
	/// 站位顺序号
	/// </summary>
	[PRIVORATableCol]
	public int index;
	/// <summary>
	/// 对战时3D世界坐标X
	/// </summary>
	[PRIVORATableCol]
	public float posX;
	/// <summary>
	/// 对战时3D世界坐标Z
	/// </summary>
	[PRIVORATableCol]
	public float posZ;
}
