/*
 * Sends a single guide id to game.playerHandler.updateGuide.
 */
namespace GFDataCenter
{
    public class GuideWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public GuideState[] guideStates;
		[CCAsyncRequest]
		public int guideId;
        
        public GuideWrapper()
		{
			this.route = "game.playerHandler.updateGuide";
		}

        /// <summary>
        /// Without patch 21121, this method returns without calling the base sync, so guideStates
        /// is never written to the club.
        /// </summary>
        public override void syncToMemory()
        {
            if (IFix.WrappersManagerImpl.IsPatched(21121))
            {
                IFix.WrappersManagerImpl.GetPatch(21121).__Gen_Wrap_2(this);
                return;
            }
        }
     }
}
