/*
 * Shows a loading bar before the lineup screen of a qualify or novice match and fills a rank list
 * on the way. Awake prepares club state, then either builds a local novice lineup, rank list and
 * items, which lifts the progress cap to 100 at once, or joins the match room on the server.
 * LateUpdate moves the bar one step per frame up to the cap. The cap starts at 80, so the bar
 * waits until the join succeeds. At 100 the lineup board opens and this board closes; on the
 * server path, rank data is fetched after the join and written into the child rank entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAQualifyLoadingBoard : MonoBehaviour
{
    [SerializeField]
    protected Slider slider_;

    /// <summary>
    /// Cleared once the lineup board has been opened, which stops LateUpdate.
    /// </summary>
    private bool isStart = true;

    [SerializeField]
    protected RectTransform rankRectTransform;

    /// <summary>
    /// Cap the bar may advance to: 80 until the room join succeeds or the novice data is built,
    /// then 100.
    /// </summary>
    private int progress = 80;

    /// <summary>
    /// Current step, starting at 20; the bar shows loadingProgress divided by progress.
    /// </summary>
    private int loadingProgress = 20;

    /// <summary>
    /// Default instance, replaced in loadNoviceData by entry 1 or 2 when one of the lineup checks
    /// passes.
    /// </summary>
    private PRIVORANoviceData noviceData = new PRIVORANoviceData();

    void Awake()
    {
        // Club state is reset before either branch: the lineup data is synced, all other boards
        // are cleared and the entry callback is dropped.
        DFCGM.current.PRIVORAPlayerClub.lastBattleWin = true;
        DFCGM.current.PRIVORAPlayerClub.synLineupData();
        CMM.current.ui.ClearAllBoards();
        DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = null;
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            loadNoviceData();
            progress = 100;
        }  else
        {
            StartCoroutine(IEJoinRoom());
        }
    }

    private IEnumerator IEJoinRoom()
    {
        PRIVORAJoinRoomWrapper wrapper = new PRIVORAJoinRoomWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.roomId = DFCGM.current.PRIVORAPlayerClub.roomId;
        yield return StartCoroutine(wrapper.sync());
        // On a join error the waiting flag is cleared and this board closes at once, so the bar
        // never reaches 100 and the lineup board is not opened.
        if (wrapper.hasServerError)
        {
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
            UIDFCExtend.PRIVORAClose(transform, true);
            yield break;
        }

        wrapper.syncToMemory();
        
        progress = 100;
        StartCoroutine(IEloadRank());
    }

    private IEnumerator IEloadRank()
    {
        PRIVORAGetRankListInfoWrapper wrapper = new PRIVORAGetRankListInfoWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());
        // A rank error only clears the waiting flag; the bar keeps moving because progress is
        // already 100.
        if (wrapper.hasServerError)
        {
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
            yield break;
        }
        wrapper.syncToMemory();
        loadRank(wrapper.rankListInfo);
    }
    
    private void LateUpdate()
    {
        // With a cap of 80, counting stops once loadingProgress passes 80 and resumes when the cap
        // becomes 100; the lineup opens on the frame the count is exactly 100, for example 100 of
        // 100 sets the value to 1.
        if(isStart && loadingProgress <= progress){
            loadingProgress ++;
            slider_.value = (float)loadingProgress / (float)progress;
            if(loadingProgress == 100)
            {
                slider_.value = (float)loadingProgress / (float)progress;
                loadLineup();
                isStart = false;
            }
        }
    }

    private void loadLineup(){
        // Opens with the club's lineup and cards, which loadNoviceData has replaced on the novice
        // path, and records the board's name and path on DFCGM.
        PRIVORALineupBoard item = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
        
        item.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, (PRIVORALineupMatchType) DFCGM.current.PRIVORAPlayerClub.matchType);

        DFCGM.current.lastShowBoard = "PRIVORALineupBoard";
        DFCGM.current.lastShowBoardPath = "Prefabs/UI/Lineup/";
        
        //当前的遇敌数据
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            // Only the novice path passes the novice data to the top of the lineup board.
            item.privoRaLineupBoardTop_.loadPRIVORANoviceData(noviceData);
        }

        UIDFCExtend.PRIVORAClose(transform, true);
    }

    private void loadRank(PRIVORARankClubInfo[] rankListInfo)
    {
        // Child entries are paired with rank records by order, so the hierarchy needs at least as
        // many entries as rankListInfo has records.
        PRIVORALoadingRankPlayerInfo[] loadRankInfos = rankRectTransform.GetComponentsInChildren<PRIVORALoadingRankPlayerInfo>();
        if (rankListInfo != null) 
        {
            for (int i = 0; i < rankListInfo.Length; i++){
                loadRankInfos[i].loadData(rankListInfo[i]);
            }
        }
    }

    private void loadNoviceData()
    {
        // Entry 1 or 2 is picked by the two lineup checks; if neither passes, the default instance
        // from the field is used.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup1())
        {
            noviceData = PRIVORAEntityFactory.create<PRIVORANoviceData>(1);
        }  else if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup2())
        {
            noviceData = PRIVORAEntityFactory.create<PRIVORANoviceData>(2);
        }

        PRIVORALineup  lineup = new PRIVORALineup();
        // Eleven starting slots; the copy loop fills as many as the novice team provides and
        // leaves the rest at 0.
        lineup.cardStartingIds = new int[11];

        lineup.captainCardId = noviceData.dFCNPCTeamovice.captainCardId;
        lineup.coachId = noviceData.dFCNPCTeamovice.coachId;
        lineup.formationId = noviceData.dFCNPCTeamovice.formationId;
        lineup.freeKickCardId = noviceData.dFCNPCTeamovice.freeKickCardId;
        lineup.leftCornerKickCardId = noviceData.dFCNPCTeamovice.leftCornerKickCardId;
        lineup.leftLineThrowCardId = noviceData.dFCNPCTeamovice.leftLineThrowCardId;
        lineup.penaltyKickCardId = noviceData.dFCNPCTeamovice.penaltyKickCardId;
        lineup.rightCornerKickCardId = noviceData.dFCNPCTeamovice.rightCornerKickCardId;
        lineup.rightLineThrowCardId = noviceData.dFCNPCTeamovice.rightLineThrowCardId;
        lineup.strength = noviceData.dFCNPCTeamovice.strength;
        lineup.tacticsAttackId = noviceData.dFCNPCTeamovice.tacticsAttackId;
        lineup.tacticsDefendId = noviceData.dFCNPCTeamovice.tacticsDefendId;
        lineup.newTacticsAttackId = noviceData.dFCNPCTeamovice.newTacticsAttackId;
        lineup.newTacticsDefendId = noviceData.dFCNPCTeamovice.newTacticsDefendId;
        for(int i = 0, ii = noviceData.dFCNPCTeamovice.cardStartingIds.Length; i < ii; i++){
            lineup.cardStartingIds[i] = noviceData.dFCNPCTeamovice.cardStartingIds[i];
        }

        DFCGM.current.PRIVORAPlayerClub.lineup = lineup;
        DFCGM.current.PRIVORAPlayerClub.cards = noviceData.getSelfAllcard();
        // Setting Novice here decides the match type that loadLineup casts when it opens the
        // lineup board.
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Novice;
        DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = noviceData.tacticsCurrency;
        
        List<PRIVORARankClubInfo> clist = new List<PRIVORARankClubInfo>();
        // Eight rank rows: row 0 is the player's club with its own badge and rank 1, and rows 1 to
        // 7 take enemyLineupNames[0] to [6], with badge id and rank equal to i and i + 1.
        for(int i = 0; i < 8; i++)
        {
            PRIVORARankClubInfo rci = new PRIVORARankClubInfo();
            if(i == 0)
            {
                rci.name = DFCGM.current.PRIVORAPlayerClub.name;
                rci.clubId = DFCGM.current.PRIVORAPlayerClub.id;
            } else 
            {
                rci.name = noviceData.enemyLineupNames[i-1];
            }
            rci.rank = i + 1;
            rci.clubLevel = 1;
            rci.leagueLevel = 1;
            rci.vipLevel = 0;
            rci.score = 0;
            rci.isEnemy = 0;
            rci.dieOut = 0;
            rci.borderId = 25;
            // Guide 506 decides which row is flagged as the enemy: row 1 before it is passed and
            // row 2 after; once it is passed the player's row also gets score 8.
            if((!DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 1) || (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 2)){
                rci.isEnemy = 1;
            }
            if(i == 0)
            {
                rci.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
            } else 
            {
                rci.badgeId = i;
            }
            if(DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 0)
            {
                rci.score = 8;
            }
            clist.Add(rci);
        }

        DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos = clist.ToArray();
        loadRank(DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos);

        // Once guide 506 is passed, the club's lineup items are replaced by two fixed armor
        // entries with ids 1 and 2; otherwise they are left as they were.
        if(DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            List<PRIVORALineupItem> alist = new List<PRIVORALineupItem>();
            PRIVORALineupItem lt = new PRIVORALineupItem();
            lt.id = 1;
            lt.itemId = 50001;
            lt.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            alist.Add(lt);
            PRIVORALineupItem lt1 = new PRIVORALineupItem();
            lt1.id = 2;
            lt1.itemId = 40010;
            lt1.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            alist.Add(lt1);
            DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = alist.ToArray();
        }

        // Items are split and fetters are computed after the new lineup, cards and items are in
        // place.
        DFCGM.current.PRIVORAPlayerClub.splitItems();
        DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, 
                    DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds, 
                    DFCGM.current.PRIVORAPlayerClub.cards, 
                    DFCGM.current.PRIVORAPlayerClub.fetterOpen);
    }
}
