     /// <summary>
     /// Calls game.playerHandler.getYongCupMatchWinReward with no request or response fields.
     /// </summary>
     public class GuideGetYoungCupMatchRewardWrapper : SyncToMemoryObject
     {
        public GuideGetYoungCupMatchRewardWrapper()
		{
			this.route = "game.playerHandler.getYongCupMatchWinReward";
		}
     }
