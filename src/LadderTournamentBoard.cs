/*
 * Runs the ladder tournament panel. Start wires the buttons, builds the player's own club border
 * and name, then calls Load. LoadData fetches the reward list only if it is still missing, then
 * the arena info, which it stores in getSuperArenaInfoWrapper_. reload fills the summary texts,
 * starts the retry countdown and launches ShowTopRank, which fills the ranking rows and the side
 * ranking group. showStateTimeFun starts the phase countdown from the same stored wrapper. Update
 * ticks both countdowns and reruns LoadData when either reaches zero; the challenge buttons read
 * the wrapper's openState before opening the confirm board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LadderTournamentBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button ruleButton_;
    [SerializeField]
    protected Button matchLogButton_;
    [SerializeField]
    protected Image logRedPoint_;
    [SerializeField]
    protected Button rankButton_;
    [SerializeField]
    protected LadderTournamentItem[] ladderTournamentItem_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    protected Text clubName_;
    [SerializeField]
    protected Text battleNum_;
    [SerializeField]
    protected Text rankText_;
    [SerializeField]
    protected Text totalAbility_;
    [SerializeField]
    protected Text gradeText_;
    [SerializeField]
    protected Text resetTimeText_;
    [SerializeField]
    protected Button ordinaryBattleButton_;
    [SerializeField]
    protected Button difficultBattleButton_;
    [SerializeField]
    protected Button crazyBattleButton_;
    [SerializeField]
    protected Text stateTimeText_;
    [SerializeField]
    protected RankHomePageGroup rankHomePageGroup_;
    /// <summary>
    /// Set by reload when a retry time lies ahead. While it is set, Update counts hh:mm:ss down and
    /// shows the result in resetTimeText_.
    /// </summary>
    private bool timeStart;
    private int hh = 0;
    private int mm = 0;
    private int ss = 0;
    /// <summary>
    /// Holds the frame time gathered since the last tick. Update drops the leftover fraction at
    /// each tick, so every counted second lasts slightly more than one real second.
    /// </summary>
    private float elapsedTime_ = 0f;
    /// <summary>
    /// Works like the retry countdown but is separate from it: it tracks the current tournament
    /// phase and is set up by showStateTimeFun.
    /// </summary>
    private bool stateTimeStart;
    private int statehh = 0;
    private int statemm = 0;
    private int statess = 0;
    private float stateelapsedTime_ = 0f;
    /// <summary>
    /// Holds the target time picked from openState, and stateDesc holds the label text shown in
    /// front of the countdown.
    /// </summary>
    private DateTime showStateTime;
    private string stateDesc;
    /// <summary>
    /// Assigned in LoadData only after a successful info fetch. showStateTimeFun and
    /// OnChallegeClick both read it.
    /// </summary>
    private GetSuperArenaInfoWrapper getSuperArenaInfoWrapper_;
    private void Start()
    {
        matchLogButton_.onClick.AddListener(matchLogClick);
        rankButton_.onClick.AddListener(rankClick);
        ruleButton_.onClick.AddListener(ruleClick);
        ordinaryBattleButton_.onClick.AddListener(ordinaryClick);
        difficultBattleButton_.onClick.AddListener(difficultClick);
        crazyBattleButton_.onClick.AddListener(crazyClick);
        clubName_.text = string.Format("{0}", GM.current.playerClub.name);
        string prefabPath_ = "Prefabs/Border/" + GM.current.playerClub.borderId;
        // Old children are removed before the new border is instantiated, so running this again
        // leaves only one border under clubBorderTrans_.
        UIExtend.CCRemoveAllChildren(clubBorderTrans_);
        GameObject prbBorder = ZalsaRexManager.loadAsset<GameObject>(prefabPath_);
        clubBorder_ = UnityEngine.Object.Instantiate(prbBorder) as GameObject;
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        BorderAvter borderAvter_ = clubBorder_.GetComponent<BorderAvter>();
        borderAvter_.load(GM.current.playerClub.badgeId, MatchType.None, false, true, false);
        borderAvter_.loadWorldRank(-99, -99);
        // A Button is added at runtime so that tapping the player's own badge opens the lineup
        // share view through showClickSelf.
        borderAvter_.gameObject.AddComponent<Button>().onClick.AddListener(showClickSelf);
        Load();
    }
    private void showClickSelf()
    {
        StartCoroutine(lineupClickValue());
    }
    /// <summary>
    /// Fetches the player's society club info. A server error stops the coroutine without any
    /// message. Otherwise it combines the cached club identity with the fetched attributes, lineups
    /// and cards into an ArenaClub and passes that to ShareBoard.
    /// </summary>
    private IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper getSocietyClubInfoByIdWrapper = new GetSocietyClubInfoByIdWrapper();
        getSocietyClubInfoByIdWrapper.societyClubId = GM.current.playerClub.id;
        yield return StartCoroutine(getSocietyClubInfoByIdWrapper.sync());
        if (getSocietyClubInfoByIdWrapper.hasServerError)
        {
            yield break;
        }
        getSocietyClubInfoByIdWrapper.syncToMemory();
        ArenaClub clickClub = new ArenaClub();
        clickClub.id = GM.current.playerClub.id;
        clickClub.borderId = GM.current.playerClub.borderId;
        clickClub.clubName = GM.current.playerClub.name;
        clickClub.badgeId = GM.current.playerClub.badgeId;
        clickClub.commonAttribute = getSocietyClubInfoByIdWrapper.commonAttribute;
        clickClub.tmpTotalCardList = getSocietyClubInfoByIdWrapper.tmpTotalCardList;
        clickClub.lineup = getSocietyClubInfoByIdWrapper.lineup;
        clickClub.lineupGuest = getSocietyClubInfoByIdWrapper.lineupGuest;
        clickClub.lineupGuestCards = getSocietyClubInfoByIdWrapper.lineupGuestCards;
        clickClub.lineupCards = getSocietyClubInfoByIdWrapper.lineupCards;
        // The area comes from the current user and not from the fetched data.
        clickClub.clubAreaId = CMM.current.user.areaId;
        ShareBoard shareBoard = CMM.current.ui.show<ShareBoard>();
        shareBoard.loadData(clickClub, getSocietyClubInfoByIdWrapper.lineupCards);
    }
    public void Load()
    {
        StartCoroutine(LoadData());
    }
    /// <summary>
    /// The requests run one after another because each sync is yielded. Once
    /// GM.current.playerClub.rewardList is set, later reloads skip the reward request. A failure in
    /// either request ends the load and leaves the board's texts unchanged.
    /// </summary>
    private IEnumerator LoadData()
    {
        if (GM.current.playerClub.rewardList == null)
        {
            GetSuperArenaRewardsWrapper getSuperArenaRewardsWrapper = new GetSuperArenaRewardsWrapper();
            yield return StartCoroutine(getSuperArenaRewardsWrapper.sync());
            if (getSuperArenaRewardsWrapper.hasServerError)
            {
                // Error Return :No Jump Action
                yield break;
            }
            getSuperArenaRewardsWrapper.syncToMemory();
            // Wrapper Release :Manual
            getSuperArenaRewardsWrapper = null;
        }
        GetSuperArenaInfoWrapper getSuperArenaInfoWrapper = new GetSuperArenaInfoWrapper();
        yield return StartCoroutine(getSuperArenaInfoWrapper.sync());
        if (getSuperArenaInfoWrapper.hasServerError)
        {
            // Error Return :No Jump Action
            yield break;
        }
        getSuperArenaInfoWrapper.syncToMemory();
        // The wrapper must be stored before showStateTimeFun, which reads the field and not a
        // parameter.
        getSuperArenaInfoWrapper_ = getSuperArenaInfoWrapper;
        reload(getSuperArenaInfoWrapper_);
        showStateTimeFun(getSuperArenaInfoWrapper_.openState);
    }
    void OnEnable()
    {
        CMM.current.playSoundEffect("Audio/arenaImageFade");
        // Re-enabling the board clears any challenge lock left from before.
        canClick = true;
    }
    /// <summary>
    /// Fills the board from one info response. ShowTopRank runs as its own coroutine, so the
    /// ranking rows fill in later than these texts.
    /// </summary>
    protected void reload(GetSuperArenaInfoWrapper wrapper)
    {
        totalAbility_.text = wrapper.myStrength.ToString();
        rankText_.text = wrapper.myRank.ToString();
        gradeText_.text = wrapper.myGrade.ToString();
        // Shows the remaining attempts over the free count. For example, free 5, bought 2 and used
        // 3 gives "4/5".
        battleNum_.text = string.Format("{0}/{1}", wrapper.freeBattleTime + wrapper.buyBattleTime - wrapper.battleTime, wrapper.freeBattleTime);
        StartCoroutine(ShowTopRank());
        DateTime nextTime = wrapper.nextSuperArenaMatchTime;
        DateTime nowTime = wrapper.serverCurrentTime;
        // Only a retry time still in the future starts the countdown. For example, 1 h 30 min 5 s
        // left gives hh=1, mm=30, ss=5 and shows "01:30:05".
        if (nextTime > nowTime)
        {
            TimeSpan leftTimeSpan = nextTime - nowTime;
            hh = leftTimeSpan.Hours;
            mm = leftTimeSpan.Minutes;
            ss = leftTimeSpan.Seconds;
            timeStart = true;
            resetTimeText_.gameObject.SetActive(true);
            resetTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" +
                ss.ToString().PadLeft(2, '0') + "后可再次挑战";
        }
        else
        {
            resetTimeText_.text = "";
            resetTimeText_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Chooses the phase target from openState: 1 means open time, 2 means battle end and 3 means
    /// close time. State 4 or any other value closes the board.
    /// </summary>
    private void showStateTimeFun(int openState)
    {
        // The target defaults to the current server time. For closed or unknown states the check
        // below then fails, and the phase text is hidden.
        showStateTime = getSuperArenaInfoWrapper_.serverCurrentTime;
        stateDesc = "";
        switch (openState)
        {
            case 1:
                showStateTime = getSuperArenaInfoWrapper_.openTime;
                stateDesc = "比赛开启倒计时：";
                break;
            case 2:
                showStateTime = getSuperArenaInfoWrapper_.battleEndTime;
                stateDesc = "比赛结束倒计时：";
                break;
            case 3:
                showStateTime = getSuperArenaInfoWrapper_.closeTime;
                stateDesc = "活动关闭倒计时：";
                break;
            case 4:
            default:
                UIExtend.CCClose(transform);
                break;
        }
        DateTime nowTime = getSuperArenaInfoWrapper_.serverCurrentTime;
        if (showStateTime > nowTime)
        {
            // For example, 1 day 2 h 5 min 9 s left gives statehh=26 and shows "26:05:09". PadLeft
            // only pads up to two digits and never cuts longer hour values.
            TimeSpan leftTimeSpan = showStateTime - nowTime;
            // Whole days are folded into the hours of the remaining time.
            statehh = (int)leftTimeSpan.TotalHours;
            statemm = leftTimeSpan.Minutes;
            statess = leftTimeSpan.Seconds;
            stateTimeStart = true;
            stateTimeText_.gameObject.SetActive(true);
            stateTimeText_.text = stateDesc + statehh.ToString().PadLeft(2, '0') + ":" + statemm.ToString().PadLeft(2, '0') + ":" +
                statess.ToString().PadLeft(2, '0');
        }
        else
        {
            stateTimeText_.text = "";
            stateTimeText_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Row i gets ranking entry i. When the list is null or shorter than the rows, the extra rows
    /// get null and show their empty state. The side ranking is loaded only after the rows.
    /// </summary>
    protected IEnumerator ShowTopRank()
    {
        GetSuperArenaRankWrapper getSuperArenaRankWrapper = new GetSuperArenaRankWrapper();
        yield return StartCoroutine(getSuperArenaRankWrapper.sync());
        if (getSuperArenaRankWrapper.hasServerError)
        {
            // Error Return :No Jump Action
            yield break;
        }
        getSuperArenaRankWrapper.syncToMemory();
        for (int i = 0, length = ladderTournamentItem_.Length; i < length; i++)
        {
            SuperArenaData superArenaData = null;
            if (getSuperArenaRankWrapper.superArenaDataList != null && getSuperArenaRankWrapper.superArenaDataList.Length > i)
            {
                superArenaData = getSuperArenaRankWrapper.superArenaDataList[i];
            }
            ladderTournamentItem_[i].loadData(superArenaData, i, HotspotRankType.LadderTournamentRank);
        }
        // Show LeftRank
        ShowLeftRank(getSuperArenaRankWrapper);
    }
    protected void ShowLeftRank(GetSuperArenaRankWrapper wrapper)
    {
        SuperArenaData mySuperArenaData = wrapper.mySuperArenaData;
        // When mySuperArenaData is null, the lifted comparison is false and the value stays null.
        // Only an entry whose clubId is zero or negative is cleared.
        if (mySuperArenaData?.clubId <= 0)
        {
            mySuperArenaData = null;
        }
        HomePageRankData[] dataList = GM.current.playerClub.GetHomePageRankData(wrapper.superArenaDataList, mySuperArenaData, true, 9);
        rankHomePageGroup_.load(8, dataList, true, false);
    }
    protected void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        LeagueRule leageRule = CMM.current.ui.show<LeagueRule>();
        leageRule.load(RuleType.LadderTournament);
        leageRule.setTitleText("天梯大战规则");
    }
    protected void matchLogClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<LadderTournamentLogBoard>().LoadData(HotspotLogType.LadderTournamentLog);
    }
    protected void rankClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<LadderTournamentRankBoard>().LoadRankData(HotspotRankType.LadderTournamentRank);
    }
    protected void ordinaryClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        OnChallegeClick(LadderBattleType.Ordinary);
    }
    protected void difficultClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        OnChallegeClick(LadderBattleType.Difficult);
    }
    protected void crazyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        OnChallegeClick(LadderBattleType.Crazy);
    }
    bool canClick = true;
    /// <summary>
    /// canClick only blocks calls that arrive during this method, since every path resets it before
    /// returning. States 1, 3 and 4 each show their own message. Any other state, including 2,
    /// opens the confirm board with the stored wrapper.
    /// </summary>
    protected void OnChallegeClick(LadderBattleType type)
    {
        if (!canClick)
        {
            return;
        }
        canClick = false;
        if (getSuperArenaInfoWrapper_.openState == 1)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛暂未开启！"), new object[0]), 1.5f);
            canClick = true;
            return;
        }
        if (getSuperArenaInfoWrapper_.openState == 3)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("比赛已经结束！"), new object[0]), 1.5f);
            canClick = true;
            return;
        }
        if (getSuperArenaInfoWrapper_.openState == 4)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("活动已经结束！"), new object[0]), 1.5f);
            canClick = true;
            return;
        }
        CMM.current.ui.show<LadderTournamentBattleConfirmBoard>().loadData(type, getSuperArenaInfoWrapper_);
        canClick = true;
    }
    /// <summary>
    /// Each countdown ticks once its frame time goes past one second. A zero field borrows from the
    /// next larger one, so 01:00:00 becomes 00:59:59.
    /// </summary>
    private void Update()
    {
        if (timeStart)
        {
            elapsedTime_ += Time.deltaTime;
            if (elapsedTime_ > 1)
            {
                elapsedTime_ = 0;
                if (ss <= 0)
                {
                    if (mm <= 0)
                    {
                        if (hh <= 0)
                        {
                            // Reaching 00:00:00 stops this countdown, hides its text and reruns
                            // LoadData. reload may then start the countdown again with a fresh
                            // retry time.
                            timeStart = false;
                            resetTimeText_.text = "";
                            resetTimeText_.gameObject.SetActive(false);
                            StartCoroutine(LoadData());
                        }
                        else
                        {
                            hh--;
                            mm = 59;
                            ss = 59;
                        }
                    }
                    else
                    {
                        mm--;
                        ss = 59;
                    }
                }
                else
                {
                    ss--;
                }
                // This check skips the redraw in the tick where the countdown just ended, which
                // keeps the hidden text empty.
                if (timeStart)
                {
                    resetTimeText_.text = hh.ToString().PadLeft(2, '0') + ":" + mm.ToString().PadLeft(2, '0') + ":" +
                    ss.ToString().PadLeft(2, '0') + "后可再次挑战";
                }
            }
        }
        if (stateTimeStart)
        {
            stateelapsedTime_ += Time.deltaTime;
            if (stateelapsedTime_ > 1)
            {
                stateelapsedTime_ = 0;
                if (statess <= 0)
                {
                    if (statemm <= 0)
                    {
                        if (statehh <= 0)
                        {
                            // The phase countdown ends the same way. The reload then picks the
                            // next phase target or closes the board.
                            stateTimeStart = false;
                            stateTimeText_.text = "";
                            stateTimeText_.gameObject.SetActive(false);
                            StartCoroutine(LoadData());
                        }
                        else
                        {
                            statehh--;
                            statemm = 59;
                            statess = 59;
                        }
                    }
                    else
                    {
                        statemm--;
                        statess = 59;
                    }
                }
                else
                {
                    statess--;
                }
                if (stateTimeStart)
                {
                    stateTimeText_.text = stateDesc + statehh.ToString().PadLeft(2, '0') + ":" + statemm.ToString().PadLeft(2, '0') + ":" +
                statess.ToString().PadLeft(2, '0');
                }
            }
        }
    }
}
