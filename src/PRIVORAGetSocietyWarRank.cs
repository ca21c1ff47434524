#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

public class PRIVORASocietyWarInfo : PRIVORAAsyncNetEntity {

	[PRIVORAAsyncResponse]
	public int societyId;

	[PRIVORAAsyncResponse]
	public string societyName;

	[PRIVORAAsyncResponse]
	public int rank = -99;

	[PRIVORAAsyncResponse]
	public int supportClubId;

	[PRIVORAAsyncResponse]
	public string score;

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup reward;
}

public class PRIVORASocietyWarReward : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public int rankMin;

	[PRIVORAAsyncResponse]
	public int rankMax;

	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup reward;
}

[PRIVORAAsync]
public class PRIVORAGetSocietyWarRank : PRIVORASyncToMemoryObject {	

	[PRIVORAAsyncResponse]
	public PRIVORASocietyWarInfo[] rankList;

	[PRIVORAAsyncResponse]
	public PRIVORASocietyWarReward[] rankRewards;

	public PRIVORAGetSocietyWarRank() {
		route = "game.rankHandler.getSocietyBattleRank";
	}
}
