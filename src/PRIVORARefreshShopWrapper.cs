/// <summary>
/// Asks the server to refresh a shop and copies the reply into the player's club. The new item list
/// replaces the cached array for the shop type sent in the request. The refresh price and cost
/// currency type are updated when present, then club listeners are notified.
/// </summary>
public class PRIVORARefreshShopWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORARefreshShopWrapper()
	{
		this.route = "game.shopHandler.refreshShop";
	}

	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12192))
		{
			IFix.WrappersManagerImpl.GetPatch(12192).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// A null item list keeps the cached array. A shopType outside the four names also stores
		// nothing.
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
		// -99 is the field's default and marks no value in the reply, so the stored refresh price
		// is kept.
		if (this.refreshCurrency != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.refreshCurrencyShop = this.refreshCurrency;
		}
		// Undefined is likewise the default, so an absent cost type leaves the stored one
		// unchanged.
		if (this.useType != PRIVORAClassType.Undefined)
		{
			DFCGM.current.PRIVORAPlayerClub.refreshCostType = this.useType;
		}
		DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
	}

	public void __callBase_syncToMemory()
	{
		base.syncToMemory();
	}

	[PRIVORAAsyncRequest]
	public string shopType = null;

	[PRIVORAAsyncResponse]
	public PRIVORAItemsContext[] itemsContext;

	[PRIVORAAsyncResponse]
	public PRIVORAClassType useType = PRIVORAClassType.Undefined;

	[PRIVORAAsyncResponse]
	public int refreshCurrency = -99;
}
