/*
 * Defines a table row for a golden-awards team: level range, honor and reward ids, three outputs
 * ids, base money and factors, map, strength and more. Each of the three ItemGroup properties
 * builds its group lazily from the matching outputs column through CCEntityFactory. It caches the
 * group in a private field so later reads reuse it. When an IFix patch is registered for a getter,
 * the patch replaces that getter.
 */
using UnityEngine;

	
public class GoldenAwardsTeam : CCTableEnity{
	[CCTableCol]
	public int typeId;
	[CCTableCol]
	public string name;
	[CCTableCol]
	public int resId;
	[CCTableCol]
	public string memo;
	[CCTableCol]
	public int levelMin;
	[CCTableCol]
	public int levelMax;
	[CCTableCol]
	public int honorId1;
	[CCTableCol]
	public int honorNumbers1;
	[CCTableCol]
	public int honorId2;
	[CCTableCol]
	public int honorNumbers2;
	[CCTableCol]
	public int firstRewardId;
	[CCTableCol]
	public int fullStarRewardId;
	[CCTableCol]
	public int rewardId1;
	[CCTableCol]
	public int rewardId2;
	[CCTableCol]
	public int rewardId3;
	[CCTableCol]
	public int outputs1;
	[CCTableCol]
	public int outputs2;
	[CCTableCol]
	public int outputs3;
	[CCTableCol]
	public int baseMoney;
	[CCTableCol]
	public float moneyFactor1;
	[CCTableCol]
	public float moneyFactor2;
	[CCTableCol]
	public float moneyFactor3;
	[CCTableCol]
	public int teamId;
	[CCTableCol]
	public string countryIds;
	[CCTableCol]
	public int map;
	[CCTableCol]
	public string memoInfo;
	[CCTableCol]
	public int strength;
	[CCTableCol]
	public int isGoldenPig;

	private ItemGroup itemGroup1_;
	[CCIgnore]
	public ItemGroup itemGroup1
	{
		get
		{
			// Patch 21109 returns a group directly and bypasses the cache field.
			if (IFix.WrappersManagerImpl.IsPatched(21109))
            {
				return IFix.WrappersManagerImpl.GetPatch(21109).__Gen_Wrap_1072(this);
			}
			// The cache is filled once and is not rebuilt if outputs1 changes later, so the group
			// reflects outputs1 as it was at first read.
			if (itemGroup1_ == null)
			{
				itemGroup1_ = CCEntityFactory.create<ItemGroup>(outputs1);
			}
			return itemGroup1_;
		}

	}

	private ItemGroup itemGroup2_;
	[CCIgnore]
	public ItemGroup itemGroup2
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21110))
            {
				return IFix.WrappersManagerImpl.GetPatch(21110).__Gen_Wrap_1072(this);
			}
			// Same lazy pattern as itemGroup1, built from outputs2 and replaceable by patch 21110.
			if (itemGroup2_ == null)
			{
				itemGroup2_ = CCEntityFactory.create<ItemGroup>(outputs2);
			}
			return itemGroup2_;
		}

	}

	private ItemGroup itemGroup3_;
	[CCIgnore]
	public ItemGroup itemGroup3
	{
		get
		{
			if (IFix.WrappersManagerImpl.IsPatched(21111))
            {
				return IFix.WrappersManagerImpl.GetPatch(21111).__Gen_Wrap_1072(this);
			}
			if (itemGroup3_ == null)
			{
				// Built from outputs3 the first time it is read and cached afterwards.
				itemGroup3_ = CCEntityFactory.create<ItemGroup>(outputs3);
			}
			return itemGroup3_;
		}

	}

}
