/*
 * Drives the main league screen: it shows the player's club and, when a league match is open, the
 * opponent's club, and it slides to and from the sibling team and match pages. Start fills in the
 * screen once, branching on club level (3 and up gets the league board), starts server syncs as
 * coroutines, and waits for zhujiemian.current before the guide and friend sync. OnEnable re-runs
 * the red-dot and activity checks each time the page is shown. Update polls GM.current.playerClub
 * every frame to follow name, badge and border changes, guide effects, the sign-up countdown and
 * swipes. Every server call follows the same pattern: yield on a wrapper's sync, stop on
 * hasServerError, then syncToMemory before reading results.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity page component. Serialized references are wired in the scene; the sibling MyTeamPage and
/// MatchPage are found by name under the same parent in Start, so both must exist there before
/// Start runs.
/// </summary>
public class LeagueMatchPage : MonoBehaviour
{
    /// <summary>
    /// Animator state names for the league ball, indexed by leagueMatchLevel - 1 in loadInfo: level
    /// 1 plays "level_E" and level 5 plays "level_A". Levels of 6 and above never index it because
    /// loadInfo shows the ss image instead.
    /// </summary>
    private string[] Anim = new string[] { "level_E", "level_D", "level_C", "level_B", "level_A", "level_S" };
    /// <summary>
    /// Opponent club cached from GM.current.playerClub.leagueClub when loadInfo shows the matchup;
    /// used for the right-hand name and border.
    /// </summary>
    private ArenaClub leagueClub;

    [SerializeField]
    private Image goMatchRedImage_;

    [SerializeField]
    private Image goMyTeamRedImage_;

    [SerializeField]
    private Image leagueRedImage_;

    [SerializeField]
    private Image redImage;

    [SerializeField]
    protected GameObject yinYing_;

    [SerializeField]
    private BtnShouChong btnShouChong_;

    [SerializeField]
    private FirstDraw firstDraw_;

    [SerializeField]
    private OneYuanGiftBag OneYuanGiftBag_;

    [SerializeField]
    private OneYuanCheerBag OneYuanCheerBag_;

    [SerializeField]
    protected Transform clubBorderTransA_;

    [SerializeField]
    protected GameObject clubBorderA_;

    [SerializeField]
    private Text nameA_;

    [SerializeField]
    protected Transform clubBorderTransB_;

    [SerializeField]
    protected GameObject clubBorderB_;

    [SerializeField]
    private Text nameB_;

    [SerializeField]
    private GameObject board_;

    [SerializeField]
    private GameObject youngBoard_;

    [SerializeField]
    private GameObject leagueBoard_;

    [SerializeField]
    private Image ballImage_;

    [SerializeField]
    private Image ballImage_di;

    [SerializeField]
    private Image ss;

    [SerializeField]
    private Button teamABtn_;

    [SerializeField]
    private Image teamAYin_;

    [SerializeField]
    private Button teamBBtn_;

    [SerializeField]
    private Image teamBYin_;

    [SerializeField]
    private Button startGameBtn_;

    [SerializeField]
    private Button raceTableBtn_;

    [SerializeField]
    private Button myTeamPageButton_;

    [SerializeField]
    private Button matchPageButton_;

    [SerializeField]
    public Animator animator_;

    [SerializeField]
    protected Image leagueChineseNameImage_;

    [SerializeField]
    protected Text role3DText_;

    [SerializeField]
    protected GameObject role3DText_1;

    [SerializeField]
    private Text text3D_;

    [SerializeField]
    private GameObject text3D_1;

    [SerializeField]
    protected GameObject matchPageButtonFx_;

    public GameObject GuideFX;

    [SerializeField]
    protected GameObject leftImageButtons_;

    [SerializeField]
    private Image LeagueImage_;

    [SerializeField]
    private Image VsImage_;

    [SerializeField]
    private Image StartGameImage_;

    [SerializeField]
    private Image TeamAImage_;

    [SerializeField]
    private Image TeamBImage_;

    [SerializeField]
    private Image AllActivityImage_;

    [SerializeField]
    private Image TaskImage_;

    [SerializeField]
    private Image ShopImage_;

    [SerializeField]
    private Image FriendImage_;

    [SerializeField]
    private Image HotGameImage_;

    [SerializeField]
    private Image RankImage_;

    [SerializeField]
    private Image BuyCardImage_;

    [SerializeField]
    private GameObject ChristmasBG;

    [SerializeField]
    private GameObject ChristmasNameA;

    [SerializeField]
    private GameObject ChristmasNameB;

    /// <summary>
    /// Maps 1 to 12 onto upper-case month names through a chain of comparisons; any other id,
    /// including 0 and negatives, falls through and returns the empty string.
    /// </summary>
    private string setMatch(int id)
    {
        string result = "";
        if (id == 1)
        {
            result = "JANUARY";
        }
        else if (id == 2)
        {
            result = "FEBRUARY";
        }
        else if (id == 3)
        {
            result = "MARCH";
        }
        else if (id == 4)
        {
            result = "APRIL";
        }
        else if (id == 5)
        {
            result = "MAY ";
        }
        else if (id == 6)
        {
            result = "JUNE ";
        }
        else if (id == 7)
        {
            result = "JULY";
        }
        else if (id == 8)
        {
            result = "AUGUST";
        }
        else if (id == 9)
        {
            result = "SEPTEMBER";
        }
        else if (id == 10)
        {
            result = "OCTOBER";
        }
        else if (id == 11)
        {
            result = "NOVEMBER";
        }
        else if (id == 12)
        {
            result = "DECEMBER";
        }

        return result;
    }

    /// <summary>
    /// Awake runs before OnEnable, so the flag is cleared first and OnEnable may then set it; until
    /// it is true, Update holds back border changes.
    /// </summary>
    private void Awake()
    {
        GM.current.playerClub.haveGetWorldRankNumDic = false;
    }

    /// <summary>
    /// Swaps the page art for festival sprites according to
    /// CMM.current.openState.FestivalOpenState. Any state other than the three listed leaves the
    /// default art untouched. It is only called from Start, so a festival state that changes while
    /// the page is open is not reflected until the page is created again.
    /// </summary>
    private void showFestivalEffect()
    {
        switch ((FestivalOpenState)CMM.current.openState.FestivalOpenState)
        {
            // The spring set replaces fewer images than the Christmas set. VsImage_, BuyCardImage_
            // and the two page-switch buttons keep their default sprites, and ChristmasBG stays
            // hidden.
            case FestivalOpenState.SpringFestival:
                LeagueImage_.sprite = CMM.current.ui.createSprite<Festival>(6);
                StartGameImage_.sprite = CMM.current.ui.createSprite<Festival>(8);
                TeamAImage_.sprite = CMM.current.ui.createSprite<Festival>(11);
                TeamBImage_.sprite = CMM.current.ui.createSprite<Festival>(10);
                AllActivityImage_.sprite = CMM.current.ui.createSprite<Festival>(1);
                TaskImage_.sprite = CMM.current.ui.createSprite<Festival>(2);
                ShopImage_.sprite = CMM.current.ui.createSprite<Festival>(3);
                FriendImage_.sprite = CMM.current.ui.createSprite<Festival>(2);
                RankImage_.sprite = CMM.current.ui.createSprite<Festival>(4);
                HotGameImage_.sprite = CMM.current.ui.createSprite<Festival>(13);

                nameA_.color = Color.red;
                nameB_.color = Color.red;

                ChristmasNameA.SetActive(true);
                ChristmasNameB.SetActive(true);
                // Both festival branches hide the shadow that Start turned on for level 3 and
                // above, and they clear the children under the league image so only the festival
                // sprite shows.
                yinYing_.SetActive(false);
                LeagueImage_.gameObject.transform.CCRemoveAllChildren();
                break;
            // Christmas and New Year's Day share one branch, so they get identical art.
            case FestivalOpenState.Christmas:
            case FestivalOpenState.NewYearsDay:
                LeagueImage_.sprite = CMM.current.ui.createSprite<Festival>(107);
                VsImage_.sprite = CMM.current.ui.createSprite<Festival>(6);
                StartGameImage_.sprite = CMM.current.ui.createSprite<Festival>(108);
                TeamAImage_.sprite = CMM.current.ui.createSprite<Festival>(111);
                TeamBImage_.sprite = CMM.current.ui.createSprite<Festival>(110);
                AllActivityImage_.sprite = CMM.current.ui.createSprite<Festival>(101);
                TaskImage_.sprite = CMM.current.ui.createSprite<Festival>(102);
                ShopImage_.sprite = CMM.current.ui.createSprite<Festival>(103);
                FriendImage_.sprite = CMM.current.ui.createSprite<Festival>(104);
                HotGameImage_.sprite = CMM.current.ui.createSprite<Festival>(105);
                RankImage_.sprite = CMM.current.ui.createSprite<Festival>(106);
                BuyCardImage_.sprite = CMM.current.ui.createSprite<Festival>(114);
                myTeamPageButton_.GetComponent<Image>().sprite = CMM.current.ui.createSprite<Festival>(113);
            matchPageButton_.GetComponent<Image>().sprite = CMM.current.ui.createSprite<Festival>(112);
                nameA_.color = Color.white;
                nameB_.color = Color.white;

                ChristmasBG.SetActive(true);
                ChristmasNameA.SetActive(true);
                ChristmasNameB.SetActive(true);
                yinYing_.SetActive(false);
                LeagueImage_.gameObject.transform.CCRemoveAllChildren();
                break;
        }
    }

    /// <summary>
    /// Runs as a coroutine so it can wait for zhujiemian.current. Everything before that loop
    /// happens in the first frame. Guide, the friend sync and the identity check only run once the
    /// main scene object exists.
    /// </summary>
    private IEnumerator Start()
    {
        // isReSelect suppresses the logon sound for one entry and is then cleared, so the next
        // entry plays it again.
        if (!GM.current.playerClub.isReSelect)
        {
            CMM.current.playSoundEffect("Audio/logon");
        }
        GM.current.playerClub.isReSelect = false;
        this.assistantMemos_ = CCEntityFactory.createBySource<AssistantMemo>();
        // The sibling pages' starting positions are stored so that the click handlers can snap the
        // page that is sliding away back to where it began.
        this.myTeamPage_ = base.transform.parent.Find("MyTeamPage").GetComponent<MyTeamPage>();
        this.myTeamPageTrans = this.myTeamPage_.transform.position;
        this.matchPage_ = base.transform.parent.Find("MatchPage").GetComponent<MatchPage>();
        this.matchPageTrans = this.matchPage_.transform.position;
        // Everything that depends on later server data starts hidden, and the coroutines below
        // turn it on when their results arrive.
        this.myTeamPage_.gameObject.SetActive(false);
        this.matchPage_.gameObject.SetActive(false);
        this.raceTableBtn_.gameObject.SetActive(false);
        this.leagueRedImage_.gameObject.SetActive(false);
        this.goMyTeamRedImage_.gameObject.SetActive(false);
        this.goMatchRedImage_.gameObject.SetActive(false);
        this.firstDraw_.gameObject.SetActive(false);
        this.OneYuanGiftBag_.gameObject.SetActive(false);
        this.OneYuanCheerBag_.gameObject.SetActive(false);
        GuideFX.SetActive(false);
        matchPageButtonFx_.gameObject.SetActive(false);

        this.startGameBtn_.onClick.AddListener(new UnityAction(this.startClick));
        this.teamBBtn_.onClick.AddListener(new UnityAction(this.showClick));
        this.teamABtn_.onClick.AddListener(new UnityAction(this.showClickSelf));
        this.myTeamPageButton_.onClick.AddListener(new UnityAction(this.myTeamPageButton_click));
        this.matchPageButton_.onClick.AddListener(new UnityAction(this.matchPageButton_click));

        this.role3DText_.gameObject.SetActive(false);
        this.role3DText_1.gameObject.SetActive(false);
        string resourcesPath;
        // Clubs below level 3 always get border prefab "0", whatever borderId they hold;
        // changeTeamLogo later loads the real borderId without this level check.
        if (GM.current.playerClub.level >= 3)
        {
            resourcesPath = "Prefabs/Border/" + GM.current.playerClub.borderId;
        }
        else
        {
            resourcesPath = "Prefabs/Border/0";
        }
        this.nameA_.text = GM.current.playerClub.name;
        // The prefab is loaded by resource path and instantiated under clubBorderTransA_. Passing
        // false to SetParent keeps the prefab's local layout rather than its world position.
        GameObject original = ZalsaRexManager.loadAsset<GameObject>(resourcesPath);
        this.clubBorderA_ = UnityEngine.Object.Instantiate<GameObject>(original);
        this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
        this.borderAvter_ = this.clubBorderA_.GetComponent<BorderAvter>();
        this.borderAvter_.load(GM.current.playerClub.badgeId, MatchType.None, false, false, true);
        // loadWorldRank gets different first arguments for clubs at level 3 and above and for
        // those below.
        if (GM.current.playerClub.level >= 3)
        {
            this.borderAvter_.loadWorldRank(-99, -99);
        }
        else
        {
            this.borderAvter_.loadWorldRank(-1, -99);
        }
        // The society champion check only runs when societyId is neither -99 nor -1.
        if (GM.current.playerClub.societyId != -99 && GM.current.playerClub.societyId != -1)
        {
            this.StartCoroutine(this.GetSocietyMatchChampion());
        }
        StartCoroutine(this.IEGetAllKindsOfChampions());
        // The opponent side starts hidden; loadInfo shows it only when the server reports an open
        // match.
        this.closeTeamAB();
        // Level 3 is the league threshold used throughout this class. At 3 and above the league
        // board, IELeague without a board and loadInfo run; below it the young board and league
        // flag sprite 1 are shown instead.
        if (GM.current.playerClub.level >= 3)
        {
            this.youngBoard_.SetActive(false);
            this.leagueBoard_.SetActive(true);
            this.yinYing_.SetActive(true);
            this.StartCoroutine(this.IELeague(false));
            this.StartCoroutine(this.loadInfo());
        }
        else
        {
            this.youngBoard_.SetActive(true);
            this.leagueBoard_.SetActive(false);
            this.yinYing_.SetActive(false);
            this.leagueChineseNameImage_.sprite = CMM.current.ui.createSprite<LeagueFlag>(1);
        }
        // openState is checked for null here because showFestivalEffect reads it without a guard.
        if (CMM.current.openState != null)
        {
            showFestivalEffect();
        }
        // zhujiemian.current is used later by the page-switch handlers, so the guide and the
        // friend sync wait one end of frame at a time until it exists.
        while (zhujiemian.current == null)
        {
            yield return new WaitForEndOfFrame();
        }
        this.Guide();
        this.StartCoroutine(this.GetFriend());
        if (GM.current.playerClub.level >= 3)
        {
            this.StartCoroutine(this.GetIdentityBindingState());
        }
        yield break;
    }

    /// <summary>
    /// Hides every element of the matchup display (ball icons, the ss image, the attack dot, both
    /// team buttons and their shadows) so that loadInfo can turn on only what applies.
    /// </summary>
    private void closeTeamAB()
    {
        ballImage_.gameObject.SetActive(false);
        ballImage_di.gameObject.SetActive(false);
        ss.gameObject.SetActive(false);
        redImage.gameObject.SetActive(false);
        teamABtn_.gameObject.SetActive(false);
        teamBBtn_.gameObject.SetActive(false);
        teamAYin_.gameObject.SetActive(false);
        teamBYin_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fetches the friend list and stores it through syncToMemory. Nothing on this page reads the
    /// result directly.
    /// </summary>
    private IEnumerator GetFriend()
    {
        GetFriendsWrapper wrapper = new GetFriendsWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        yield break;
    }

    /// <summary>
    /// Starts the sign-up countdown. The deadline is joinBeginTime plus 10 minutes, and mm_ and ss_
    /// take the Minutes and Seconds parts of what remains. For example, join 12:00:00 and server
    /// time 12:07:30 leave 2:30, so mm_ is 2, ss_ is 30 and the timer runs. A remainder of exactly
    /// 3:00 has ss_ 0 and leaves it off, as does any negative remainder.
    /// </summary>
    private void DaoJiShi()
    {
        this.daoqi = GM.current.playerClub.joinBeginTime.AddMinutes(10.0);
        TimeSpan timeSpan = this.daoqi - GM.current.playerClub.serverCurrentTime;
        this.mm_ = timeSpan.Minutes;
        this.ss_ = timeSpan.Seconds;
        if (this.mm_ >= 0 && this.ss_ > 0)
        {
            this.timeStart = true;
        }
        else
        {
            this.timeStart = false;
        }
    }

    /// <summary>
    /// Per-frame polling of shared club state; every step below compares a cached field with
    /// GM.current.playerClub and only acts on a change.
    /// </summary>
    private void Update()
    {
        // waitTime is set to 1.2 by the page-switch handlers and counted down here, clamped so it
        // stops at exactly 0.
        if (this.waitTime > 0f)
        {
            this.waitTime -= Time.deltaTime;
            if (this.waitTime < 0f)
            {
                this.waitTime = 0f;
            }
        }
        // clubname starts as "", so the first frame always writes the name; after that, only
        // renames elsewhere trigger a write.
        if (this.clubname != GM.current.playerClub.name)
        {
            this.clubname = GM.current.playerClub.name;
            this.nameA_.text = GM.current.playerClub.name;
        }
        // Border changes are held back until haveGetWorldRankNumDic is true. borderId_ is updated
        // after changeTeamLogo, which needs the old value to detect the change.
        if (this.borderId_ != GM.current.playerClub.borderId && GM.current.playerClub.haveGetWorldRankNumDic)
        {
            this.changeTeamLogo();
            this.borderId_ = GM.current.playerClub.borderId;
        }
        // badgeId starts at -99, so the first frame reloads the badge through borderAvter_ even
        // though Start already loaded it.
        if (this.badgeId != GM.current.playerClub.badgeId)
        {
            this.badgeId = GM.current.playerClub.badgeId;
            this.borderAvter_.load(GM.current.playerClub.badgeId, MatchType.None, false, false, true);
        }
        // Turns on the guide effect while needGuide(2603) is true and needGuide(5144) is false, at
        // level 3 and above, unless chat is open.
        if (GM.current.playerClub.needGuide(2603) && !GM.current.playerClub.needGuide(5144) && GM.current.playerClub.level > 2 && GuideFX != null)
        {
            if (!GuideFX.gameObject.activeSelf && !GM.current.playerClub.isOpenChat)
            {
                GuideFX.SetActive(true);
            }
        }
        // Turns the guide effect off again once needGuide(5144) is true, needGuide(5152) is false
        // and isLeagueSign is 4.
        if (GM.current.playerClub.level > 2 && GM.current.playerClub.needGuide(5144) && !GM.current.playerClub.needGuide(5152) && GM.current.playerClub.isLeagueSign == 4 && GuideFX != null && GuideFX.gameObject.activeSelf)
        {
            GuideFX.SetActive(false);
        }
        // The match-page button effect shows from level 3 up once needGuide(5152) is false, and
        // the next block hides it while needGuide(5152) is true.
        if (GM.current.playerClub.level > 2 && !GM.current.playerClub.needGuide(5152) && matchPageButtonFx_ != null)
        {
            if (!matchPageButtonFx_.gameObject.activeSelf)
            {
                matchPageButtonFx_.SetActive(true);
            }
        }
        if (GM.current.playerClub.needGuide(5152) && matchPageButtonFx_ != null && matchPageButtonFx_.gameObject.activeSelf)
        {
            matchPageButtonFx_.SetActive(false);
        }
        // Reloads league info once when isLeagueSign drops to 0 while no countdown is running.
        // b_isLeagueSign_ latches it, and leagueSwitchBoard clears the latch for states 1 and 2 so
        // a later return to 0 reloads again.
        if (GM.current.playerClub.isLeagueSign == 0 && !this.b_isLeagueSign_ && !this.timeStart)
        {
            this.b_isLeagueSign_ = true;
            if (GM.current.playerClub.level >= 3)
            {
                this.StartCoroutine(this.loadInfo());
            }
        }
        // Chat being open hides the guide effect every frame, overriding the enabling block above
        // on that frame.
        if (GM.current.playerClub.isOpenChat)
        {
            GuideFX.SetActive(false);
        }
        // Counts the DaoJiShi countdown down once per accumulated second. Seconds go down first;
        // at 0 seconds a minute is borrowed and seconds reset to 59. When both reach 0 the timer
        // stops and IELeague(true) refreshes the sign-up state and opens the matching board. For
        // example, mm_ 1 and ss_ 0 become 0 and 59 on the next tick.
        if (this.timeStart)
        {
            this.elapsedAskTime_ += Time.deltaTime;
            if (this.elapsedAskTime_ > 1f)
            {
                this.elapsedAskTime_ = 0f;
                if (this.ss_ <= 0)
                {
                    if (this.mm_ <= 0)
                    {
                        this.timeStart = false;
                        if (GM.current.playerClub.level >= 3)
                        {
                            this.StartCoroutine(this.IELeague(true));
                        }
                    }
                    else
                    {
                        this.mm_--;
                        this.ss_ = 59;
                    }
                }
                else
                {
                    this.ss_--;
                }
            }
        }
        // Re-arms isClick 0.7 seconds after myTeamPageButton_click cleared it. This block uses the
        // same elapsedAskTime_ accumulator as the countdown above and resets it when it fires.
        if (!this.isClick)
        {
            this.elapsedAskTime_ += Time.deltaTime;
            if (this.elapsedAskTime_ > 0.7f)
            {
                this.isClick = true;
                this.elapsedAskTime_ = 0f;
            }
        }
        // Swipe handling runs last, after all state syncing for the frame.
        this.Drag();
    }

    /// <summary>
    /// Replaces the left club border with the prefab for the current borderId. The old instance is
    /// destroyed first, and borderAvter_ is re-fetched from the new one so later badge reloads in
    /// Update target it. Callers update borderId_ themselves; here it is only compared.
    /// </summary>
    public void changeTeamLogo()
    {
        if (GM.current.playerClub.borderId != this.borderId_)
        {
            UnityEngine.Object.Destroy(this.clubBorderA_);
            string resourcesPath = "Prefabs/Border/" + GM.current.playerClub.borderId;
            GameObject original = ZalsaRexManager.loadAsset<GameObject>(resourcesPath);
            this.clubBorderA_ = UnityEngine.Object.Instantiate<GameObject>(original);
            this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);
            this.borderAvter_ = this.clubBorderA_.GetComponent<BorderAvter>();
            this.borderAvter_.load(GM.current.playerClub.badgeId, MatchType.None, false, false, true);
            this.borderAvter_.loadWorldRank(-99, -99);
        }
    }

    /// <summary>
    /// Closes any LeftToMain and RightToMain panels under the same parent, then shows the
    /// GuideStep2_601 board when needGuide(2504) is true and needGuide(2601) is false.
    /// </summary>
    public void Guide()
    {
        LeftToMain componentInChildren = base.transform.parent.GetComponentInChildren<LeftToMain>();
        if (componentInChildren != null)
        {
            componentInChildren.transform.CCClose(true);
        }
        RightToMain componentInChildren2 = base.transform.parent.GetComponentInChildren<RightToMain>();
        if (componentInChildren2 != null)
        {
            componentInChildren2.transform.CCClose(true);
        }
        if (GM.current.playerClub.needGuide(2504) && !GM.current.playerClub.needGuide(2601))
        {
            CMM.current.ui.show<GuideStep2_601>();
        }
    }

    /// <summary>
    /// Runs on every activation, including the first, before Start. The cross-world rank is
    /// re-requested when more than 30 minutes of local time have passed since lastRequestTime;
    /// otherwise the flag Update waits on is set at once.
    /// </summary>
    private void OnEnable()
    {
        if (System.DateTime.Now > GM.current.playerClub.lastRequestTime.AddMinutes(30))
        {
            StartCoroutine(LoadCrossWorldRank());
        }
        else
        {
            GM.current.playerClub.haveGetWorldRankNumDic = true;
        }

        refreshTip();

        // Hides the match-page button effect on re-entry while needGuide(5152) is true and
        // isLeagueSign is 4.
        if (GM.current.playerClub.level > 2 && GM.current.playerClub.needGuide(5152) && GM.current.playerClub.isLeagueSign == 4 && matchPageButtonFx_ != null && matchPageButtonFx_.gameObject.activeSelf)
        {
            matchPageButtonFx_.SetActive(false);
        }
    }

    /// <summary>
    /// Public so other pages can refresh the red dots and activity icons. The fetter count is only
    /// sent when it is positive and differs from the last value sent.
    /// </summary>
    public void refreshTip()
    {
        StartCoroutine(activeTip());
        StartCoroutine(redImageTip());
        if (GM.current.playerClub.fatterNumber > 0 && GM.current.playerClub.fatterNumberOld != GM.current.playerClub.fatterNumber)
        {
            StartCoroutine(SendOpenedFetterNumber());
        }
    }

    /// <summary>
    /// fatterNumberOld is updated even when the sync reports a server error, because no error check
    /// follows the yield.
    /// </summary>
    private IEnumerator SendOpenedFetterNumber()
    {
        OpenedFetterNumber wrapper = new OpenedFetterNumber();
        wrapper.fetterNumber = GM.current.playerClub.fatterNumber;
        yield return this.StartCoroutine(wrapper.sync());
        GM.current.playerClub.fatterNumberOld = GM.current.playerClub.fatterNumber;
    }

    /// <summary>
    /// Loads champion data once per session; haveLoadChampion skips the request on later entries.
    /// GetBorderId is called for the player's own border after the data is stored, and its return
    /// value is discarded.
    /// </summary>
    private IEnumerator IEGetAllKindsOfChampions()
    {
        if (!GM.current.playerClub.haveLoadChampion)
        {
            GetAllKindsOfChampionsWrapper wrapper = new GetAllKindsOfChampionsWrapper();
            yield return this.StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                yield break;
            }
            wrapper.syncToMemory();
            GM.current.playerClub.haveLoadChampion = true;
            GM.current.playerClub.GetBorderId(GM.current.playerClub.borderId, GM.current.playerClub.id);
            wrapper = null;
        }

        yield return null;
    }

    private IEnumerator LoadCrossWorldRank()
    {
        GetCrossWorldRank wrapper = new GetCrossWorldRank();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        yield break;
    }

    /// <summary>
    /// Shows the champion board with the society league title when the server reports isChampion
    /// equal to 1.
    /// </summary>
    private IEnumerator GetSocietyMatchChampion()
    {
        GetSocietyMatchChampionWrapper wrapper = new GetSocietyMatchChampionWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.isChampion == 1)
        {
            CMM.current.ui.show<CupMatchWinBorad>().loadSocietyData("公会联赛");
        }
        yield break;
    }

    /// <summary>
    /// Shows the phone binding board only when the phone is unbound, the feature is open and
    /// bindCount is 0.
    /// </summary>
    private IEnumerator GetBindingState()
    {
        GetBindingStateWrapper wrapper = new GetBindingStateWrapper();
        wrapper.accountId = CMM.current.user.accountId;
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.isBindPhone == 0 && wrapper.isOpneBindPhone == 1 && wrapper.bindCount == 0)
        {
            CMM.current.ui.show<PhoneBindingBoard>();
        }
        yield break;
    }

    /// <summary>
    /// Called from Start only at level 3 and above. It shows the identity board when binding is
    /// open and not yet done.
    /// </summary>
    private IEnumerator GetIdentityBindingState()
    {
        GetBindingIdentityStateWrapper wrapper = new GetBindingIdentityStateWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.isOpneBindIdentity == 1 && wrapper.isBindIdentity == 0)
        {
            CMM.current.ui.show<IdentityBindingBoard>();
        }
        yield break;
    }

    /// <summary>
    /// Refreshes the pay-activity icons from the server, then shows one cup champion board per
    /// entry. The boards are placed at sibling index 9 and spaced one frame apart.
    /// </summary>
    private IEnumerator activeTip()
    {
        getPayActivityStateWrapper wrapper = new getPayActivityStateWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // When the golden-card flag is off, the card button inside firstDraw_ is hidden as well as
        // the whole panel.
        if (CCGlobalVariable.activeGoldenCardUp)
        {
            this.firstDraw_.gameObject.SetActive(true);
            this.firstDraw_.loaddata(wrapper.firstItems[0], wrapper.serverCurrentTime);
        }
        else
        {
            this.firstDraw_.Btn_card.gameObject.SetActive(false);
            this.firstDraw_.gameObject.SetActive(false);
        }
        if (CCGlobalVariable.notifyOneRmbGift)
        {
            this.OneYuanGiftBag_.gameObject.SetActive(true);
            this.OneYuanGiftBag_.loadwrapper();
        }
        if (CCGlobalVariable.notifyOneRmbCheer)
        {
            this.OneYuanCheerBag_.gameObject.SetActive(true);
            this.OneYuanCheerBag_.loadwrapper();
        }
        // Only the leading ten characters of enterGameTimeStr are parsed as Unix seconds, so a
        // longer digit string is cut to its first ten digits. The first-recharge tip shows within
        // 72 hours of that time, measured against server time, above level 2 and when
        // activeThreeRechargeId is 1.
        double timestamp1 = double.Parse(GM.current.playerClub.enterGameTimeStr.Substring(0, 10));
        DateTime date1 = this.ConvertTimestamp(timestamp1);
        if ((GM.current.playerClub.serverCurrentTime - date1).TotalHours <= 72.0 && CCGlobalVariable.activeThreeRechargeId == 1 && GM.current.playerClub.level > 2)
        {
            this.btnShouChong_.activeTip();
        }
        if (wrapper.notifyCupMatchChampion != null && wrapper.notifyCupMatchChampion.Length > 0)
        {
            for (int i = 0; i < wrapper.notifyCupMatchChampion.Length; i++)
            {
                CupMatchChampion champion = wrapper.notifyCupMatchChampion[i];
                CupMatchWinBorad board = CMM.current.ui.show<CupMatchWinBorad>();
                board.loadData(champion.cupMatchName);
                board.transform.SetSiblingIndex(9);
                yield return new WaitForEndOfFrame();
            }
        }
        yield break;
    }

    /// <summary>
    /// Converts Unix seconds to local time. The epoch DateTime has unspecified kind, which
    /// ToLocalTime treats as UTC.
    /// </summary>
    private DateTime ConvertTimestamp(double timestamp)
    {
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        DateTime dt2 = dt.AddSeconds(timestamp);
        return dt2.ToLocalTime();
    }

    /// <summary>
    /// Decides whether any secretary or boy outfit is new by looking for server-owned ids that are
    /// missing from the comma-separated id lists saved on disk. For example, saved "1,2,3" against
    /// owned [1, 4] finds 4 missing and sets the flag. An empty saved string counts as nothing new,
    /// not as everything new. It ends by redrawing the red dots.
    /// </summary>
    private IEnumerator redImageTip()
    {
        RedPointNotifyWrapper wrapper = new RedPointNotifyWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // Both flags are reset before the checks so that a result from an earlier run cannot
        // linger.
        CCGlobalVariable.hasNewGirlCloths_ = false;
        CCGlobalVariable.hasNewBoyCloths_ = false;
        int[] secCloth = GM.current.playerClub.secretaryCloths;
        SecretaryFashionCloth[] secFashion = GM.current.playerClub.secretaryFashionCloths;
        int[] boyCloth = GM.current.playerClub.cloths;
        // The disk record is keyed by channel, area and account, so each account on each server
        // keeps its own record.
        UserLocalDiskData diskData = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_" + "UserLocalDiskData");
        if (diskData == null)
        {
            CCGlobalVariable.hasNewGirlCloths_ = false;
            CCGlobalVariable.hasNewBoyCloths_ = false;
        }
        else
        {
            if (diskData.localSecretaryCloths == "")
            {
                CCGlobalVariable.hasNewGirlCloths_ = false;
            }
            else
            {
                string[] localCloth = diskData.localSecretaryCloths.Split(',');
                for (int i = 0; i < secCloth.Length; i++)
                {
                    int item = secCloth[i];
                    bool hasExist = false;
                    for (int j = 0; j < localCloth.Length; j++)
                    {
                        if (localCloth[j].Equals(item.ToString()))
                        {
                            hasExist = true;
                            break;
                        }
                    }
                    if (!hasExist)
                    {
                        CCGlobalVariable.hasNewGirlCloths_ = true;
                        break;
                    }
                }
            }
            // Fashion outfits are only checked when the regular secretary outfits found nothing
            // new, since one hit already sets the same flag.
            if (!CCGlobalVariable.hasNewGirlCloths_)
            {
                if (diskData.localSecretaryFashionCloths == "")
                {
                    CCGlobalVariable.hasNewGirlCloths_ = false;
                }
                else if (secFashion != null)
                {
                    string[] localFashion = diskData.localSecretaryFashionCloths.Split(',');
                    for (int k = 0; k < secFashion.Length; k++)
                    {
                        SecretaryFashionCloth cloth = secFashion[k];
                        bool hasExist = false;
                        for (int l = 0; l < localFashion.Length; l++)
                        {
                            if (localFashion[l].Equals(cloth.id.ToString()))
                            {
                                hasExist = true;
                                break;
                            }
                        }
                        if (!hasExist)
                        {
                            CCGlobalVariable.hasNewGirlCloths_ = true;
                            break;
                        }
                    }
                }
            }
            if (diskData.localSecretaryBoyCloths == "")
            {
                CCGlobalVariable.hasNewBoyCloths_ = false;
            }
            else
            {
                string[] localCloth = diskData.localSecretaryBoyCloths.Split(',');
                for (int i = 0; i < boyCloth.Length; i++)
                {
                    int item = boyCloth[i];
                    bool hasExist = false;
                    for (int j = 0; j < localCloth.Length; j++)
                    {
                        if (localCloth[j].Equals(item.ToString()))
                        {
                            hasExist = true;
                            break;
                        }
                    }
                    if (!hasExist)
                    {
                        CCGlobalVariable.hasNewBoyCloths_ = true;
                        break;
                    }
                }
            }
        }

        this.rushRedImage();
        yield break;
    }

    /// <summary>
    /// Recomputes the three page red dots from club level, guide progress and the global notify
    /// flags. goMatchRedImage_ is only ever turned on here, never hidden.
    /// </summary>
    private void rushRedImage()
    {
        // The last if/else in this method sets leagueRedImage_ on every run, so its outcome is
        // what stays visible. This block's lasting effect is clearing taskLeagueMatch.
        if (GM.current.playerClub.level >= 3 && GM.current.playerClub.taskLeagueMatch && !GM.current.playerClub.isOpenChat && GuideFX != null)
        {
            GM.current.playerClub.taskLeagueMatch = false;
            leagueRedImage_.gameObject.SetActive(true);
        }
        if (GM.current.playerClub.level >= 8 && !GM.current.playerClub.needGuide(801))
        {
            goMatchRedImage_.gameObject.SetActive(true);
        }
        if (GM.current.playerClub.level >= 12 && !GM.current.playerClub.needGuide(1001))
        {
            goMatchRedImage_.gameObject.SetActive(true);
        }
        if (GM.current.playerClub.level >= 6 && !GM.current.playerClub.needGuide(901))
        {
            goMatchRedImage_.gameObject.SetActive(true);
        }
        if (CCGlobalVariable.notifyGoldMatch || CCGlobalVariable.notifyArenaAttack || CCGlobalVariable.notifyTopspeedMatch || CCGlobalVariable.notifyCupMatch || CCGlobalVariable.notifyPKMatch)
        {
            goMatchRedImage_.gameObject.SetActive(true);
        }
        // The team dot also shows while isFinishAllBallers_ is false.
        if (CCGlobalVariable.notifyFormation || !CCGlobalVariable.isFinishAllBallers_ || CCGlobalVariable.hasNewGirlCloths_)
        {
            goMyTeamRedImage_.gameObject.SetActive(true);
        }
        else
        {
            goMyTeamRedImage_.gameObject.SetActive(false);
        }
        if (CCGlobalVariable.notifyLeagueMatch)
        {
            leagueRedImage_.gameObject.SetActive(true);
        }
        else
        {
            leagueRedImage_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws the league matchup. isLeagueSign 4 first restarts the countdown. When signed up, it
    /// fetches league data, keeps matchCount_ for the opponent lineup request, and sets the flag
    /// and ball icon from leagueMatchLevel. The opponent side is only shown when isOpenMatch and
    /// endLeagueCount are both 1.
    /// </summary>
    private IEnumerator loadInfo()
    {
        if (GM.current.playerClub.isLeagueSign == 4)
        {
            this.DaoJiShi();
        }
        if (GM.current.playerClub.isLeagueMatchSign)
        {
            LeagueWrapper wrapper = new LeagueWrapper();
            yield return this.StartCoroutine(wrapper.sync());
            if (wrapper.hasServerError)
            {
                yield break;
            }
            // matchCount_ is read from the wrapper before syncToMemory; lineupBClickValue later
            // sends it as the current round.
            this.matchCount_ = wrapper.matchCount;
            wrapper.syncToMemory();
            if (wrapper.notifyBeAttack > 1)
            {
                this.redImage.gameObject.SetActive(true);
            }
            // The flag sprite index is leagueMatchLevel + 1, so level 0 uses flag 1, which is the
            // same sprite Start shows below level 3.
            this.leagueChineseNameImage_.sprite = CMM.current.ui.createSprite<LeagueFlag>(GM.current.playerClub.leagueMatchLevel + 1);
            // Levels 1 to 5 show the ball with its animator state from Anim, for example level 3
            // plays "level_C"; level 6 and above shows the ss image instead.
            if (GM.current.playerClub.leagueMatchLevel < 6)
            {
                this.ballImage_.sprite = CMM.current.ui.createSprite<LeagueIcon>(GM.current.playerClub.leagueMatchLevel);
                this.ballImage_.gameObject.GetComponent<Animator>().Play(this.Anim[GM.current.playerClub.leagueMatchLevel - 1]);
                this.ballImage_di.sprite = CMM.current.ui.createSprite<LeagueIcon>(GM.current.playerClub.leagueMatchLevel);
                this.ss.gameObject.SetActive(false);
                this.ballImage_.gameObject.SetActive(true);
                this.ballImage_di.gameObject.SetActive(true);
            }
            else
            {
                this.ballImage_.gameObject.SetActive(false);
                this.ballImage_di.gameObject.SetActive(false);
                this.ss.gameObject.SetActive(true);
            }
            if (wrapper.isOpenMatch == 1 && wrapper.endLeagueCount == 1)
            {
                this.teamABtn_.gameObject.SetActive(true);
                this.teamBBtn_.gameObject.SetActive(true);
                this.teamAYin_.gameObject.SetActive(true);
                this.teamBYin_.gameObject.SetActive(true);
                // The previous opponent border is destroyed first, so repeated calls replace it
                // instead of stacking instances under clubBorderTransB_.
                if (this.clubBorderB_ != null)
                {
                    UnityEngine.Object.Destroy(this.clubBorderB_);
                }
                this.leagueClub = GM.current.playerClub.leagueClub;
                this.nameB_.text = (this.leagueClub.clubName);
                // The opponent's border prefab id comes from GetBorderId, taking the opponent's
                // stored border and club id.
                GameObject original = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(this.leagueClub.borderId, this.leagueClub.id));
                this.clubBorderB_ = UnityEngine.Object.Instantiate<GameObject>(original);
                this.clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
                BorderAvter avter = this.clubBorderB_.GetComponent<BorderAvter>();
                avter.load(this.leagueClub.badgeId, MatchType.None, false, false, true);
                avter.loadWorldRank(this.leagueClub.id, -99);
            }
        }
        else
        {
            // Clubs not signed up for the league get flag sprite 999.
            this.leagueChineseNameImage_.sprite = CMM.current.ui.createSprite<LeagueFlag>(999);
        }
        yield break;
    }

    /// <summary>
    /// Refreshes the sign-up state. Only when isLoadBoard is true does it go on to open the board
    /// that matches the state, which is the case from startClick and when the countdown runs out.
    /// </summary>
    private IEnumerator IELeague(bool isLoadBoard)
    {
        GetLeagueMatchSignWrapper wrapper = new GetLeagueMatchSignWrapper();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (isLoadBoard)
        {
            this.leagueSwitchBoard();
        }
        yield break;
    }

    /// <summary>
    /// Chooses a board by isLeagueSign. 0 reloads info and shows the notice board or, when
    /// needGuide(5144) is true, the race table. 1 and 2 show a fixed message and clear the reload
    /// latch. Every other value, including 4, opens the sign-up board.
    /// </summary>
    private void leagueSwitchBoard()
    {
        switch (GM.current.playerClub.isLeagueSign)
        {
            case 0:
                if (!GM.current.playerClub.needGuide(5144))
                {
                    this.StartCoroutine(this.loadInfo());
                    CMM.current.ui.show<LeagueSignUpNoticeBoard>();
                }
                else
                {
                    this.StartCoroutine(this.loadInfo());
                    CMM.current.ui.show<leagueRaceTableBoard>();
                }
                break;
            case 1:
                CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛正在结算");
                this.b_isLeagueSign_ = false;
                break;
            case 2:
                CMM.current.ui.show<ConfirmSingleBoard>("Prefabs/UI/DynamicReading/", "联赛将在05：00开启！");
                this.b_isLeagueSign_ = false;
                break;
            default:
                CMM.current.ui.show<LeagueSignUpBoard>();
                break;
        }
    }

    /// <summary>
    /// Does nothing unless needGuide(204) is true. Level 3 and above goes through IELeague(true);
    /// lower levels open the young cup board after resetting the last shown board.
    /// </summary>
    private void startClick()
    {
        if (GM.current.playerClub.needGuide(204))
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            if (GM.current.playerClub.level >= 3)
            {
                base.StartCoroutine(this.IELeague(true));
            }
            else
            {
                GM.current.resetLastShowBoard();
                CMM.current.ui.showScale<YoungCupMatchBoard>();
            }
        }
    }

    /// <summary>
    /// Maps English day names, as produced by DayOfWeek.ToString, to 1 for Monday through 7 for
    /// Sunday; any other string returns 0.
    /// </summary>
    private int getWeekDay(string day)
    {
        int weekday = 0;

        switch (day)
        {
            case "Monday": weekday = 1; break;
            case "Tuesday": weekday = 2; break;
            case "Wednesday": weekday = 3; break;
            case "Thursday": weekday = 4; break;
            case "Friday": weekday = 5; break;
            case "Saturday": weekday = 6; break;
            case "Sunday": weekday = 7; break;
        }
        return weekday;
    }

    /// <summary>
    /// Below level 3 there is no league opponent, so a localized message shows for 1.5 seconds
    /// instead of a request.
    /// </summary>
    private void showClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (GM.current.playerClub.level < 3)
        {
            CMM.current.ui.showSingletonMessage(l.localize("目前暂无对手信息"), 1.5f);
            return;
        }
        StartCoroutine(lineupBClickValue());
    }

    /// <summary>
    /// Requests the opponent's lineup for round matchCount_ as a home match. It builds an ArenaClub
    /// that mixes server lineup data with the name, border and badge cached in
    /// playerClub.leagueClub. For robot opponents the honor room on the share board is closed.
    /// </summary>
    private IEnumerator lineupBClickValue()
    {
        getLeagueEnemyCardInfoWrapper wrapper = new getLeagueEnemyCardInfoWrapper();
        wrapper.nCurRound = this.matchCount_;
        wrapper.bIsHome = (LeagueState.Home);
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        ArenaClub club = new ArenaClub();
        club.id = (wrapper.clubData.id);
        club.borderId = GM.current.playerClub.leagueClub.borderId;
        club.clubName = (GM.current.playerClub.leagueClub.clubName);
        club.badgeId = (GM.current.playerClub.leagueClub.badgeId);
        club.commonAttribute = (wrapper.clubData.commonAttribute);
        club.tmpTotalCardList = (wrapper.clubData.tmpTotalCardList);
        club.lineup = (wrapper.clubData.lineup);
        club.lineupGuest = (wrapper.clubData.lineupGuest);
        club.lineupGuestCards = (wrapper.clubData.lineupGuestCards);
        club.lineupCards = (wrapper.clubData.lineupCards);
        club.clubAreaId = wrapper.clubData.areaId;
        Card[] cards = wrapper.clubData.lineupCards;
        ShareBoard board = CMM.current.ui.show<ShareBoard>();
        board.loadData(club, cards);
        if (wrapper.clubData.isRobot == 1)
        {
            board.closeHonorRoom();
        }
        yield break;
    }

    private void showClickSelf()
    {
        StartCoroutine(lineupClickValue());
    }

    /// <summary>
    /// Sums each card's ability for the current formation at its lineup index and multiplies by 7.
    /// For example, abilities 10, 20 and 30 give 60 × 7 = 420; an empty array gives 0.
    /// </summary>
    private int getLineupCardsAbillity(Card[] cards)
    {
        return cards.Select((a, i) => a.getAbilityValueByFormation(GM.current.playerClub.lineup.formation, i)).Sum() * 7;
    }

    /// <summary>
    /// Fetches the player's own club by id and shows it on the share board, with identity fields
    /// taken from GM.current.playerClub and the lineup from the server.
    /// </summary>
    private IEnumerator lineupClickValue()
    {
        GetSocietyClubInfoByIdWrapper wrapper = new GetSocietyClubInfoByIdWrapper();
        wrapper.societyClubId = GM.current.playerClub.id;
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        ArenaClub club = new ArenaClub();
        club.id = GM.current.playerClub.id;
        club.borderId = GM.current.playerClub.borderId;
        club.clubName = GM.current.playerClub.name;
        club.badgeId = GM.current.playerClub.badgeId;
        club.commonAttribute = wrapper.commonAttribute;
        club.tmpTotalCardList = wrapper.tmpTotalCardList;
        club.lineup = wrapper.lineup;
        club.captainCardId = wrapper.lineup.captainCardId;
        club.lineupGuest = wrapper.lineupGuest;
        club.lineupGuestCards = wrapper.lineupGuestCards;
        club.lineupCards = wrapper.lineupCards;
        club.clubAreaId = CMM.current.user.areaId;
        CMM.current.ui.show<ShareBoard>().loadData(club, wrapper.lineupCards);
        yield return new WaitForEndOfFrame();
        yield break;
    }

    /// <summary>
    /// Slides to the team page. Both flags must be set: isClick is cleared here and re-armed by
    /// Update 0.7 seconds later, which keeps a second tap or swipe from replaying the slide.
    /// canClick is restored before returning, so it only blocks a nested call made while this
    /// method runs.
    /// </summary>
    private void myTeamPageButton_click()
    {
        if (!this.canClick)
        {
            return;
        }
        this.canClick = false;
        if (this.isClick)
        {
            this.isClick = false;
            GM.current.playerClub.pageState = PageState.myteam;
            this.animator_.Play("LeagueMatchPageToRight");
            this.myTeamPage_.gameObject.SetActive(true);
            this.myTeamPage_.Guide();
            this.myTeamPage_.animator_.enabled = true;
            this.myTeamPage_.animator_.Play("MyTeamPageToRight");
            // The match page's animator is stopped and the page snapped to its stored position, so
            // the page not being shown does not stay offset from an earlier slide.
            this.matchPage_.animator_.enabled = false;
            this.matchPage_.transform.position = this.matchPageTrans;
            this.waitTime = 1.2f;
            this.myTeamPage_.MaskClose();
            // girlPosion is set to Main for the loadData call with assistant memo 10003 and
            // changed to Left afterwards. FirstOrDefault yields null if no memo has that id.
            zhujiemian.current.play3DAnimator(2);
            GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;
            AssistantMemo assistantMemo = this.assistantMemos_.FirstOrDefault((AssistantMemo a) => a.id == 10003);
            zhujiemian.current.loadData(assistantMemo);
            GM.current.playerClub.girlPosion = AssistantMemoPosition.Left;
        }
        this.canClick = true;
    }

    /// <summary>
    /// Slides to the match page. It mirrors myTeamPageButton_click but does not check or clear
    /// isClick, so it is guarded only by canClick.
    /// </summary>
    private void matchPageButton_click()
    {
        if (!this.canClick)
        {
            return;
        }
        this.canClick = false;
        GM.current.playerClub.pageState = PageState.match;
        this.animator_.Play("LeagueMatchPageToLeft");
        this.matchPage_.gameObject.SetActive(true);
        this.matchPage_.Guide();
        this.matchPage_.animator_.enabled = true;
        this.matchPage_.animator_.Play("MatchPageToLeft");
        this.myTeamPage_.animator_.enabled = false;
        // The team page is reset to its stored position.
        this.myTeamPage_.transform.position = this.myTeamPageTrans;
        this.waitTime = 1.2f;
        this.matchPage_.MaskClose();
        // Uses 3D animator 3 and assistant memo 10001, and leaves girlPosion at Right once
        // loadData has run.
        zhujiemian.current.play3DAnimator(3);
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Main;
        AssistantMemo assistantMemo = this.assistantMemos_.FirstOrDefault((AssistantMemo a) => a.id == 10001);
        zhujiemian.current.loadData(assistantMemo);
        GM.current.playerClub.girlPosion = AssistantMemoPosition.Right;
        this.canClick = true;
    }

    /// <summary>
    /// Shows the assistant's memo text together with its companion object; isShow3DText hides both
    /// as a pair.
    /// </summary>
    public void load3DText(AssistantMemo assistantMemo)
    {
        this.role3DText_.text = assistantMemo.memo;
        this.role3DText_.gameObject.SetActive(true);
        this.role3DText_1.gameObject.SetActive(true);
    }

    public void isShow3DText()
    {
        if (this.role3DText_.gameObject.activeSelf)
        {
            this.role3DText_.gameObject.SetActive(false);
            this.role3DText_1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counter that alternates the two scout lines in load3DBuyCardText; it only advances when the
    /// free-signing notice is not shown.
    /// </summary>
    private int temp = 0;

    /// <summary>
    /// When notifyDrawCard is set, the free-signing line is shown every time. Otherwise even counts
    /// show the first rich-text line and odd counts the second.
    /// </summary>
    public void load3DBuyCardText()
    {
        string str;
        if (CCGlobalVariable.notifyDrawCard)
        {
            str = "现在可以免费签约球员,快来看看.";
        }
        else
        {
            if (temp % 2 == 0)
            {
                str = "我能帮你<color=red>找到好的球员</color>!";
            }
            else
            {
                str = "我是<color=red>球探</color>!";
            }
            temp++;
        }
        this.text3D_.text = str;
        this.text3D_.gameObject.SetActive(true);
        this.text3D_1.gameObject.SetActive(true);
    }

    public void isShow3DBuyCardText()
    {
        if (this.text3D_.gameObject.activeSelf)
        {
            this.text3D_.gameObject.SetActive(false);
            this.text3D_1.gameObject.SetActive(false);
        }
    }

    private void PlayMusic()
    {
    }

    /// <summary>
    /// Turns a horizontal mouse or touch drag of more than 50 screen pixels into a page change,
    /// starting at level 4. Dragging right goes from league to team, or from match back to league;
    /// dragging left goes from league to match, or from team back to league. For example, a press
    /// at x 100 and release at x 180 is +80, which is a right drag.
    /// </summary>
    private void Drag()
    {
        if (GM.current.playerClub.level < 4)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The start point is only set on press, so a release is measured against the most
            // recent press.
            pointStart_ = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x - pointStart_.x > 50)
            {
                if (GM.current.playerClub.pageState == PageState.league)
                {
                    myTeamPageButton_click();
                }
                else if (GM.current.playerClub.pageState == PageState.match)
                {
                    matchPage_.leaguePageButton_click();
                }
            }
            if (Input.mousePosition.x - pointStart_.x < -50)
            {
                if (GM.current.playerClub.pageState == PageState.league)
                {
                    matchPageButton_click();
                }
                else if (GM.current.playerClub.pageState == PageState.myteam)
                {
                    myTeamPage_.leaguePageButton_click();
                }

            }
        }
    }

    /// <summary>
    /// Current league round from loadInfo, sent with the opponent lineup request; it stays 0 until
    /// a league sync succeeds.
    /// </summary>
    private int matchCount_;

    private Vector3 pointStart_;

    private MyTeamPage myTeamPage_;

    private MatchPage matchPage_;

    private AssistantMemo[] assistantMemos_;

    /// <summary>
    /// Debounce for myTeamPageButton_click, cleared on use and re-armed in Update after 0.7
    /// seconds.
    /// </summary>
    private bool isClick = true;

    private bool canClick = true;

    private string clubname = "";

    /// <summary>
    /// -99 starts this cache and borderId_ different from any real id, so the first matching checks
    /// in Update always see a change.
    /// </summary>
    private int badgeId = -99;

    private int borderId_ = -99;

    private DateTime daoqi;

    /// <summary>
    /// Minutes and seconds left on the sign-up countdown, set by DaoJiShi and counted down in
    /// Update while timeStart is true.
    /// </summary>
    private int mm_;

    private int ss_;

    private bool timeStart;

    /// <summary>
    /// Shared by the countdown tick and the isClick re-arm in Update; each resets it when its own
    /// threshold fires.
    /// </summary>
    private float elapsedAskTime_;

    public float waitTime;

    private BorderAvter borderAvter_;

    private Vector3 myTeamPageTrans = new Vector3();

    private Vector3 matchPageTrans = new Vector3();

    /// <summary>
    /// Latch so that isLeagueSign 0 triggers only one loadInfo from Update; cleared in
    /// leagueSwitchBoard for states 1 and 2.
    /// </summary>
    private bool b_isLeagueSign_;

    private CupMatchSmall cupMatchSmall_;
}
