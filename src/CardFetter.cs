/*
 * Table row describing up to three comma-separated card id lists, an attribute type and twelve
 * float attribute values. Each list string is parsed on its first read into an int array, cached
 * in a private field and reused. The getCardFetterItem methods search those arrays for an id.
 * fetterNumber reports 2 when the row's third list is "0" and 3 otherwise.
 */
using System;

public class CardFetter : CCTableEnity
{
	[CCTableCol]
	public string cardId1; //卡牌ID串,以逗号分割
	
	[CCTableCol]
	public string cardId2;
	
	[CCTableCol]
	public string cardId3;
	
	[CCTableCol]
	public string name;
	
	[CCTableCol]
	public string memo;
	
	[CCTableCol]
	public AttributeType attributeType; //属性加成,见AttributeType
	
	[CCTableCol]
	public float header;
	
	[CCTableCol]
	public float shootStrength;
	
	[CCTableCol]
	public float shoot;
	
	[CCTableCol]
	public float passBall;
	
	[CCTableCol]
	public float dribbling;
	
	[CCTableCol]
	public float spot;
	
	[CCTableCol]
	public float compete;
	
	[CCTableCol]
	public float tackle;
	
	[CCTableCol]
	public float catchSaves;
	
	[CCTableCol]
	public float kickOff;
	
	[CCTableCol]
	public float speed;
	
	[CCTableCol]
	public float energy;
	
	/// <summary>
	/// Cache for fetterNumber; 0 means not yet computed.
	/// </summary>
	private int fetterNumber_;
	
	[CCIgnore]
	public int fetterNumber
	{
		get
		{
			if(fetterNumber_ == 0)
			{
				// Looks the row up again by its own id through the factory and tests that copy's
				// cardId3: "0" gives 2, anything else gives 3. The result is never 0, so the
				// lookup runs once per instance.
				CardFetter cardFetter = CCEntityFactory.create<CardFetter>(id);
				fetterNumber_ = 3;
				if(cardFetter.cardId3 == "0")
				{
					fetterNumber_ = 2;
				}
			}
			return fetterNumber_;
		}
	}
	
	private int[] cardGroupId1_;
	private int[] cardGroupId2_;
	private int[] cardGroupId3_;
	
	[CCIgnore]
	public int[] cardGroupId1
	{
		get
		{
			// An empty cardId1 skips parsing and returns null, and the check repeats on every read
			// because the cache stays null.
			if(cardGroupId1_ == null && cardId1 != "")
			{
				string[] ary= cardId1.Split(',');
				int len = ary.Length;
				// Drops one trailing empty piece: "3,7," splits into "3", "7", "" and yields {3,
				// 7}.
				if(ary[len-1] == "")
				{
					len = ary.Length - 1;
				}
				cardGroupId1_ = new int[len];
				for(int i=0;i< len;++i)
				{
					cardGroupId1_[i] = int.Parse(ary[i]);
				}
			}
			return cardGroupId1_;
		}
	}
	
	[CCIgnore]
	public int[] cardGroupId2
	{
		get
		{
			if(cardGroupId2_ == null && cardId2 != "")
			{
				string[] ary= cardId2.Split(',');
				int len = ary.Length;
				if(ary[len-1] == "")
				{
					len = ary.Length - 1;
				}
				cardGroupId2_ = new int[len];
				for(int i=0;i< len;++i)
				{
					cardGroupId2_[i] = int.Parse(ary[i]);
				}
			}
			return cardGroupId2_;
		}
	}
	
	[CCIgnore]
	public int[] cardGroupId3
	{
		get
		{
			if(cardGroupId3_ == null  && cardId3 != "")
			{

				string[] ary= cardId3.Split(',');
				int len = ary.Length;
				if(ary[len-1] == "")
				{
					len = ary.Length - 1;
				}
				cardGroupId3_ = new int[len];
				for(int i=0;i< len;++i)
				{
					cardGroupId3_[i] = int.Parse(ary[i]);
				}
			}
			return cardGroupId3_;
		}
	}
	
	
	/// <summary>
	/// Linear search of the parsed first list that returns true on the first element equal to
	/// itemId; getCardFetterItem2 and getCardFetterItem3 do the same over the second and third
	/// lists.
	/// </summary>
	public bool getCardFetterItem1(int itemId)
	{
		bool hasThis = false;
		for(int i = 0;i<cardGroupId1.Length;++i)
		{
			if(cardGroupId1[i] == itemId)
			{
				hasThis = true;
				break;
			}
		}
		return hasThis;
	}
	
	public bool getCardFetterItem2(int itemId)
	{
		bool hasThis = false;
		for(int i = 0;i<cardGroupId2.Length;++i)
		{
			if(cardGroupId2[i] == itemId)
			{
				hasThis = true;
				break;
			}
		}
		return hasThis;
	}
	
	public bool getCardFetterItem3(int itemId)
	{
		bool hasThis = false;
		for(int i = 0;i<cardGroupId3.Length;++i)
		{
			if(cardGroupId3[i] == itemId)
			{
				hasThis = true;
				break;
			}
		}
		return hasThis;
	}
}
