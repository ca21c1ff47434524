/*
 * Sends a taskId to game.cardHandler.getCardAccumulatedAwards. syncToMemory defers to IFix patch
 * 21106 when present; otherwise it runs only the base sync.
 */
namespace GFDataCenter
{
     public class GetCardAccumulatedAwardsWrapper : SyncToMemoryObject
    {
        [CCAsyncRequest]
        public int taskId;

        public GetCardAccumulatedAwardsWrapper()
		{
			this.route = "game.cardHandler.getCardAccumulatedAwards";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21106)){
				IFix.WrappersManagerImpl.GetPatch(21106).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
