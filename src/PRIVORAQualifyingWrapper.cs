/*
 * Request wrappers for the match queue and in-match state: signing up, cancelling, reading match
 * info and reading synced cards, plus the synced-card entry. Each one sets its route in the
 * constructor. The sign-up, match-info and sync-card wrappers copy response data into
 * DFCGM.current.PRIVORAPlayerClub in syncToMemory. Int fields that start at -99 and DateTime
 * fields that start at PRIVORAObj.default_time are copied only when they hold some other value.
 */
using System;

public class PRIVORAStartMatchingWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int matchId;
    [PRIVORAAsyncRequest]
    public int cityMatchTypeId;
    [PRIVORAAsyncResponse]
    public int signUpResult;
    [PRIVORAAsyncResponse]
    public int curCityMatchTime = -99;
    [PRIVORAAsyncResponse]
    public int curOneOnOneTime = -99;


    public PRIVORAStartMatchingWrapper()
    {
        route = "game.matchHandler.signUpRoom";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // Each counter is copied only for its own match type, so a City sign-up never changes
        // curOneOnOneTime.
        if (matchType == PRIVORAGameMatchType.City && curCityMatchTime != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.curCityMatchTime = curCityMatchTime;
        }
        if (matchType == PRIVORAGameMatchType.OneOnOne && curOneOnOneTime != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.curOneOnOneTime = curOneOnOneTime;
        }
    }
}

public class PRIVORACancelMatchingWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public int signUpResult;

    public PRIVORACancelMatchingWrapper()
    {
        route = "game.matchHandler.cancelSignUpRoom";
    }
}

public class PRIVORAGetQualifyingInfoWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// matchType is sent and also filled from the response, and the value it holds afterward is
    /// what syncCardsInfo receives.
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public StageBigType bigStage;
    [PRIVORAAsyncResponse]
    public StageSmallType smallStage;
    [PRIVORAAsyncResponse]
    public int round;
    [PRIVORAAsyncResponse]
    public int isChallengeMatch;
    [PRIVORAAsyncResponse]
    public int isLockRefreshCard;
    [PRIVORAAsyncResponse]
    public int myTacticianCurrency = -99;
    [PRIVORAAsyncResponse]
    public DateTime roundEndTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int totalRound = -99;
    [PRIVORAAsyncResponse]
    public int matchUseTime = -99;
    [PRIVORAAsyncResponse]
    public int dieOut;
    [PRIVORAAsyncResponse]
    public DateTime dieOutTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int isOpenOperation;
    [PRIVORAAsyncResponse]
    public int isOperationTeamMate;
    [PRIVORAAsyncResponse]
    public PRIVORADoubleRowRoomVoiceState[] voiceState;
    [PRIVORAAsyncResponse]
    public PRIVORASyncCard[] syncCards;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup autoRewardItemGroup;

    public PRIVORAGetQualifyingInfoWrapper()
    {
        route = "game.matchHandler.getMatchInfo";
    }

    /// <summary>
    /// -99 and PRIVORAObj.default_time mean the server sent no value, so those club fields keep their
    /// old values.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
        if (myTacticianCurrency != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = myTacticianCurrency;
        }
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
        if (roundEndTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.roundEndTime = roundEndTime;
        }
        // Stage, round and the challenge and lock flags have no marker check, so whatever they
        // hold, defaults included, overwrites the club.
        DFCGM.current.PRIVORAPlayerClub.bigStage = bigStage;
        DFCGM.current.PRIVORAPlayerClub.smallStage = smallStage;
        DFCGM.current.PRIVORAPlayerClub.round = round;
        if (dieOutTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.dieOutTime = dieOutTime;
        }
        DFCGM.current.PRIVORAPlayerClub.isChallengeMatch = isChallengeMatch;
        DFCGM.current.PRIVORAPlayerClub.isLockRefreshCard = isLockRefreshCard;
        if (totalRound != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.totalRound = totalRound;
        }
        if (matchUseTime != -99)
        {
            // Splits the total match time into two halves. With 100, the first half is (100 - 40)
            // / 2 = 30 and the second is (100 - 20) / 2 = 40. Values below 40 make the first half
            // negative.
            DFCGM.current.PRIVORAPlayerClub.firstHalfMatchRealTime = (matchUseTime - 40) / 2f;
            DFCGM.current.PRIVORAPlayerClub.secondHalfMatchRealTime = (matchUseTime - 20) / 2f;
        }
        DFCGM.current.PRIVORAPlayerClub.isOpenOperation = isOpenOperation;
        DFCGM.current.PRIVORAPlayerClub.isOperationTeamMate = isOperationTeamMate;
        // A null array or item group leaves the club's previous value in place.
        if (voiceState != null)
        {
            DFCGM.current.PRIVORAPlayerClub.voiceStates = voiceState;
        }
        if (syncCards != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncCardsInfo(syncCards, matchType);
        }
        if (autoRewardItemGroup != null)
        {
            DFCGM.current.PRIVORAPlayerClub.autoRewardItemGroup = autoRewardItemGroup;
        }
        
    }
}

/// <summary>
/// Refreshes only the synced cards; its syncToMemory does not call the base sync.
/// </summary>
public class PRIVORAGetSyncCardsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public PRIVORASyncCard[] syncCards;

    public PRIVORAGetSyncCardsWrapper()
    {
        route = "game.matchHandler.getSyncCardsInfo";
    }

    public override void syncToMemory()
    {
        if (syncCards != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncCardsInfo(syncCards, matchType);
        }
    }
}
/// <summary>
/// One per-card entry in the arrays passed to syncCardsInfo.
/// </summary>
public class PRIVORASyncCard : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int id;
    [PRIVORAAsyncResponse]
    public int firstCard;
    [PRIVORAAsyncResponse]
    public int lockClubId;
}
