/*
 * Requests a club's honor room entries by clubId from game.honorRoomHandler.getHonorRoom.
 * syncToMemory defers to IFix patch 21096 when it is set; otherwise it runs the base sync.
 */
namespace GFDataCenter
{
    public class getHonorRoomWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public AsyncHonorRoom[] honorRoom;

		[CCAsyncRequest]
		public int clubId;

		public getHonorRoomWrapper()
		{
			this.route = "game.honorRoomHandler.getHonorRoom";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21096)){
				IFix.WrappersManagerImpl.GetPatch(21096).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
		}
     }
}
