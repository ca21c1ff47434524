/*
 * Sends a cardId to game.cardHandler.buyBackCard and receives an ItemGroup. syncToMemory runs IFix
 * patch 21103 if present; otherwise it runs only the base sync.
 */
namespace GFDataCenter
{
    public class buyBackCardWrapper : SyncToMemoryObject
    {
		[CCAsyncRequest]
		public int cardId;
		[CCAsyncResponse]
		public ItemGroup itemGroup;


        public buyBackCardWrapper()
		{
			this.route = "game.cardHandler.buyBackCard";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21103)){
				IFix.WrappersManagerImpl.GetPatch(21103).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
