/*
 * Sends goldenAwardsTeamId to game.goldenHandler.sweepMatch and receives an ItemGroup.
 * syncToMemory adds nothing to the base sync unless IFix patch 21116 is active.
 */
namespace GFDataCenter
{
     public class GoldenAwardsSweepMatchWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public ItemGroup itemGroupStr;
		[CCAsyncRequest]
        public int goldenAwardsTeamId;


        public GoldenAwardsSweepMatchWrapper()
		{
			this.route = "game.goldenHandler.sweepMatch";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21116)){
				IFix.WrappersManagerImpl.GetPatch(21116).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
