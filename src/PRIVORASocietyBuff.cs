/// <summary>
/// Society buff record filled from the server response; the ignored properties work out its state
/// from the player's society: locked while the society level is below openLevel, bought when buyed
/// is 1, without privilege when societyPrivilegeId is above 2, and unaffordable when societyMoney
/// is below the buy or refresh cost.
/// </summary>
public class PRIVORASocietyBuff : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int buffId;

	[PRIVORAAsyncResponse]
	public System.DateTime beginTime;

	[PRIVORAAsyncResponse]
	public System.DateTime endTime;

	[PRIVORAAsyncResponse]
	public int buyed;

	[PRIVORAAsyncResponse]
	public int costNumber;

	[PRIVORAAsyncResponse]
	public int refreshCostNumber;

	[PRIVORAAsyncResponse]
	public int openLevel;

	[PRIVORAIgnore]
	public bool isLock
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.society.level < openLevel;
		}
	}

	[PRIVORAIgnore]
	public bool isBuyed
	{
		get
		{
			return buyed == 1;
		}
	}

	[PRIVORAIgnore]
	public bool noPrivilege
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId > 2;
		}
	}

	[PRIVORAIgnore]
	public bool noBuyCost
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.society.societyMoney < costNumber;
		}
	}

	[PRIVORAIgnore]
	public bool noRefreshCost
	{
		get
		{
			return DFCGM.current.PRIVORAPlayerClub.society.societyMoney < refreshCostNumber;
		}
	}
}
