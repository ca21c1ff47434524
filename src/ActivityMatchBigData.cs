/*
 * Holds an activity match table row and derives two values from it on first read, caching each:
 * the open days parsed from openDate and the ItemGroup for outputItemId.
 */
using System;

public class ActivityMatchBigData:CCTableEnity
{
	[CCTableCol]
	public string name;

	[CCTableCol]
	public int resId;

	[CCTableCol]
	public string memo;

	[CCTableCol]
	public int outputItemId;

	[CCTableCol]
	public string openDate;

	[CCTableCol]
	public int dailyTimes;

	[CCIgnore]
	public int challengeNumber = -99;


	private int[] days_;
	
	[CCIgnore]
	public int[] openDays
	{
		get
		{
			// Parsed only once, so "1,3,5" gives {1,3,5}; an empty openDate leaves the array null,
			// and later changes to openDate are not read again.
			if(days_ == null && openDate != "")
			{
				string[] temp = openDate.Split(',');
				days_ = new int[temp.Length];
				for(int i = 0;i < temp.Length;i++)
				{
					days_[i] = Convert.ToInt32(temp[i]);
				}
			}
			return days_;
		}
	}
	
	private ItemGroup itemGroup_;
	
	[CCIgnore]
	public ItemGroup itemGroup
	{
		get
		{
			if(itemGroup_ == null)
			{
				itemGroup_ = CCEntityFactory.create<ItemGroup>(this.outputItemId);
			}
			return itemGroup_;
		}
	}
}
