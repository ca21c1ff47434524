     /// <summary>
     /// Binds to route game.cardHandler.cardForAccumulated and receives an array of award groups.
     /// syncToMemory runs IFix patch 21105 when one is registered; otherwise it does only the base
     /// sync.
     /// </summary>
     public class CardForAccumulatedWrapper : SyncToMemoryObject
    {
        [CCAsyncResponse]
        public CardAllAwardItemGroup[] steps;

        public CardForAccumulatedWrapper()
		{
			this.route = "game.cardHandler.cardForAccumulated";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21105)){
				IFix.WrappersManagerImpl.GetPatch(21105).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
