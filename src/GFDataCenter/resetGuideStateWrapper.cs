/*
 * Sends guide ids as one string to game.playerHandler.resetGuideState and hands the returned guide
 * states to the club's syncGuideStates.
 */
namespace GFDataCenter
{
    public class resetGuideStateWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public GuideState[] guideArray;

		[CCAsyncRequest]
		public string guideIdArray;

        public resetGuideStateWrapper()
		{
			this.route = "game.playerHandler.resetGuideState";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21124)){
				IFix.WrappersManagerImpl.GetPatch(21124).__Gen_Wrap_2(this);
				return;
			}
 
            // The base sync is skipped. A null reply changes nothing, and no listeners are fired
            // here.
            if (guideArray != null)
            {
                GM.current.playerClub.syncGuideStates(guideArray);
            }
        }
     }
}
