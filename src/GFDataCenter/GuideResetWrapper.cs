/*
 * Sends guide ids to game.playerHandler.resetGuide and replaces the club's whole guideStates array
 * with the reply, without calling the base sync.
 */
namespace GFDataCenter
{
     public class GuideResetWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public GuideState[] guideStates;
		[CCAsyncRequest]
        public string guideIds;

        public GuideResetWrapper()
		{
			this.route = "game.playerHandler.resetGuide";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21125)){
				IFix.WrappersManagerImpl.GetPatch(21125).__Gen_Wrap_2(this);
				return;
			}
 
            // Unlike the syncGuideStates path, this assigns the array directly. Listeners fire
            // even when the reply held no states.
            if (guideStates != null)
            {
                GM.current.playerClub.guideStates = guideStates;
            }
            GM.current.playerClub.invokeEventListeners();
        }
     }
}
