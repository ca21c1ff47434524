/*
 * Posts a golden-awards match result to game.goldenHandler.settlementMatch: both goal counts, the
 * team id and the useJoyBtnWin flag. After the base sync, it fires the player club's event
 * listeners.
 */
namespace GFDataCenter
{
     public class GoldenAwardsSettlementWrapper : SyncToMemoryObject
    {
		[CCAsyncRequest]
        public int ourGoal;

		[CCAsyncRequest]
        public int npcGoal;

		[CCAsyncRequest]
        public int goldenAwardsTeamId;

        [CCAsyncRequest]
        public int useJoyBtnWin;//0 正常胜利, 1不消耗激情

        /// <summary>
        /// our and their are neither request nor response fields. The constructor creates both, so
        /// they are non-null right after construction.
        /// </summary>
        public MatchData our;

        public MatchData their;

        public GoldenAwardsSettlementWrapper()
		{
			this.route = "game.goldenHandler.settlementMatch";
            our = new MatchData();
            their = new MatchData();
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21118)){
				IFix.WrappersManagerImpl.GetPatch(21118).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
            GM.current.playerClub.invokeEventListeners();//更新金猪活动状态

            

        }
     }
}
