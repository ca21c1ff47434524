     /// <summary>
     /// Asks game.goldenHandler.goldenPigActivityInfo about one activityId and receives start and
     /// end times as unparsed strings. syncToMemory is just the base sync unless IFix patch 21119
     /// applies.
     /// </summary>
     public class GoldenPigActivityInfoWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
        public string startTime;
		[CCAsyncResponse]
        public string endTime;
		[CCAsyncRequest]
        public int activityId;

        public GoldenPigActivityInfoWrapper()
		{
			this.route = "game.goldenHandler.goldenPigActivityInfo";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21119)){
				IFix.WrappersManagerImpl.GetPatch(21119).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
