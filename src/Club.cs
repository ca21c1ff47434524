/*
 * Arena request wrappers. Each constructor sets the server route, fields marked CCAsyncRequest are
 * sent and fields marked CCAsyncResponse are read back, and syncToMemory copies the results into
 * GM.current.playerClub after the base sync. Response ints default to -99 and times to
 * CCObj.default_time, so a field that still holds its default is skipped rather than overwriting
 * the club. The next arena match time is kept only when it is set and not earlier than the club's
 * current value; otherwise the club's time is reset to the default. Wrappers that change club
 * counters or times finish by invoking the club's event listeners.
 */
using System;
using UnityEngine;

//竞技场买次数
public class BuyArenaTimesWrapper:SyncToMemoryObject{
    public BuyArenaTimesWrapper(){
        route="game.arenaHandler.buyArenaTimes";
    }

    [CCAsyncResponse]
    public int arenaTimes=-99;
    [CCAsyncResponse]
    public int refreshCurrency=-99;
    [CCAsyncResponse]
    public int arenaBuyTimes=-99;
    [CCAsyncResponse]
    public DateTime nextArenaMatchTime=CCObj.default_time;

    public override void syncToMemory(){
        base.syncToMemory();
        if(arenaTimes!=-99){
            GM.current.playerClub.arenaTimes=arenaTimes;
        }
        if(refreshCurrency!=-99){
            GM.current.playerClub.refreshCurrencyArena=refreshCurrency;
        }
        if(arenaBuyTimes!=-99){
            GM.current.playerClub.arenaBuyTimes=arenaBuyTimes;
        }
        // Example: with the club at 12:00, a response of 12:30 is stored, while a response of
        // 11:00, or no time at all, resets the club to the default time.
        if(nextArenaMatchTime>CCObj.default_time && nextArenaMatchTime>=GM.current.playerClub.nextArenaMatchTime){
            GM.current.playerClub.nextArenaMatchTime=nextArenaMatchTime;
        }else{
            GM.current.playerClub.nextArenaMatchTime=CCObj.default_time;
        }

        GM.current.playerClub.invokeEventListeners();
    }
}

//获取战报
public class GetMatchLogWrapper:SyncToMemoryObject{

    public GetMatchLogWrapper(){
        route="game.arenaHandler.getMatchLog";
    }

    [CCAsyncResponse]
    public ArenaLog[] arenaLogs;
    /// <summary>
    /// isChange is both sent with the request and read back from the response.
    /// </summary>
    [CCAsyncResponse]
    [CCAsyncRequest]
    public int isChange;

    public override void syncToMemory(){
        base.syncToMemory();

        // A null list leaves the logs already stored on the club unchanged. Unlike the arena-time
        // wrappers, this sync does not notify club listeners.
        if(arenaLogs!=null){
            GM.current.playerClub.arenaLogs=arenaLogs;
        }
    }
}

//获取战报
public class GetMatchDetailResultById:SyncToMemoryObject{

    public GetMatchDetailResultById(){
        route="game.matchDetailResultHandler.getMatchDetailResultById";
    }

    [CCAsyncRequest]
    public int detailResultId;
    [CCAsyncResponse]
    public string detailedResult;
    /// <summary>
    /// detailedResult stays on this wrapper; nothing is copied into the club.
    /// </summary>
    public override void syncToMemory(){
        base.syncToMemory();
    }
}

//发送竞技场挑战请求
public class ChallengeClubWrapper:SyncToMemoryObject{

    public ChallengeClubWrapper(){
        route="game.arenaHandler.challengeClub";
    }

    [CCAsyncResponse]
    public ArenaTeam arenaLineup;
    [CCAsyncResponse]
    public Card[] arenaCards;

    [CCAsyncRequest]
    public int arenaClubId;

    public override void syncToMemory(){
        base.syncToMemory();
        if(arenaLineup!=null){
            GM.current.playerClub.arenaLineup=arenaLineup;
        }
        if(arenaCards!=null){
            GM.current.playerClub.arenaCards=arenaCards;
        }
    }
}

//提交竞技场交手结果请求
public class ArenaSettlementWrapper:SyncToMemoryObject{
    public ArenaSettlementWrapper(){
        route="game.arenaHandler.settlement";
        // Both MatchData objects are created here, so they are never null right after
        // construction.
        our=new MatchData();
        their=new MatchData();
    }

    [CCAsyncRequest]
    public int ourGoal;

    [CCAsyncRequest]
    public int npcGoal;

    [CCAsyncRequest]
    public int arenaClubId;

    [CCAsyncRequest]
    public int useJoyBtnWin;

    [CCAsyncRequest]
    public string detailedResult;
    public MatchData our;
    public MatchData their;

    [CCAsyncResponse]
    public int changeNumber;

    [CCAsyncResponse]
    public int arenaTimes=-99;
    [CCAsyncResponse]
    public DateTime nextArenaMatchTime=CCObj.default_time;
    [CCAsyncResponse]
    public DateTime serverCurrentTime=CCObj.default_time;

    public override void syncToMemory(){
        base.syncToMemory();
        if(arenaTimes!=-99){
            GM.current.playerClub.arenaTimes=arenaTimes;
        }
        if(nextArenaMatchTime>CCObj.default_time && nextArenaMatchTime>=GM.current.playerClub.nextArenaMatchTime){
            GM.current.playerClub.nextArenaMatchTime=nextArenaMatchTime;
        }else{
            GM.current.playerClub.nextArenaMatchTime=CCObj.default_time;
        }
        // The server time is copied only when the response carried a value different from the
        // default.
        if(serverCurrentTime!=CCObj.default_time){
            GM.current.playerClub.serverCurrentTime=serverCurrentTime;
        }
        GM.current.playerClub.invokeEventListeners();
    }
}

//提交补时阶段对战结果
public class SupplementArenaSettlementWrapper:ArenaSettlementWrapper{
    /// <summary>
    /// The base constructor runs first; this one then replaces the route and the two MatchData
    /// objects. The fields and syncToMemory are inherited unchanged.
    /// </summary>
    public SupplementArenaSettlementWrapper(){
        route="game.arenaHandler.supplementArenaFinish";
        our=new MatchData();
        their=new MatchData();
    }
}

//重置赛制时间
public class ResetNextArenaTimeWrapper:SyncToMemoryObject{

    public ResetNextArenaTimeWrapper(){
        route="game.arenaHandler.resetNextArenaTime";
    }
    [CCAsyncResponse]
    public DateTime nextArenaMatchTime=CCObj.default_time;
    [CCAsyncResponse]
    public DateTime serverCurrentTime=CCObj.default_time;
    public override void syncToMemory(){
        base.syncToMemory();
        if(nextArenaMatchTime>CCObj.default_time && nextArenaMatchTime>=GM.current.playerClub.nextArenaMatchTime){
            GM.current.playerClub.nextArenaMatchTime=nextArenaMatchTime;
        }else{
            GM.current.playerClub.nextArenaMatchTime=CCObj.default_time;
        }
        if(serverCurrentTime!=CCObj.default_time){
            GM.current.playerClub.serverCurrentTime=serverCurrentTime;
        }
        GM.current.playerClub.invokeEventListeners();
    }
}
