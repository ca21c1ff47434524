/// <summary>
/// Loads a shop from the server and writes the reply into the player's club. The reply carries the
/// item list per shop type, the refresh price and cost type, and the society money and society shop
/// level. Each value is copied only when it differs from its null, Undefined or -99 default. Unlike
/// the refresh and buy wrappers, this sync does not call invokeEventListeners, so listeners are not
/// notified here.
/// </summary>
public class PRIVORAShopWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORAShopWrapper()
	{
		this.route = "game.shopHandler.getShop";
	}

	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12191))
		{
			IFix.WrappersManagerImpl.GetPatch(12191).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		if (this.itemsContext != null)
		{
			if (this.shopType == "normal")
			{
				DFCGM.current.PRIVORAPlayerClub.shopNormalItemsContext = this.itemsContext;
			}
			if (this.shopType == "society")
			{
				DFCGM.current.PRIVORAPlayerClub.shopSocietyItemsContext = this.itemsContext;
			}
			if (this.shopType == "rich")
			{
				DFCGM.current.PRIVORAPlayerClub.shopRichItemsContext = this.itemsContext;
			}
			if (this.shopType == "mystic")
			{
				DFCGM.current.PRIVORAPlayerClub.shopMysticItemsContext = this.itemsContext;
			}
		}
		if (this.refreshCurrency != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop = this.refreshCurrency;
		}
		if (this.useType != PRIVORAClassType.Undefined)
		{
			DFCGM.current.PRIVORAPlayerClub.refreshCostType = this.useType;
		}
		// societyMoney and societyShopLevelInfo are the same club fields the society shop upgrade
		// wrapper writes.
		if (this.societyMoney != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.societyMoney = this.societyMoney;
		}
		// The whole level object is replaced rather than merged, so level, exp and maxLevel all
		// come from this reply.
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
	public PRIVORAItemsContext[] itemsContext;

	[PRIVORAAsyncRequest]
	public string shopType = null;

	[PRIVORAAsyncResponse]
	public PRIVORASocietyShopLevelInfo societyShopLevelInfo;

	[PRIVORAAsyncResponse]
	public int refreshCurrency = -99;

	[PRIVORAAsyncResponse]
	public PRIVORAClassType useType = PRIVORAClassType.Undefined;

	[PRIVORAAsyncResponse]
	public int societyMoney = -99;
}
