/*
 * Society record whose fields are tagged PRIVORAAsyncResponse, also held as the player club's
 * society and updated in place by several wrappers. The buy and refresh wrappers replace
 * societyBuffs and societyMoney, and the signup wrapper replaces reputationPoints. The match-ready
 * wrapper reads id, name, supportClubId, societyMoney and clubs to build the player's match side.
 */
using UnityEngine;

public class PRIVORASociety : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int curPlayersCount = -99;
    [PRIVORAAsyncResponse]
    public int maxPlayersCount = -99;
    [PRIVORAAsyncResponse]
    public int societyMoney;
    [PRIVORAAsyncResponse]
    public int supportClubId;
    [PRIVORAAsyncResponse]
    public int isApproval = -99;
    [PRIVORAAsyncResponse]
    public int state = -99;
    [PRIVORAAsyncResponse]
    public string declaration;
    [PRIVORAAsyncResponse]
    public int applyState;
    /// <summary>
    /// CreateMatchSociety searches this array for the club with Leader privilege to fill
    /// leaderName.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORASocietyClub[] clubs;
    [PRIVORAAsyncResponse]
    public PRIVORAApplySocietyInfo[] applyInfos;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyLog[] societyLogs;
    [PRIVORAAsyncResponse]
    public int leaguePoints;
    [PRIVORAAsyncResponse]
    public int leagueClubsPoints;
    [PRIVORAAsyncResponse]
    public int reputationPoints;
    [PRIVORAAsyncResponse]
    public int winGoals;
    [PRIVORAAsyncResponse]
    public int loseGoals;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyTask[] societyTasks;
    [PRIVORAAsyncResponse]
    public int societyRank;
    [PRIVORAAsyncResponse]
    public int champion;
    [PRIVORAAsyncResponse]
    public PRIVORAItem[] items;
    [PRIVORAAsyncResponse]
    public int level;
    [PRIVORAAsyncResponse]
    public int exp;
    /// <summary>
    /// GetSocietyBuffs filters this array on isBuyed, and the buy and refresh wrappers replace it
    /// wholesale.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORASocietyBuff[] societyBuffs;
    [PRIVORAAsyncResponse]
    public int isRecommend = -99;
    [PRIVORAAsyncResponse]
    public string qqGroup = string.Empty;
}
