/*
 * Sends guide ids as one string to game.playerHandler.updateNotForceGuide and passes the returned
 * guide states to the club's syncGuideStates.
 */
namespace GFDataCenter
{
    public class GuideNotForceWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public GuideState[] guideStates;
		[CCAsyncRequest]
		public string guideIds;

        public GuideNotForceWrapper()
		{
			this.route = "game.playerHandler.updateNotForceGuide";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21122)){
				IFix.WrappersManagerImpl.GetPatch(21122).__Gen_Wrap_2(this);
				return;
			}
 
            // The base sync is never called here. A null reply array leaves the club's guide
            // states untouched.
            if (guideStates != null)
            {
                GM.current.playerClub.syncGuideStates(guideStates);
            }
        }
     }
}
