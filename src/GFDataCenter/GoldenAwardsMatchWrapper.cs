/*
 * Sends goldenAwardsTeamId to game.goldenHandler.challengeMatch and declares no reply fields.
 * syncToMemory runs only IFix patch 21115 or the base sync.
 */
namespace GFDataCenter
{
     public class GoldenAwardsMatchWrapper : SyncToMemoryObject
    {
		[CCAsyncRequest]
        public int goldenAwardsTeamId;


        public GoldenAwardsMatchWrapper()
		{
			this.route = "game.goldenHandler.challengeMatch";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21115)){
				IFix.WrappersManagerImpl.GetPatch(21115).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
