/*
 * Sends a guild shop purchase (item id and shop type) to game.shopHandler.buyShopSociety. It then
 * updates the sold-out flag on the matching cached guild shop entry from the reply and fires the
 * club's listeners.
 */
namespace GFDataCenter
{
     public class BuyGuildShopWrapper : SyncToMemoryObject
    {
		[CCAsyncResponse]
		public int itemContextId;
		[CCAsyncResponse]
		public bool isSoldOut;
		[CCAsyncRequest]
        public int guildshopItemId;
		[CCAsyncRequest]
		public int shopType;

        public BuyGuildShopWrapper()
		{
			this.route = "game.shopHandler.buyShopSociety";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21128)){
				IFix.WrappersManagerImpl.GetPatch(21128).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
            // Reads the list that GuildShopWrapper or RefreshGuildShopWrapper stored on the player
            // club.
            ItemsContext[] arr = GM.current.playerClub.guildShopItemsContext;
            // Linear search by id that stops at the first match. If no id matches, nothing
            // changes, but the listeners still fire.
            for (int i = 0, iEnd = arr.Length; i < iEnd; i++)
            {
                if (arr[i].id == itemContextId)
                {
                    arr[i].isSoldOut = isSoldOut;
                    break;
                }
            }
            GM.current.playerClub.invokeEventListeners();
        }
     }
}
