using System;
using UnityEngine;

/// <summary>
/// Table row for a match whose output and item group columns hold comma-separated id lists. Each
/// ItemGroup property uses week to pick one entry, parses it and builds the group through
/// CCEntityFactory.
/// </summary>
public class TopspeedMatch : CCTableEnity
{
	[CCTableCol]
	public string name;

	[CCTableCol]
	public int consumeEnergy;

	[CCTableCol]
	public int badgeId;

	[CCTableCol]
	public int strength;

	[CCTableCol]
	public Vector3 posOnEarth;

	[CCTableCol]
	public string memo;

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
	public string outputId1;

	private ItemGroup outputGroupId1_;

	[CCTableCol]
	public string outputId2;

	private ItemGroup outputGroupId2_;

	[CCTableCol]
	public string outputId3;

	private ItemGroup outputGroupId3_;

	[CCTableCol]
	public string itemGroupId;

	[CCTableCol]
	public int npcTeamId;

	/// <summary>
	/// Not loaded as a column; it indexes every comma-separated list and stays 0, the first entry,
	/// unless set.
	/// </summary>
	[CCIgnore]
	public int week;

	[CCTableCol]
	public Vector3 mapPos;

	private ItemGroup itemGroup_;

	[CCTableCol]
	public int sweepCost;

	[CCIgnore]
	public ItemGroup outputGroupId1
	{
		get
		{
			// Example: outputId1 "101,102,103" with week 1 gives id 102; a week past the list end
			// throws IndexOutOfRangeException, and a non-numeric entry throws FormatException.
			int id = Convert.ToInt32(outputId1.Split(',')[week]);
			// Only the first read creates the group; later reads return that same instance, even
			// if week has changed since.
			return outputGroupId1_ ?? (outputGroupId1_ = CCEntityFactory.create<ItemGroup>(id));
		}
	}

	[CCIgnore]
	public ItemGroup outputGroupId2
	{
		get
		{
			int id = Convert.ToInt32(outputId2.Split(',')[week]);
			return outputGroupId2_ ?? (outputGroupId2_ = CCEntityFactory.create<ItemGroup>(id));
		}
	}

	[CCIgnore]
	public ItemGroup outputGroupId3
	{
		get
		{
			int id = Convert.ToInt32(outputId3.Split(',')[week]);
			return outputGroupId3_ ?? (outputGroupId3_ = CCEntityFactory.create<ItemGroup>(id));
		}
	}

	[CCIgnore]
	public ItemGroup itemGroup
	{
		get
		{
			int id = Convert.ToInt32(itemGroupId.Split(',')[week]);
			return itemGroup_ ?? (itemGroup_ = CCEntityFactory.create<ItemGroup>(id));
		}
	}
}
