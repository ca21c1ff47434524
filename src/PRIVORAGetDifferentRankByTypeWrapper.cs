#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

[PRIVORAAsync]
public class PRIVORAGetDifferentRankByTypeWrapper : PRIVORASyncToMemoryObject {    

    [PRIVORAAsyncResponse]
    public PRIVORARankData[] rankDatas;

    [PRIVORAAsyncResponse]
    public PRIVORARankData selfRankData;

    [PRIVORAAsyncRequest]
    public int societyId;
    [PRIVORAAsyncRequest][PRIVORAAsyncResponse]
    public int rankType;

    public PRIVORAGetDifferentRankByTypeWrapper() {
        route = "game.rankHandler.getDifferentRankByType";
    }

	public override void syncToMemory ()
	{
		base.syncToMemory ();

		switch ((PRIVORARankType)rankType) {
		case PRIVORARankType.PRIVORARankStrengthAll:
            DFCGM.current.PRIVORAPlayerClub.rankStrengthAllDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankStrengthAllSelfData = selfRankData;
			break;
		case PRIVORARankType.PRIVORARankStrengthStar:
			DFCGM.current.PRIVORAPlayerClub.rankStrengthStarDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankStrengthStarSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankStrengthStart:
			DFCGM.current.PRIVORAPlayerClub.rankStrengthStartDatas = getRankDatasByRank();
			DFCGM.current.PRIVORAPlayerClub.rankStrengthStartSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankArenaCupLastTime:
			DFCGM.current.PRIVORAPlayerClub.rankArenaCupLastTimeDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankArenaCupLastTimeSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankArenaBigWinNow:
			DFCGM.current.PRIVORAPlayerClub.rankArenaBigWinNowDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankArenaBigWinNowSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankArenaShootNow:
			DFCGM.current.PRIVORAPlayerClub.rankArenaShootNowDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankArenaShootNowSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankArenaAssistNow:
			DFCGM.current.PRIVORAPlayerClub.rankArenaAssistNowDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankArenaAssistNowSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankCarrerStar:
			DFCGM.current.PRIVORAPlayerClub.rankCarrerStarDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankCarrerStarSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankCarrerEliteStar:
			DFCGM.current.PRIVORAPlayerClub.rankCarrerEliteStarDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankCarrerEliteStarSelfData = selfRankData;
			break;
		case PRIVORARankType.PRIVORARankSocietyActive:
			DFCGM.current.PRIVORAPlayerClub.rankSocietyActiveDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankSocietyActiveSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankTopicActive:
			DFCGM.current.PRIVORAPlayerClub.rankTopicActiveDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankTopicActiveSelfData = selfRankData;
			break;				
		case PRIVORARankType.PRIVORARankCollectBadge:
			DFCGM.current.PRIVORAPlayerClub.rankCollectBadgeDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankCollectBadgeSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankCollectCloth:
			DFCGM.current.PRIVORAPlayerClub.rankCollectClothDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankCollectClothSelfData = selfRankData;
			break;		
		case PRIVORARankType.PRIVORARankCollectBoarder:
			DFCGM.current.PRIVORAPlayerClub.rankCollectBoarderDatas = rankDatas;
			DFCGM.current.PRIVORAPlayerClub.rankCollectBoarderSelfData = selfRankData;
			break;		
		default:
			break;
        }
    }

    public PRIVORARankData[] getRankDatasByRank()
    {        
        int length = rankDatas.Length;
        // 第一个与后面的比较，选出小的与后面的比较
        for (int i = 0; i < length - 1; i++)
        {
            for (int j = i + 1; j < length; j++)
            {
                if (rankDatas[i].rank > rankDatas[j].rank)
                {
                    PRIVORARankData tmp = rankDatas[i];
                    rankDatas[i] = rankDatas[j];
                    rankDatas[j] = tmp;
                }
            }
        }

        return rankDatas;
    }	
}
