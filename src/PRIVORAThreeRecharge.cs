/// <summary>
/// A tip row with a resource id and an item group id. Its PRIVORAItemGroup is created on first
/// access and cached while not null.
/// </summary>
public class PRIVORAThreeRecharge : PRIVORABaseTipData
{
	[PRIVORATableCol]
	public int resId;

	[PRIVORATableCol]
	public int itemGroupId;

	private PRIVORAItemGroup itemGroup_;

	[PRIVORAIgnore]
	public PRIVORAItemGroup itemGroup
	{
		get
		{
			if (itemGroup_ == null)
			{
				itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(itemGroupId);
			}
			return itemGroup_;
		}
	}
}
