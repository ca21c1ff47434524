     /// <summary>
     /// Refreshes the guild shop via game.shopHandler.refreshguildShop. After the base sync, it
     /// stores the same fields as GuildShopWrapper: the item list when non-null and refreshCurrency
     /// when not -99. Later purchases search the new list.
     /// </summary>
     public class RefreshGuildShopWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
		public ItemsContext[] itemsContext;
		[CCAsyncRequest]
		public int shopType;
		[CCAsyncResponse]
		public int refreshCurrency = -99;

        public RefreshGuildShopWrapper()
		{
			this.route = "game.shopHandler.refreshguildShop";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21127)){
				IFix.WrappersManagerImpl.GetPatch(21127).__Gen_Wrap_2(this);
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
