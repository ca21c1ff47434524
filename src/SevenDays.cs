/*
 * Table row for one seven-day reward, holding the id of its item group.
 */
using UnityEngine;

public class SevenDays : CCTableEnity
{
	[CCTableCol]
	public int itemGroupId;

	private ItemGroup itemGroup_;

	[CCIgnore]
	public ItemGroup itemGroup
	{
		get
		{
            // The ItemGroup is built on first read and cached after that.
            if (itemGroup_ == null)
            {
                itemGroup_ = CCEntityFactory.create<ItemGroup>(itemGroupId);
            }
			return itemGroup_;
		}
	}
}
