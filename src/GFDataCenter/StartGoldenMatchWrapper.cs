/*
 * Calls game.goldenHandler.startGoldenMatch and receives a goldenMatchTimes count and a
 * MatchGolden. syncToMemory adds nothing to the base sync unless IFix patch 21114 applies.
 */
namespace GFDataCenter
{
     public class StartGoldenMatchWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public int goldenMatchTimes;
        [CCAsyncResponse]
        public MatchGolden matchGolden;


        public StartGoldenMatchWrapper()
		{
			this.route = "game.goldenHandler.startGoldenMatch";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21114)){
				IFix.WrappersManagerImpl.GetPatch(21114).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
