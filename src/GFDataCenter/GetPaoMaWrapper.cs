/*
 * Fetches a string array from game.chatHandler.getPaoMaInfo and uses the inherited sync unchanged.
 */
namespace GFDataCenter
{
    public class GetPaoMaWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
        public string[] paoMaInfo;
		public GetPaoMaWrapper()
		{
			this.route = "game.chatHandler.getPaoMaInfo";
		}
     }
}
