#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif


public class PRIVORARoundGuildMatchRank : PRIVORAGuildMatchRank
{
    [PRIVORAAsyncResponse]
    public int win;

    [PRIVORAAsyncResponse]
    public int lose;

    [PRIVORAAsyncResponse]
    public int draw;

    [PRIVORAAsyncResponse]
    public int ball;
}

public class PRIVORASeasonGuildMatchRank : PRIVORAGuildMatchRank
{
    [PRIVORAAsyncResponse]
    public int oneScore;

    [PRIVORAAsyncResponse]
    public int twoScore;

    [PRIVORAAsyncResponse]
    public int threeScore;

    [PRIVORAAsyncResponse]
    public int fourScore;
}

public class PRIVORAGuildMatchRank : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int rank;                //玩家排名
    [PRIVORAAsyncResponse]
    public string guildName = string.Empty;   //公会名字
    [PRIVORAAsyncResponse]
    public int supportClubId;       //助理
    [PRIVORAAsyncResponse]
    public int teamId = -99;             //TeamId
    [PRIVORAAsyncResponse]
    public string server = string.Empty;      //服务器唯一标记
    [PRIVORAAsyncResponse]
    public int areaId;              //战区
    [PRIVORAAsyncResponse]
    public int grade;               //段位
    [PRIVORAAsyncResponse]
    public int score;               //分数
}

///公会赛分数排名
[PRIVORAAsync]
public class PRIVORAGuildMatchScoreRankWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORARoundGuildMatchRank myRoundScoreRank; //我本回合的分数排名

    [PRIVORAAsyncResponse]
    public PRIVORASeasonGuildMatchRank mySeasonScoreRank; //我本赛季的分数排名

    [PRIVORAAsyncResponse]
    public PRIVORARoundGuildMatchRank[] roundRankList; //回合分数排名

    [PRIVORAAsyncResponse]
    public PRIVORASeasonGuildMatchRank[] seasonRankList; //赛季分数排名

    public PRIVORAGuildMatchScoreRankWrapper()
    {
        route = "game.societyMatchHandler.guildMatchScoreRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
