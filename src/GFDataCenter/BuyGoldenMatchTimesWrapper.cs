/*
 * Calls game.goldenHandler.buyGoldenMatchTimes. After the base sync, it copies refreshCurrency
 * into the player club only when the reply changed it from -99.
 */
namespace GFDataCenter
{
     public class BuyGoldenMatchTimesWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public int goldenMatchTimes = -99;

        [CCAsyncResponse]
        public int refreshCurrency = -99;

        public BuyGoldenMatchTimesWrapper()
		{
			this.route = "game.goldenHandler.buyGoldenMatchTimes";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21117)){
				IFix.WrappersManagerImpl.GetPatch(21117).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
            if (refreshCurrency != -99)
            {
                GM.current.playerClub.refreshCurrencyGoldenAwards = refreshCurrency;
            }
		}
     }
}
