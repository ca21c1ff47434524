     /// <summary>
     /// Calls game.cardHandler.getAllLightCardAward and receives an ItemGroup. After the base sync,
     /// it clears the club's allCardsRedPoint flag and sets every totalCards entry to AlreadyGet,
     /// whatever the reply held, unless IFix patch 21102 takes over.
     /// </summary>
     public class GetAllLightCardAwardWrapper : SyncToMemoryObject
     {
		[CCAsyncResponse]
		public ItemGroup itemGroupStr;

        public GetAllLightCardAwardWrapper()
		{
			this.route = "game.cardHandler.getAllLightCardAward";
		}

		public override void syncToMemory()
		{
			if (IFix.WrappersManagerImpl.IsPatched(21102)){
				IFix.WrappersManagerImpl.GetPatch(21102).__Gen_Wrap_2(this);
				return;
			}
 
            base.syncToMemory();
            {//设置点亮奖励领取的状态

                GM.current.playerClub.allCardsRedPoint = false;
                for (int i = 0; i < GM.current.playerClub.totalCards.Length; i++)
                {
                    GM.current.playerClub.totalCards[i].state = TotalAllCardsGetDiamond.AlreadyGet;
                }
            }

		}
     }
