/*
 * Requests honor room entries for a society, identified by societyId and societyAreaId, from
 * game.honorRoomHandler.getSocietyHonorRoom, and receives the entries plus a clothId. syncToMemory
 * is just the base sync unless IFix patch 21097 applies.
 */
namespace GFDataCenter
{
    public class getSocietyHonorRoomWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public AsyncSocietyHonorRoom[] honorRoom;

		[CCAsyncResponse]
		public int clothId;

		[CCAsyncRequest]
		public int societyId;
		[CCAsyncRequest]
		public int societyAreaId;

		public getSocietyHonorRoomWrapper()
		{
			this.route = "game.honorRoomHandler.getSocietyHonorRoom";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21097)){
				IFix.WrappersManagerImpl.GetPatch(21097).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
