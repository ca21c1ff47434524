     /// <summary>
     /// Sends guideIds to game.playerHandler.againSetClubInfo. Without IFix patch 21123,
     /// syncToMemory does nothing, not even the base sync.
     /// </summary>
     public class againSetClubInfoWrapper : SyncToMemoryObject
     {
		[CCAsyncRequest]
		public string guideIds;

        public againSetClubInfoWrapper()
		{
			this.route = "game.playerHandler.againSetClubInfo";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21123)){
				IFix.WrappersManagerImpl.GetPatch(21123).__Gen_Wrap_2(this);
				return;
			}
		}
     }
