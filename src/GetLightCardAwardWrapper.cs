     /// <summary>
     /// Sends one cardId to game.cardHandler.getLightCardAward and receives an ItemGroup and a
     /// lightState. After the base sync, and only when neither lightState nor cardId is still -99,
     /// it clears allCardsRedPoint and casts lightState to TotalAllCardsGetDiamond on the first
     /// totalCards entry with that cardId, then returns at once. If no entry matches, only the
     /// red-point flag changes.
     /// </summary>
     public class GetLightCardAwardWrapper : SyncToMemoryObject
     {
		[CCAsyncRequest]
		public int cardId = -99;
		[CCAsyncResponse]
		public ItemGroup itemGroupStr;
		[CCAsyncResponse]
		public int lightState = -99;

        public GetLightCardAwardWrapper()
		{
			this.route = "game.cardHandler.getLightCardAward";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21101)){
				IFix.WrappersManagerImpl.GetPatch(21101).__Gen_Wrap_2(this);
				return;
			}
 
            base.syncToMemory();
            if(lightState != -99 && cardId != -99)
            {//设置点亮奖励领取的状态
               
                GM.current.playerClub.allCardsRedPoint = false;
                for (int i = 0; i < GM.current.playerClub.totalCards.Length; i++)
                {
                    if (GM.current.playerClub.totalCards[i].cardId == cardId)
                    {
						GM.current.playerClub.totalCards[i].state = (TotalAllCardsGetDiamond)lightState;
                        return;
                    }
                }
            }

		}
     }
