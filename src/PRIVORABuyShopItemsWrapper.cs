/// <summary>
/// Requests the item contents of one shop box, chosen by shopType and shopIndex. Its sync does
/// nothing beyond the base sync and writes no club state of its own.
/// </summary>
public class PRIVORABuyShopItemsWrapper : PRIVORASyncToMemoryObject
{
	public PRIVORABuyShopItemsWrapper()
	{
		this.route = "game.shopHandler.getShopBoxItems";
	}

	public override void syncToMemory()
	{
		if (IFix.WrappersManagerImpl.IsPatched(12194))
		{
			IFix.WrappersManagerImpl.GetPatch(12194).__Gen_Wrap_2(this);
			return;
		}
		base.syncToMemory();
	}

	public void __callBase_syncToMemory()
	{
		base.syncToMemory();
	}

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup itemInfos;

	[PRIVORAAsyncRequest]
	public int shopIndex;

	[PRIVORAAsyncRequest]
	public string shopType = null;
}
