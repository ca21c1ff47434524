/// <summary>
/// One table row per star level, holding the experience for that star and the running total.
/// </summary>
public class GuildStars : CCTableEnity {
	/// <summary>
	/// The identifier.
	/// </summary>
	[CCTableCol]
	public int id;
	/// <summary>
	/// 1星经验
	/// </summary>
	[CCTableCol]
	public int oneStarExp;
	/// <summary>
	/// 总经验
	/// </summary>
	[CCTableCol]
	public int totalStarExp;
	/// <summary>
	/// 资源
	/// </summary>
	[CCTableCol]
	public int resId;

}
