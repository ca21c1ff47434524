     /// <summary>
     /// Calls game.honorRoomHandler.getAllHonorRoomReward and receives an ItemGroup. syncToMemory
     /// runs IFix patch 21100 if present; otherwise it runs only the base sync.
     /// </summary>
     public class getAllHonorRoomRewardWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
		public ItemGroup itemGroupStr;

        public getAllHonorRoomRewardWrapper()
		{
			this.route = "game.honorRoomHandler.getAllHonorRoomReward";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21100)){
				IFix.WrappersManagerImpl.GetPatch(21100).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
