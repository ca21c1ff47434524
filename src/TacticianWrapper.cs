/*
 * Declares the tactician request wrappers. TacticianWrapper loads the tactician info and mirrors
 * five values into GM.current.playerClub. BuyTacticianCardWrapper and SellTacticianCardWrapper
 * send a buy or a sell for a cupMatch with base-only syncs. TacticianSellCards holds one card
 * picked for sale, pairing response-tagged id and price with ignored client-side flags.
 */
using System;
using UnityEngine;
/// <summary>
/// 请求战术大师的信息
/// </summary>
public class TacticianWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public TacticianBuyCard[] tacticianBuyCards; //每日战术大师可购买的卡牌

    [CCAsyncResponse]
    public int curRound;//当前第几轮

    [CCAsyncResponse]
    public int infiniteSkill;//无限技能等级

    [CCAsyncRequest]
    public int cupMatch;//类型1002001...
    [CCAsyncResponse]
    public int cupMatchNubmer;

    [CCAsyncResponse]
    public int stage = -99;

    [CCAsyncResponse]
    public int isJoin = -99;

    [CCAsyncResponse]
    public int costDiamond = -99;

    /// <summary>
    /// All DateTime fields start at CCObj.default_time, the value the sync compares against; only
    /// serverCurrentTime and resetChallengeTime are copied.
    /// </summary>
    [CCAsyncResponse]
    public DateTime battleOpenTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime battleEndTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime closeTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime resetChallengeTime = CCObj.default_time;

    [CCAsyncResponse]
    public int myRank = -99;

    [CCAsyncResponse]
    public int myTacticianCurrency = -99;

    [CCAsyncResponse]
    public int myGrade = -99;

    [CCAsyncResponse]
    public int totalBattleTime = -99;

    [CCAsyncResponse]
    public int battleTime = -99;

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    [CCAsyncResponse]
    public int costTacticianCurrency = -99;

    [CCAsyncResponse]
    public DateTime lastEndTime = CCObj.default_time;
    public TacticianWrapper()
    {
        route = "game.tacticianHandler.getTacticianInfo";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21835))
        {
            IFix.WrappersManagerImpl.GetPatch(21835).__Gen_Wrap_2(this);
            return;
        }
        // The five copies below are independent: each is skipped only when its own field still
        // holds -99 or CCObj.default_time, and that leaves the matching playerClub value as it
        // was.
        base.syncToMemory();
        //当前服务器时间
        if(serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }

        //帕塔积分（战术大师积分）
        if(myTacticianCurrency != -99)
        {
            GM.current.playerClub.myTacticianCurrency = myTacticianCurrency;
        }

        //战术大师的轮数
        if(curRound != -99)
        {
            GM.current.playerClub.myTacticianCurRound = curRound;
        }

        //记录当前的赛事类型
        if(cupMatch != -99)
        {
            // cupMatch is tagged as a request field, yet it is copied into tacticianCupMatch in
            // the same way as the response values.
            GM.current.playerClub.tacticianCupMatch = cupMatch;
        }

        if(resetChallengeTime != CCObj.default_time)
        {
            // Within these files, only this sync writes playerClub.resetChallengeTime;
            // TacticianResetChallengeTimeWrapper keeps its value on itself.
            GM.current.playerClub.resetChallengeTime = resetChallengeTime;
        }
    }
}

/// <summary>
/// 购买战术大师的指定卡牌
/// </summary>
public class BuyTacticianCardWrapper : SyncToMemoryObject
{
    /// <summary>
    /// Both ids start at -99 until the caller sets them.
    /// </summary>
    [CCAsyncRequest]
    public int cardId = -99;//要购买的卡牌ID

    [CCAsyncRequest]
    public int cupMatch = -99; //1001001

    public BuyTacticianCardWrapper()
    {
        route = "game.tacticianHandler.buyTacticianCard";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21836))
        {
            IFix.WrappersManagerImpl.GetPatch(21836).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}

/// <summary>
/// 战术大师的卡牌出售
/// </summary>
public class SellTacticianCardWrapper : SyncToMemoryObject
{
    /// <summary>
    /// Unlike cupMatch, cardId has no initializer and stays null until the caller assigns an array.
    /// </summary>
    [CCAsyncRequest]
    public int[] cardId; //要出售的卡牌ID列表
    [CCAsyncRequest]
    public int cupMatch = -99;


    public SellTacticianCardWrapper()
    {
        route = "game.tacticianHandler.tacticianSellCard";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21837))
        {
            IFix.WrappersManagerImpl.GetPatch(21837).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}

//出售时选中的那几个卡牌的属性
public class TacticianSellCards : CCAsyncNetEntity
{
    /// <summary>
    /// 被选中卡牌的ID
    /// </summary>
    [CCAsyncResponse]
    public int cardId;

    /// <summary>
    /// 卡牌价格
    /// </summary>
    [CCAsyncResponse]
    public int cardPrice;

    /// <summary>
    /// 是否已经是被选中状态，用于CCUIAbs中列表向上找到SellAssessCard的时候
    /// </summary>
    [CCIgnore]
    public bool isSell;

    /// <summary>
    /// Tagged CCIgnore like isSell and onLineUp, while cardId and cardPrice carry CCAsyncResponse
    /// tags.
    /// </summary>
    [CCIgnore]
    public Card card;

    /// <summary>
    /// 卡牌出售前是否派入上场
    /// </summary>
    [CCIgnore]
    public bool onLineUp;
}
