/*
 * Sends a cardId and an itemId to game.cardHandler.buyCardBySpecialItem and receives an ItemGroup.
 * Apart from the IFix patch 21104 check, syncToMemory only calls the base sync.
 */
namespace GFDataCenter
{
    public class buyCardBySpecialItemWrapper : SyncToMemoryObject
    {
		[CCAsyncRequest]
		public int cardId;
		[CCAsyncRequest]
		public int itemId;
		[CCAsyncResponse]
		public ItemGroup itemGroup;


        public buyCardBySpecialItemWrapper()
		{
			this.route = "game.cardHandler.buyCardBySpecialItem";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21104)){
				IFix.WrappersManagerImpl.GetPatch(21104).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
