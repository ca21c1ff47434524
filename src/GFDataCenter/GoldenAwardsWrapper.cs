/*
 * Fetches golden-awards match info from game.goldenHandler.getMatchInfo. After the base sync,
 * refreshCurrency and goldenAwardsRoteId are each copied into the player club, but only when that
 * value differs from its -99 default.
 */
namespace GFDataCenter
{
     public class GoldenAwardsWrapper : SyncToMemoryObject
    {

		[CCAsyncResponse]
        public MatchGolden matchGolden;
        [CCAsyncResponse]
        public int isRote;

        /// <summary>
        /// goldenMatchTimes also starts at -99, but syncToMemory never copies it or isRote
        /// anywhere.
        /// </summary>
        [CCAsyncResponse]
        public int goldenMatchTimes = -99;

        [CCAsyncResponse]
        public int goldenAwardsRoteId = -99;

        [CCAsyncResponse]
        public int refreshCurrency = -99;


        public GoldenAwardsWrapper()
		{
			this.route = "game.goldenHandler.getMatchInfo";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21112)){
				IFix.WrappersManagerImpl.GetPatch(21112).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
            if (refreshCurrency != -99)
            {
                GM.current.playerClub.refreshCurrencyGoldenAwards = refreshCurrency;
            }
            // This check is independent of the one above, so a reply may update one club value and
            // leave the other as it was.
            if (goldenAwardsRoteId != -99)
            {
                GM.current.playerClub.goldenAwardsRoteId = goldenAwardsRoteId;
            }
        }
     }
}
