/// <summary>
/// VIP table row listing per-level limits, prices, a parcel string and a reward item group id.
/// </summary>
public class VIPReward : CCTableEnity
{
	[CCTableCol]
	public int requirement;

	[CCTableCol]
	public int energyBuyTimes;

	[CCTableCol]
	public int moneyExchangeTimes;

	[CCTableCol]
	public int resetEliteCareerTimes;

	[CCTableCol]
	public int arenaTimes;

	[CCTableCol]
	public int arenaBuyTimes;

	[CCTableCol]
	public int challengeResetTimes;

	[CCTableCol]
	public int limitSkillPoint;

	[CCTableCol]
	public string memo;

	[CCTableCol]
	public string parcel;

	[CCTableCol]
	public int itemGroupId;

	[CCTableCol]
	public int originalPrice;

	[CCTableCol]
	public int presentPrice;

	/// <summary>
	/// Built from itemGroupId by CCEntityFactory on the first read of itemGroup and reused
	/// afterwards; here the id is a plain int, not a list.
	/// </summary>
	private ItemGroup itemGroup_;

	[CCIgnore]
	public ItemGroup itemGroup
	{
		get
		{
			return itemGroup_ ?? (itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId));
		}
	}
}
