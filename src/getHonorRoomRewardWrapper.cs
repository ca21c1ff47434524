     /// <summary>
     /// Sends a typeId and a number to game.honorRoomHandler.getHonorRoomReward and receives honor
     /// room entries and an ItemGroup. syncToMemory is the base sync unless IFix patch 21098
     /// applies.
     /// </summary>
     public class getHonorRoomRewardWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
        public AsyncHonorRoom[] honorRoom;

		[CCAsyncRequest]
		public int typeId;
		[CCAsyncRequest]
		public int number;

		[CCAsyncResponse]
		public ItemGroup itemGroupStr;


        public getHonorRoomRewardWrapper()
		{
			this.route = "game.honorRoomHandler.getHonorRoomReward";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21098)){
				IFix.WrappersManagerImpl.GetPatch(21098).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
