/// <summary>
/// Sends a purchase for one shop item and applies the reply to the player's club. The reply marks
/// the matching cached item as sold out or available, and then club listeners are notified. The
/// request's shopType picks which of four cached item arrays is searched, and the response supplies
/// itemContextId and isSoldOut.
/// </summary>
public class PRIVORABuyGoodsWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORABuyGoodsWrapper()
	{
		this.route = "game.shopHandler.buyGoods";
	}

	public override void syncToMemory()
	{
		// When a patch is registered under this id, it replaces the whole method, base sync
		// included, and nothing below runs.
		if (IFix.WrappersManagerImpl.IsPatched(12193))
		{
			IFix.WrappersManagerImpl.GetPatch(12193).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
		// Stays null for an unknown shopType, and the loop below then throws on shopItems.Length.
		PRIVORAItemsContext[] shopItems = null;
		if (this.shopType == "normal")
		{
			shopItems = DFCGM.current.PRIVORAPlayerClub.shopNormalItemsContext;
		}
		if (this.shopType == "society")
		{
			shopItems = DFCGM.current.PRIVORAPlayerClub.shopSocietyItemsContext;
		}
		if (this.shopType == "rich")
		{
			shopItems = DFCGM.current.PRIVORAPlayerClub.shopRichItemsContext;
		}
		if (this.shopType == "mystic")
		{
			shopItems = DFCGM.current.PRIVORAPlayerClub.shopMysticItemsContext;
		}
		// This is a linear search by id, and only the first match is updated. An id not in the
		// list changes no item, but listeners are still invoked afterward.
		for (int i = 0; i < shopItems.Length; i++)
		{
			if (shopItems[i].id == this.itemContextId)
			{
				shopItems[i].isSoldOut = this.isSoldOut;
				break;
			}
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
	public int itemContextId;

	[PRIVORAAsyncResponse]
	public bool isSoldOut;

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemGroup;

	[PRIVORAAsyncRequest]
	public int shopIndex;
}
