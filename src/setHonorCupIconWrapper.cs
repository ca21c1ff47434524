     /// <summary>
     /// Sends cupIconId to game.playerHandler.setHonorCupIcon. After the base sync, it writes that
     /// same requested id to the player club rather than a value from the reply.
     /// </summary>
     public class setHonorCupIconWrapper : SyncToMemoryObject
     {
		[CCAsyncRequest]
		public int cupIconId;

        public setHonorCupIconWrapper()
		{
			this.route = "game.playerHandler.setHonorCupIcon";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21099)){
				IFix.WrappersManagerImpl.GetPatch(21099).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();

            GM.current.playerClub.cupIconId = cupIconId;
		}
     }
