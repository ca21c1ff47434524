/// <summary>
/// Maps a rank range to a weekly ItemGroup id, creating that ItemGroup through CCEntityFactory on
/// first read and caching it afterwards.
/// </summary>
public class ArenaSettlement:CCTableEnity
{
	[CCTableCol]
	public int rankMin;

	[CCTableCol]
	public int rankMax;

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
