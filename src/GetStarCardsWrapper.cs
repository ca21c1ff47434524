/*
 * Carries star cards from the getStarCards route; syncing stores the one array as both the
 * community and own lists and stamps the club's server time.
 */
using UnityEngine;
using LitJson;
public class GetStarCardsWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORAStarCard[] starCards;

	public GetStarCardsWrapper()
	{
		route = "game.matchHandler.getStarCards";
	}
	
	public override void syncToMemory()
	{
		base.syncToMemory();
		DFCGM.current.PRIVORAPlayerClub.starCardsCommunity = starCards;
		DFCGM.current.PRIVORAPlayerClub.starCards = starCards;
		DFCGM.current.PRIVORAPlayerClub.lastRequsetStarCardsTime = DFCGM.current.PRIVORAPlayerClub.serverTime;
	}
}
