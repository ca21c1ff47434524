     /// <summary>
     /// Asks game.goldenHandler.goldenDropActivityInfo about one activityId and receives start and
     /// end times as unparsed strings. syncToMemory is just the base sync unless IFix patch 21120
     /// applies.
     /// </summary>
     public class goldenDropActivityInfoWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
        public string startTime;
		[CCAsyncResponse]
        public string endTime;
		[CCAsyncRequest]
        public int activityId;

        public goldenDropActivityInfoWrapper()
		{
			this.route = "game.goldenHandler.goldenDropActivityInfo";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21120)){
				IFix.WrappersManagerImpl.GetPatch(21120).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
