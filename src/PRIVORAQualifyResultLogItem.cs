/*
 * Fills one row of a qualifying or cup result list with a club's rank, score, name, border, lineup
 * cards and an eliminated mask, and turns taps on the row into server requests. loadData and
 * loadCupMatchData fill the same widgets. The first stores a log id and clears isCup; the second
 * stores match, round and group and sets isCup, and that flag later decides which request
 * clubInfoClick sends. Each request runs as a coroutine that waits on a wrapper's sync, stops on
 * hasServerError, then calls syncToMemory before opening a board with the result. The stored club
 * info is read by every click handler and by ShowReport, so one of the two load methods must run
 * before them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小组赛结果页面Item
/// </summary>
public class PRIVORAQualifyResultLogItem : MonoBehaviour
{
    
    /// <summary>
    /// Text widgets filled by both load methods; rank and score show "?" when the club's rank is
    /// zero or below.
    /// </summary>
    [SerializeField]
    protected Text rankTxt;
    [SerializeField]
    protected Text nameTxt;
    [SerializeField]
    protected Text scoreTxt;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected Transform lineupCardTrans_;
    [SerializeField]
    protected Button itemBtn;
    [SerializeField]
    protected GameObject selfObject;
    [SerializeField]
    protected Button iconBtn;
    [SerializeField]
    protected Image mask;
    [SerializeField]
    protected Button btnFriend;
    [SerializeField]
    protected Button btnReport;

    /// <summary>
    /// Optional: both load methods skip it when unassigned, and otherwise pass it the club id
    /// chosen from mirrorClubId or clubId.
    /// </summary>
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfo_;

    /// <summary>
    /// Set by whichever load method ran last; clubInfoClick reads it to pick the cup request over
    /// the qualifying one.
    /// </summary>
    private bool isCup;
    private PRIVORAResultLogClubInfo privoRaResultLogClubInfo_;
    private int logId_;
    /// <summary>
    /// Held while a club-info request is in flight so further taps on the row start no second
    /// request; released on both success and server error.
    /// </summary>
    private bool isBtnClcik;
    /// <summary>
    /// Set only by loadCupMatchData and sent only by IECupMatchClubInfo.
    /// </summary>
    private int matchId;
    private int round;
    private int group;
    private List<PRIVORACard> privoraCards = new List<PRIVORACard>();

    // Start is called before the first frame update
    void Start()
    {
        // Each of these handlers reads the club info that a load method stored.
        itemBtn.onClick.AddListener(clubInfoClick);
        iconBtn.onClick.AddListener(iconClick);
        btnFriend.onClick.AddListener(OnFriendClick);
        btnReport.onClick.AddListener(OnReportClick);
    }


    /// <summary>
    /// Fills the row for a qualifying log; isOut shows the mask over the row.
    /// </summary>
    public void loadData(PRIVORAResultLogClubInfo privoRaResultLogClubInfo, int logId,bool isOut)
    {
        isCup = false;
        this.privoRaResultLogClubInfo_ = privoRaResultLogClubInfo;
        this.logId_ = logId;

        // A rank of zero or below hides both values, e.g. rank 0 with score 12 shows "?" and "?".
        if (privoRaResultLogClubInfo.rank <= 0)
        {
            rankTxt.text = "?";
            scoreTxt.text = "?";
        }
        else
        {
            rankTxt.text = privoRaResultLogClubInfo.rank.ToString();
            scoreTxt.text = privoRaResultLogClubInfo.score.ToString();
        }

        mask.gameObject.SetActive(isOut);
        nameTxt.text = privoRaResultLogClubInfo.name;
        // A positive mirrorClubId takes precedence over clubId for the rank info, the self marker
        // and the border; e.g. mirror 0 and club 42 gives 42.
        int clubID = (privoRaResultLogClubInfo.mirrorClubId > 0) ? privoRaResultLogClubInfo.mirrorClubId : privoRaResultLogClubInfo.clubId;
 
        if(oneOnOneRankInfo_!=null)
        {
            oneOnOneRankInfo_.LoadRankData(clubID);
        } 

        // Marks the row when the shown club is the player's own club.
        selfObject.SetActive((clubID == DFCGM.current.PRIVORAPlayerClub.id));
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clubID,
            privoRaResultLogClubInfo.borderId, privoRaResultLogClubInfo.badgeId, clubBorderTrans_);
        // Cards are appended to privoraCards and never cleared here, so loading the same item twice
        // shows the earlier cards again alongside the new ones.
        StartCoroutine(IEloadCards(privoRaResultLogClubInfo.lineupCards));
    }

    /// <summary>
    /// Creates one card per id, sorts all accumulated cards by FIFAAbility from highest to lowest
    /// and spawns one card item per card under lineupCardTrans_; all of this runs before the single
    /// yield, so it completes inside the StartCoroutine call.
    /// </summary>
    IEnumerator IEloadCards(int[] linerCardIds)
    {
        for (int i = 0; i < linerCardIds.Length; i++)
        {
            
            PRIVORACard card=PRIVORAEntityFactory.create<PRIVORACard>(linerCardIds[i]);
            
            privoraCards.Add(card);
        }

        // OrderByDescending is a stable sort, so cards with equal FIFAAbility keep their creation
        // order.
        PRIVORACard[] arr = privoraCards.OrderByDescending(a => a.FIFAAbility).ToArray();
        for (int i = 0; i < arr.Length; i++)
        {
            CMM.current.ui.show<PRIVORARankLogCardItem>("Prefabs/UI/Lineup/", this.lineupCardTrans_).loadData(arr[i]);
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// item点击回调
    /// </summary>
    private void clubInfoClick()
    {
        // The tap sound plays even when a request is already in flight and the tap is dropped.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (this.isBtnClcik)
        {
            return;
        }

        if (this.isCup)
        {
            base.StartCoroutine(IECupMatchClubInfo());
            return;
        }

        base.StartCoroutine(IEClubInfo());
    }

    /// <summary>
    /// 查询同步过来的俱乐部信息
    /// </summary>
    /// <returns></returns>
    IEnumerator IEClubInfo() 
    {
        // Set before the request so taps during the network wait return early.
        this.isBtnClcik = true;
        getQualifyRankLogClubInfo getQualifyRankLogClubInfo
            = new getQualifyRankLogClubInfo();
        // The request carries the player's current matchType, the raw clubId rather than the
        // mirror id, and the stored log id.
        getQualifyRankLogClubInfo.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        getQualifyRankLogClubInfo.logClubId
            = this.privoRaResultLogClubInfo_.clubId;
        getQualifyRankLogClubInfo.logId = this.logId_;
        yield return base.StartCoroutine(getQualifyRankLogClubInfo.sync());
        // On server error only the guard is released and no board opens.
        if (getQualifyRankLogClubInfo.hasServerError)
        {
            this.isBtnClcik = false;
            yield break;
        }

        // The wrapper's matchClub is read only after syncToMemory, and the board shows it.
        getQualifyRankLogClubInfo.syncToMemory();
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARankLineupBoard privoRaRankLineupBoard = CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/");
        privoRaRankLineupBoard.loadData(getQualifyRankLogClubInfo.matchClub, false);
        privoRaRankLineupBoard.SetCopyActive(); //20211215 新增打开副本按钮显示
        this.isBtnClcik = false;
    }



    /// <summary>
    /// Runs the same display steps as loadData but stores cup coordinates instead of a log id, so
    /// later taps send the cup request.
    /// </summary>
    public void loadCupMatchData(PRIVORAResultLogClubInfo privoRaResultLogClubInfo, int matchId, int round, int group,bool isOut)
    {
        this.isCup = true;
        this.matchId = matchId;
        this.round = round;
        this.group = group;
        this.privoRaResultLogClubInfo_ = privoRaResultLogClubInfo;
        if (privoRaResultLogClubInfo.rank <= 0)
        {
            rankTxt.text = "?";
            scoreTxt.text = "?";
        }
        else
        {
            rankTxt.text = privoRaResultLogClubInfo.rank.ToString();
            scoreTxt.text = privoRaResultLogClubInfo.score.ToString();
        }
        mask.gameObject.SetActive(isOut);
        nameTxt.text = privoRaResultLogClubInfo.name;
        int clubID = (privoRaResultLogClubInfo.mirrorClubId > 0) ? privoRaResultLogClubInfo.mirrorClubId : privoRaResultLogClubInfo.clubId;

        if (oneOnOneRankInfo_ != null)
        {
            oneOnOneRankInfo_.LoadRankData(clubID);
        }

        selfObject.SetActive((clubID == DFCGM.current.PRIVORAPlayerClub.id));
        DFCGM.current.PRIVORAPlayerClub.loadBorder(clubID,
            privoRaResultLogClubInfo.borderId, privoRaResultLogClubInfo.badgeId, clubBorderTrans_);
        StartCoroutine(IEloadCards(privoRaResultLogClubInfo.lineupCards));
    }

    /// <summary>
    /// Follows the same steps as IEClubInfo using the cup's match, round and group, but does not
    /// call SetCopyActive on the board.
    /// </summary>
    IEnumerator IECupMatchClubInfo()
    {
        this.isBtnClcik = true;

        getCupMatchLogClubInfo getClubMatch =new getCupMatchLogClubInfo();
        getClubMatch.matchId = this.matchId;
        getClubMatch.round = this.round;
        getClubMatch.group = this.group;
        getClubMatch.logClubId = this.privoRaResultLogClubInfo_.clubId;
        yield return base.StartCoroutine(getClubMatch.sync());
        if(getClubMatch.hasServerError)
        {
            this.isBtnClcik = false;
            yield break;
        }

        getClubMatch.syncToMemory();
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARankLineupBoard>("Prefabs/UI/Lineup/").loadData(getClubMatch.matchClub, false);
        this.isBtnClcik = false;
    }

    private void iconClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        base.StartCoroutine(showInfo());
    }

    /// <summary>
    /// Asks the server for the visiting-card flag of the mirror club when one is set, else of the
    /// club; the share board opens when the flag is 0 or the row is the player's own club, and
    /// otherwise a localized message shows for 1.5 seconds.
    /// </summary>
    IEnumerator showInfo()
    {
        PRIVORAGetVisitingCardFalgWrapper wrapper = new PRIVORAGetVisitingCardFalgWrapper();
        if (privoRaResultLogClubInfo_.mirrorClubId > 0)
        {
            wrapper.visitedClubId = privoRaResultLogClubInfo_.mirrorClubId;
        }
        else
        {
            wrapper.visitedClubId = privoRaResultLogClubInfo_.clubId;
        }
        yield return StartCoroutine(wrapper.sync());
        // A server error ends the coroutine with no message.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // The own-club test compares clubId, while the board is loaded with the mirror id when one
        // is present.
        if (wrapper.visitCardFlag == 0 || DFCGM.current.PRIVORAPlayerClub.id == privoRaResultLogClubInfo_.clubId)
        {
            PRIVORAShareBoard privoRaShareBoard = CMM.current.ui.showPRIVORAScale<PRIVORAShareBoard>("Prefabs/UI/Share/");
            if (privoRaResultLogClubInfo_.mirrorClubId > 0)
            {
                privoRaShareBoard.onLoad(privoRaResultLogClubInfo_.mirrorClubId, wrapper.visitCardFlag,wrapper.doubleFlag);
            }
            else
            {
                privoRaShareBoard.onLoad(privoRaResultLogClubInfo_.clubId, wrapper.visitCardFlag,wrapper.doubleFlag);
            }
            
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("对方未开启名片"), 1.5f);
        }

    }


    /// <summary>
    /// 判断呈现按钮 
    /// </summary>
    public void ShowReport()
    {
        // Friend and report buttons are hidden on the player's own club; call this after loadData
        // so privoRaResultLogClubInfo_ is set.
        btnFriend.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.id != privoRaResultLogClubInfo_.clubId);
        btnReport.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.id != privoRaResultLogClubInfo_.clubId);
    }

    /// <summary>
    /// Guard for the friend request, separate from isBtnClcik.
    /// </summary>
    private bool b_isClicked = false;
    /// <summary>
    /// 上报申请好友的信号
    /// </summary>
    private void OnFriendClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(addFriend());
    }

    IEnumerator addFriend()
    {
        // A repeat tap while a request is pending is ignored.
        if (b_isClicked) yield break;
        b_isClicked = true;

        // For robot clubs no request is sent, yet the same waiting message still shows.
        if (!DFCGM.current.PRIVORAPlayerClub.isRobot(privoRaResultLogClubInfo_.clubId))
        {
            PRIVORAAddFriendApplyWrapper applyWrapper = new PRIVORAAddFriendApplyWrapper();
            applyWrapper.applyClubId = privoRaResultLogClubInfo_.clubId;
            yield return StartCoroutine(applyWrapper.sync());
            // On server error the guard is released and no message shows.
            if (applyWrapper.hasServerError)
            {
                b_isClicked = false;
                yield break;
            }
            applyWrapper.syncToMemory();
            applyWrapper = null;
        }     
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("等待对方同意"), 1.5f);
        b_isClicked = false;
    }

    /// <summary>
    /// 打开申诉页面
    /// </summary>
    private void OnReportClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The report board receives the whole stored club info, not just an id.
        PRIVORAReportBoard report = CMM.current.ui.showScale<PRIVORAReportBoard>("Prefabs/UI/Report/");

        report.LoadData(privoRaResultLogClubInfo_);
    }



}
