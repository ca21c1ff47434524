/*
 * Holds one challenge-match record against another club as a network entity. Every field carries
 * CCAsyncResponse, so the object is filled from a server reply and has no logic. It holds a start
 * time, a participation state, away and home statistics for both sides, goal totals, a result
 * code, and each club's name, badge, border and level.
 */
using System;
using UnityEngine;

public class ChallengeMatchLogInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int    opponentClubId   ; 
    /// <summary>
    /// The integer start time and the DateTime startTime below arrive as separate reply fields;
    /// this class never derives one from the other.
    /// </summary>
    [CCAsyncResponse]
    public int        startTimeToInt;
    [CCAsyncResponse]
    public DateTime   startTime       ;

    //正式参与记录域
    [CCAsyncResponse]
    public int        state          ;				//参与状态		0未参与(这条数据无价值，可以不用) 1赢 2负 3平
    [CCAsyncResponse]
    public int        awayOurGoal    ;           //客场队伍进球数	
    [CCAsyncResponse]
    public int        awayOpponentGoal;           //客场对方队伍进球数
    [CCAsyncResponse]
    public int        awayOurPossession;           //客场队伍控球百分比
    [CCAsyncResponse]
    public int        awayOpponentPossession;           //客场对手队伍控球百分比  
    [CCAsyncResponse]
    public int        awayOurShoot;				//客场队伍射门次数
    [CCAsyncResponse]
    public int        awayOpponentShoot;				//客场对方队伍射门次数
    [CCAsyncResponse]
    public int        awayOurShootTarget;			//客场队伍射中目标数
    [CCAsyncResponse]
    public int        awayOpponentShootTarget;			//客场对方队伍射中目标数
    [CCAsyncResponse]
    public int        awayOurPass;				//客场队伍传球次数
    [CCAsyncResponse]
    public int        awayOpponentPass;				//客场对方队伍传球次数
    [CCAsyncResponse]
    public int        awayOurPassSuccess;			//客场队伍传球成功次数
    [CCAsyncResponse]
    public int        awayOpponentPassSuccess;			//客场对方队伍传球成功次数
    [CCAsyncResponse]
    public int        awayOurSteals;				//客场队伍抢断次数
    [CCAsyncResponse]
    public int        awayOpponentSteals;				//客场对方队伍抢断次数
    [CCAsyncResponse]
    public int        awayOurFoul;				//客场队伍犯规次数
    [CCAsyncResponse]
    public int        awayOpponentFoul;				//客场对方队伍犯规次数

    //主场参与记录域
    [CCAsyncResponse]
    public int        homeOurGoal    ;           //主场队伍进球数	
    [CCAsyncResponse]
    public int        homeOpponentGoal;           //主场对方队伍进球数	
    [CCAsyncResponse]
    public int        homeOurPossession;           //主场队伍控球百分比
    [CCAsyncResponse]
    public int        homeOpponentPossession;           //主场对方队伍控球百分比
    [CCAsyncResponse]
    public int        homeOurShoot;				//主场队伍射门次数
    [CCAsyncResponse]
    public int        homeOpponentShoot;				//主场对方队伍射门次数
    [CCAsyncResponse]
    public int        homeOurShootTarget;			//主场队伍射中目标数
    [CCAsyncResponse]
    public int        homeOpponentShootTarget;			//主场对方队伍射中目标数
    [CCAsyncResponse]
    public int        homeOurPass;				//主场队伍传球次数
    [CCAsyncResponse]
    public int        homeOpponentPass;				//主场对方队伍传球次数
    [CCAsyncResponse]
    public int        homeOurPassSuccess;			//主场队伍传球成功次数
    [CCAsyncResponse]
    public int        homeOpponentPassSuccess;			//主场对方队伍传球成功次数
    [CCAsyncResponse]
    public int        homeOurSteals;				//主场队伍抢断次数
    [CCAsyncResponse]
    public int        homeOpponentSteals;				//主场对方队伍抢断次数
    [CCAsyncResponse]
    public int        homeOurFoul;				//主场队伍犯规次数
    [CCAsyncResponse]
    public int        homeOpponentFoul;				//主场对方队伍犯规次数

    /// <summary>
    /// These totals are not computed here from the home and away goals; each is a reply field in
    /// its own right.
    /// </summary>
    [CCAsyncResponse]
    public int        ourTotalGoal   ;
    [CCAsyncResponse]
    public int        opponentTotalGoal;
    /// <summary>
    /// This code is kept apart from state, and nothing in this class relates the two.
    /// </summary>
    [CCAsyncResponse]
    public int        result         ;
    [CCAsyncResponse]
    public string     ourClubName    ;
    /// <summary>
    /// The club fields pair "our" with "away", while the statistics pair "Our" with "Opponent".
    /// </summary>
    [CCAsyncResponse]
    public string     awayClubName   ;
    [CCAsyncResponse]
    public int        ourClubBadgeId ;
    [CCAsyncResponse]
    public int        awayClubBadgeId;
    [CCAsyncResponse]
    public int        ourClubBorderId ;
    [CCAsyncResponse]
    public int        awayClubBorderId;
    [CCAsyncResponse]
    public int        ourClubLevel   ;
    [CCAsyncResponse]
    public int        awayClubLevel  ;
    
}
