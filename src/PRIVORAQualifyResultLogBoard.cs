/*
 * Shows a match's result log as a list of club rows and routes the player onward when they press
 * next. Live results arrive through loadResultData or loadData. Replays arrive through loadLogData
 * or loadCupMatchLogData, which first fetch the data from the server. Every path stores rank,
 * match id, round, group and log id in fields, then runs IEloadRankClubInfo. That coroutine sorts
 * clubs by rank and spawns one row per frame under contentTrans_. Only live loads play music, show
 * the win board and clear isQualifyResult. The next button depends on the wrapper stored by a live
 * load, so replay paths hide it.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAQualifyResultLogBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    private RectTransform contentTrans_ = null;
    [SerializeField]
    protected Text rankTxt = null;
    [SerializeField]
    private Button nextBtn = null;
    [SerializeField]
    private Button closeBtn = null;
    private PRIVORAQualifyResulthWrapper privoRaQualifyResulthWrapper_;
    /// <summary>
    /// Captured once in Awake from the player club. This, not the wrapper's own matchType, decides
    /// which item loader IEloadRankClubInfo calls.
    /// </summary>
    private PRIVORAGameMatchType PRIVORAGameMatchType_;

    private int rank_;
    /// <summary>
    /// Worst rank that still counts as a win: 1 in double-row matches, otherwise 3. With 3, rank 2
    /// gets win music and rank 4 gets the community music.
    /// </summary>
    private int winRank_;

    private int matchId_;
    private int round_;
    private int group_;

    private int logId_;

    private void Awake()
    {
        PRIVORAGameMatchType_ = DFCGM.current.PRIVORAPlayerClub.matchType;
    }

    private void Start()
    {
        nextBtn.onClick.AddListener(nextClick);
        closeBtn.onClick.AddListener(closeClick);

        GMEManager.current.ExitRoom();
    }


    /// <summary>
    /// 报告按钮
    /// </summary>
    public void loadResultData()
    {
        // Hides close so a live result can only be left through next.
        closeBtn.gameObject.SetActive(false);
        loadRank(DFCGM.current.PRIVORAPlayerClub.qualifyResult);
    }

    /// <summary>
    /// 推送按钮
    /// </summary>
    /// <param name="wrapper"></param>
    public void loadData(PRIVORAQualifyResulthWrapper wrapper)
    {
        closeBtn.gameObject.SetActive(false);
        loadRank(wrapper);
    }


    /// <summary>
    /// Shared by both live entry points; always starts the row coroutine with isPlayMusic true.
    /// </summary>
    private void loadRank(PRIVORAQualifyResulthWrapper privoRaQualifyResulthWrapper)
    {
        privoRaQualifyResulthWrapper_ = privoRaQualifyResulthWrapper;
        rank_ = privoRaQualifyResulthWrapper_.rank;

        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
        {
            winRank_ = 1;
        }
        else
        {
            winRank_ = 3;
        }

        // For cup types, the wrapper's matchId is written into the player club's cupMatchId and
        // read back into matchId_. Other types leave matchId_ at its previous value, 0 on a fresh
        // board.
        if (privoRaQualifyResulthWrapper_.matchType == PRIVORAGameMatchType.Cup || privoRaQualifyResulthWrapper_.matchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            DFCGM.current.PRIVORAPlayerClub.cupMatchId = privoRaQualifyResulthWrapper_.matchId;
            matchId_ = DFCGM.current.PRIVORAPlayerClub.cupMatchId;
        }

        round_ = privoRaQualifyResulthWrapper_.round;
        group_ = privoRaQualifyResulthWrapper_.group;
        logId_ = privoRaQualifyResulthWrapper_.logId;

        StartCoroutine(IEloadRankClubInfo(privoRaQualifyResulthWrapper_.resultLogClubInfos, true));
    }

    IEnumerator IEloadRankClubInfo(PRIVORAResultLogClubInfo[] privoRaResultLogClubInfo, bool isPlayMusic)
    {
        // Set before the null check, so the rank shows even when there are no clubs.
        rankTxt.text = string.Format(DFCI.MatchCodelocalize("第{0}名"), rank_);
        if (privoRaResultLogClubInfo != null)
        {
            bool highGupType;
            //按赛后排名排名排序 升序
            PRIVORAResultLogClubInfo[] tPRIVORAResultLogClubInfo = privoRaResultLogClubInfo.OrderBy(a => a.rank).ToArray();

            #region 排版
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
            {
                // Each double-row item takes two entries, i and i+1. With 4 clubs the pairs are
                // (rank 1, rank 2) and (rank 3, rank 4). Only DoubleRow and CupDoubleRow load the
                // spawned item.
                for (int i = 0; i < tPRIVORAResultLogClubInfo.Length; i += 2)
                {
                    PRIVORAQualifyResultDoubleRowLogItem privoRaQualifyResultDoubleRowLogItem = CMM.current.ui.show<PRIVORAQualifyResultDoubleRowLogItem>("Prefabs/UI/DoubleRow/", contentTrans_);
                    if (PRIVORAGameMatchType_ == PRIVORAGameMatchType.DoubleRow)
                    {
                        privoRaQualifyResultDoubleRowLogItem.loadData(logId_, tPRIVORAResultLogClubInfo[i], tPRIVORAResultLogClubInfo[i + 1], isPlayMusic);
                    }
                    else if (PRIVORAGameMatchType_ == PRIVORAGameMatchType.CupDoubleRow)
                    {
                        privoRaQualifyResultDoubleRowLogItem.loadCupMatchData(tPRIVORAResultLogClubInfo[i], tPRIVORAResultLogClubInfo[i + 1], matchId_, round_, group_, isPlayMusic);
                    }

                    // Yielding spreads row creation over frames, one item per frame.
                    yield return null;
                }
                yield return new WaitForEndOfFrame();
            }
            else
            {
                for (int i = 0; i < tPRIVORAResultLogClubInfo.Length; i++)
                {
                    // True from the fifth entry on. With 6 clubs, indexes 4 and 5 get true. Only
                    // the cup loader receives it.
                    highGupType = i > 3;
                    PRIVORAQualifyResultLogItem privoRaQualifyResultLogItem = CMM.current.ui.show<PRIVORAQualifyResultLogItem>("Prefabs/UI/Lineup/", contentTrans_);

                    if (PRIVORAGameMatchType_ == PRIVORAGameMatchType.Cup)
                    {
                        privoRaQualifyResultLogItem.loadCupMatchData(tPRIVORAResultLogClubInfo[i], matchId_, round_, group_, highGupType);
                    }
                    else
                    {
                        privoRaQualifyResultLogItem.loadData(tPRIVORAResultLogClubInfo[i], logId_, false);//排版
                    }

                    // The report animation plays only for Cup or Qualify, and only on live loads.
                    if (PRIVORAGameMatchType_ == PRIVORAGameMatchType.Cup || PRIVORAGameMatchType_ == PRIVORAGameMatchType.Qualify)
                    {
                        if (isPlayMusic)
                        {
                            privoRaQualifyResultLogItem.ShowReport();
                        }
                    }

                    yield return null;
                }
            }
            #endregion
        }

        // Replay paths pass false, so winRank_ is read only on live loads.
        if (isPlayMusic)
        {
            if (rank_ <= winRank_)
            {
                CMM.current.playBackgroudMusic("Audio/Qualify/Win");
                CMM.current.playSoundEffect("Audio/Qualify/applause");
            }
            else
            {
                CMM.current.playBackgroudMusic("Audio/Home/community");
            }

            //三强动画
            if (rank_ <= winRank_ && rank_ > 0 && PRIVORAGameMatchType_ != PRIVORAGameMatchType.OneOnOne)
            {
                CMM.current.ui.show<PRIVORAWinBoard>("Prefabs/Effect/ResultBoard/").loadData(rank_);
            }

            // Cleared after the results have been presented.
            DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        }
    }

    /// <summary>
    /// 道具卡规则大厅查看赛报
    /// </summary>
    /// <param name="logId"></param>
    public void loadLogData(int logId)
    {
        // Hides next because nextClick reads privoRaQualifyResulthWrapper_, which only a live load
        // sets.
        nextBtn.gameObject.SetActive(false);
        StartCoroutine(IEloadLogData(logId));
    }

    IEnumerator IEloadLogData(int logId)
    {
        GetQualifyRankLogDetailedInfo getQualifyRankLogDetailedInfo = new GetQualifyRankLogDetailedInfo();
        getQualifyRankLogDetailedInfo.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        getQualifyRankLogDetailedInfo.logId = logId;
        // Waits for the request. On a server error the board keeps whatever it already shows.
        yield return StartCoroutine(getQualifyRankLogDetailedInfo.sync());

        if (getQualifyRankLogDetailedInfo.hasServerError) yield break;

        // Removes earlier rows so a repeated load does not append to them.
        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        rankTxt.text = string.Format("第{0}名", getQualifyRankLogDetailedInfo.rank);
        winRank_ = 3;

        rank_ = getQualifyRankLogDetailedInfo.rank;
        // Stored before the coroutine so each non-cup row receives this log id.
        logId_ = logId;

        StartCoroutine(IEloadRankClubInfo(getQualifyRankLogDetailedInfo.resultLogClubInfos, false));
    }


    /// <summary>
    /// 杯赛查看赛报
    /// </summary>
    /// <param name="matchId"></param>
    /// <param name="round"></param>
    /// <param name="group"></param>
    public void loadCupMatchLogData(int matchId, int round, int group)
    {
        nextBtn.gameObject.SetActive(false);
        StartCoroutine(IEloadCupMatchLogData(matchId, round, group));
    }

    IEnumerator IEloadCupMatchLogData(int matchId, int round, int group)
    {
        getCupMatchLogDetailedInfo getCupMatchLogDetailedInfo = new getCupMatchLogDetailedInfo();
        getCupMatchLogDetailedInfo.matchId = matchId;
        getCupMatchLogDetailedInfo.round = round;
        getCupMatchLogDetailedInfo.group = group;

        yield return StartCoroutine(getCupMatchLogDetailedInfo.sync());

        if (getCupMatchLogDetailedInfo.hasServerError) yield break;

        // These fields are assigned only after a successful response, so cup rows get the
        // requested match, round and group.
        matchId_ = matchId;
        round_ = round;
        group_ = group;

        UIDFCExtend.PRIVORARemoveAllChildren(contentTrans_);
        // The coroutine still writes rankTxt.text, but the text stays hidden for cup replays.
        rankTxt.gameObject.SetActive(false);
        winRank_ = 3;

        StartCoroutine(IEloadRankClubInfo(getCupMatchLogDetailedInfo.resultLogClubInfos, false));
    }

    private void nextClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Branches on the player club's current matchType, not on the wrapper's.
        switch (DFCGM.current.PRIVORAPlayerClub.matchType)
        {
            case PRIVORAGameMatchType.Qualify:
            case PRIVORAGameMatchType.Friendly:
            case PRIVORAGameMatchType.DoubleRow:
            case PRIVORAGameMatchType.City:
            case PRIVORAGameMatchType.OneOnOne:
                CMM.current.ui.show<PRIVORAQualifyResultBorad>("Prefabs/UI/Lineup/").loadDada(privoRaQualifyResulthWrapper_);
                break;
            case PRIVORAGameMatchType.Cup:
            case PRIVORAGameMatchType.CupDoubleRow:
                // Champion case: round 6 and rank 1. It shows the cup win screen with the lineup
                // cards of the top-ranked club after the same ascending sort.
                if (privoRaQualifyResulthWrapper_.round == 6 && privoRaQualifyResulthWrapper_.rank == 1) //冠军
                {
                    PRIVORAResultLogClubInfo[] tPRIVORAResultLogClubInfo = privoRaQualifyResulthWrapper_.resultLogClubInfos.OrderBy(a => a.rank).ToArray();
                    CMM.current.ui.show<PRIVORACupMatchWin>("Prefabs/UI/CupMatch/").loadData(tPRIVORAResultLogClubInfo[0].lineupCards);
                }
                else
                {
                    // Any other cup result returns to the group info board and resets room and
                    // lineup state itself, since there is no further result screen.
                    CMM.current.ui.show<PRIVORACupMatchGroupInfoBorad>("Prefabs/UI/CupMatch/").show();
                    DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
                    CMM.current.playBackgroudMusic("Audio/Home/community");
                    DFCGM.current.PRIVORAPlayerClub.synLineupData();
                    DFCGM.current.PRIVORAPlayerClub.ResetRoomData();
                }
                break;
            case PRIVORAGameMatchType.Society:
                DFCGM.current.PRIVORAPlayerClub.ResetRoomData();
                CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(PRIVORAGuildGoto.GuildLeague);
                privoRaQualifyResulthWrapper_.syncToMemory();
                DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
                CMM.current.playBackgroudMusic("Audio/Home/community");
                break;
            // These types do nothing here beyond closing the board.
            case PRIVORAGameMatchType.Practice:
                break;
            case PRIVORAGameMatchType.PractisePVE:
                break;
            case PRIVORAGameMatchType.Tower:
                break;
            case PRIVORAGameMatchType.FetterGuide:
                break;
            default:
                break;
        }


        // Every branch ends by destroying this board, including those that open another one.
        closeClick();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void closeClick()
    {
        // Destroys the board immediately, which also ends any row coroutine still running on it.
        DestroyImmediate(gameObject);
    }
}
