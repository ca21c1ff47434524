/// <summary>
/// Table row for a VIP tier; each field marked PRIVORATableCol is filled from the table column of the
/// same name.
/// </summary>
public class DFCVIPReward : PRIVORATableEnity
{
	[PRIVORATableCol]
	public int requirement;

	[PRIVORATableCol]
	public int energyBuyTimes;

	[PRIVORATableCol]
	public int moneyExchangeTimes;

	[PRIVORATableCol]
	public string memo;

	[PRIVORATableCol]
	public string parcel;

	[PRIVORATableCol]
	public int itemGroupId;

	[PRIVORATableCol]
	public int originalPrice;

	[PRIVORATableCol]
	public int presentPrice;

	private PRIVORAItemGroup itemGroup_;
	[PRIVORAIgnore]
	public PRIVORAItemGroup itemGroup
	{
		get
		{
			// Built on first access and then cached, so the group for itemGroupId is created at
			// most once per instance.
			if (itemGroup_ == null) {
				itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(itemGroupId);
			}
			return itemGroup_;
		}
	}
}
