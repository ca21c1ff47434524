/*
 * Server response for the recommendSociety route; syncToMemory copies each field into the player
 * club only when the response set it. The ints use -99 as a not-received marker and the arrays use
 * null.
 */
using System.Linq;

public class PRIVORARecommendSociety : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncResponse]
	public PRIVORAApplySocietyInfo[] applySocietyInfos;

	[PRIVORAAsyncResponse]
	public PRIVORASociety[] societys;

	[PRIVORAAsyncResponse]
	public int societyId = -99;

	[PRIVORAAsyncResponse]
	public int societyPrivilegeId = -99;

	public PRIVORARecommendSociety()
	{
		route = "game.societyHandler.recommendSociety";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
		if (societyId != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
		}
		if (societyPrivilegeId != -99)
		{
			DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId = societyPrivilegeId;
		}
		if (applySocietyInfos != null)
		{
			DFCGM.current.PRIVORAPlayerClub.applySocietyInfos = applySocietyInfos;
		}
		if (societys != null)
		{
			DFCGM.current.PRIVORAPlayerClub.societys = SortByRecommend(societys);
		}
	}

	private PRIVORASociety[] SortByRecommend(PRIVORASociety[] societys)
	{
        // Higher isRecommend values come first; OrderByDescending is stable, so server order is
        // kept within each group.
        return societys.OrderByDescending(a => a.isRecommend).ToArray();
    }
}
