/*
 * Sends goldenAwardsRoteId to game.goldenHandler.setGoldRote. The club's local copy is not updated
 * here; only the base sync or IFix patch 21113 runs.
 */
namespace GFDataCenter
{
     public class setGoldRoteWrapper : SyncToMemoryObject
    {
		[CCAsyncRequest]
        public int goldenAwardsRoteId;


        public setGoldRoteWrapper()
		{
			this.route = "game.goldenHandler.setGoldRote";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21113)){
				IFix.WrappersManagerImpl.GetPatch(21113).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
