     /// <summary>
     /// Asks game.friendHandler.isFriend about clubId and friendClubId. result stays -99 until the
     /// reply sets it, and syncToMemory does only the base sync unless IFix patch 21095 applies.
     /// </summary>
     public class GetIsFrinend : SyncToMemoryObject
     {
		[CCAsyncRequest]
		public int clubId;
		[CCAsyncRequest]
		public int friendClubId;
		[CCAsyncResponse]
		public int result = -99;

        public GetIsFrinend()
		{
			this.route = "game.friendHandler.isFriend";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21095)){
				IFix.WrappersManagerImpl.GetPatch(21095).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
