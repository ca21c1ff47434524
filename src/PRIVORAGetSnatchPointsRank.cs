#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

[PRIVORAAsync]
public class PRIVORAGetSnatchPointsRank : PRIVORASyncToMemoryObject {
	
	[PRIVORAAsyncResponse]
	public PRIVORASnatchPointsInfo[] rankList;

	[PRIVORAAsyncResponse]
	public PRIVORASnatchPointsReward[] rankRewards;

	public PRIVORAGetSnatchPointsRank() {
		route = "game.rankHandler.getClubBattleRank";
	}

}
