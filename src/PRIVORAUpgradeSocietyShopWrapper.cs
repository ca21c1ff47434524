/// <summary>
/// Sends a society shop upgrade request carrying the money it needs. On reply, it stores the new
/// society money and level info in the club when the reply includes them, without notifying
/// listeners.
/// </summary>
public class PRIVORAUpgradeSocietyShopWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORAUpgradeSocietyShopWrapper()
	{
		this.route = "game.societyHandler.upgradeSocietyShop";
	}

	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12195))
		{
			IFix.WrappersManagerImpl.GetPatch(12195).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// -99 is the unset default, so a reply without a balance keeps the stored one.
		if (this.societyMoney != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.societyMoney = this.societyMoney;
		}
		if (this.societyShopLevelInfo != null)
		{
			DFCGM.current.PRIVORAPlayerClub.societyShopLevelInfo = this.societyShopLevelInfo;
		}
	}

	public void __callBase_syncToMemory()
	{
		base.syncToMemory();
	}

	[PRIVORAAsyncResponse]
	public PRIVORASocietyShopLevelInfo societyShopLevelInfo;

	[PRIVORAAsyncRequest]
	public int needSocietyMoney = -99;

	[PRIVORAAsyncResponse]
	public int societyMoney = -99;
}
