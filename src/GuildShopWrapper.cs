     /// <summary>
     /// Fetches the guild shop for a shopType from game.shopHandler.getguildShop. After the base
     /// sync, it stores the item list on the player club when it is non-null and copies
     /// refreshCurrency unless it is still -99. BuyGuildShopWrapper later searches that stored
     /// list.
     /// </summary>
     public class GuildShopWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
		public ItemsContext[] itemsContext;
		[CCAsyncRequest]
		public int shopType;
		[CCAsyncResponse]
		public int refreshCurrency = -99;

        public GuildShopWrapper()
		{
			this.route = "game.shopHandler.getguildShop";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21126)){
				IFix.WrappersManagerImpl.GetPatch(21126).__Gen_Wrap_2(this);
				return;
			}
 
			base.syncToMemory();
            if (itemsContext != null)
            {
                GM.current.playerClub.guildShopItemsContext = itemsContext;
            }
            if (refreshCurrency != -99)
            {
                GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
            }
            
            
		}
     }
