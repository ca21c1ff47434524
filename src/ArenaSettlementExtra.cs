/// <summary>
/// Holds only a weekly ItemGroup id, resolving the ItemGroup through CCEntityFactory on first
/// access and caching it.
/// </summary>
public class ArenaSettlementExtra:CCTableEnity
{
	[CCTableCol]
	public int weekItemGroupId;

	private ItemGroup itemGroupWeek_;
    [CCIgnore]
	public ItemGroup itemGroupWeek
	{
		get
		{
			if(this.itemGroupWeek_ == null)
			{
				this.itemGroupWeek_ = CCEntityFactory.create<ItemGroup>(this.weekItemGroupId);
			}
			return this.itemGroupWeek_;
		}
	}
}
