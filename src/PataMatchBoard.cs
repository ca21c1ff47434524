/*
 * Shows a tower contest board with two scrolling lists. LoadData fetches contest info, fills the
 * rank, strength, time-left and attempts texts, and builds one reward cell per layer, topmost
 * layer first. IErefresh fetches battle reports and lists them newest first. The refresh button
 * reruns both loads and locks itself for 15 seconds through a countdown coroutine that shares the
 * Seconds field, while the add button confirms the diamond cost before buying extra attempts.
 * Server results land in GM.current.playerClub, so each request's syncToMemory must run before
 * those fields are read.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using System.Collections;
using System;

public class PataMatchBoard : CCMaskBehaviour {
    /// <summary>
    /// Awake sets this to the first board; any later duplicate removes its own component.
    /// </summary>
    protected static PataMatchBoard instance;
    [SerializeField]
    protected Text HighestNumTxt;        //最高名次
    [SerializeField]
    protected Text CurrentNumTxt;        //当前名次
    [SerializeField]
    protected Text FistCombatNumTxt;    //战力
    [SerializeField]
    protected Text endtime;        //结束时间
    [SerializeField]
    protected Button RuleBtn;           //规则按钮
    [SerializeField]
    protected Text SurplusNumTxt;       //剩余挑战次数
    [SerializeField]
    protected Button UpdateBtn;         //刷新按钮
    [SerializeField]
    protected Button UpdateAddBtn;      //增加
    [SerializeField]
    protected RectTransform ChallengeContent;//挑战奖励
    [SerializeField]
    protected RectTransform WarNewspaperContent;    //战报
    [SerializeField]
    protected Text nullplayer;      //空排名
    [SerializeField]
    protected Text nullnewspaper;   //空战报
    [SerializeField]
    protected Text updatatext;
    [NonSerialized]
    public int lockinfo;
    [SerializeField]
    protected Scrollbar Bar;
    protected AsyncTaskMain taskMain_;
    /// <summary>
    /// Set to DateTime.Now on a refresh click and in starttime; only starttime reads it, to measure
    /// time since qualifyTime.
    /// </summary>
    protected DateTime timp;
    /// <summary>
    /// Remaining refresh lock in seconds, shared by OnUpdateClick, starttime and CountDownTime; 0
    /// means the button is usable again.
    /// </summary>
    protected int Seconds;
    /// <summary>
    /// True on the first load so both data coroutines wait 0.3 s; a refresh click sets it false so
    /// reloads start at once.
    /// </summary>
    protected bool isStart = true;
    public bool isupdate = true;
    /// <summary>
    /// Handle of the running countdown, kept so CountDown can stop it first and two loops never
    /// decrement Seconds together.
    /// </summary>
    private IEnumerator CountDownTime_;
    public static PataMatchBoard Instance {
        get {
            if (null == instance) {
                instance = new PataMatchBoard();
            }
            return instance;
        }
    }
    void Awake() {
        if (null == instance) {
            instance = this;
        }
        if (this != instance) {
            Destroy(this);
        }
        UpdateBtn.onClick.AddListener(OnUpdateClick);
        UpdateAddBtn.onClick.AddListener(OnAddClick);
        RuleBtn.onClick.AddListener(RuleClick);
        lockinfo = 0;
    }
    public void Start() {
        nullplayer.gameObject.SetActive(false);
        nullnewspaper.gameObject.SetActive(false);
        LoadInfo();
        LoadNewspaper();
    }
    public void LoadNewspaper() {
        StartCoroutine(IErefresh());
    }
    public void LoadInfo() {
        StartCoroutine(LoadData());
    }
    //信息获取
    IEnumerator LoadData() {
        // Clears old reward cells before the request so a reload does not stack duplicates; on a
        // server error the list is left empty.
        UIExtend.CCRemoveAllChildren(ChallengeContent);
        GetPataMatchInfo sync = new GetPataMatchInfo();
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError) {
            yield break;
        }
        // Copies the response into playerClub; the rank and attempt texts below read from there,
        // not from sync.
        sync.syncToMemory();
        FistCombatNumTxt.text = sync.strength.ToString();
        CurrentNumTxt.text = GM.current.playerClub.pataRank.ToString();
        HighestNumTxt.text = GM.current.playerClub.pataRankMax.ToString();
        // Only days and hours are shown, e.g. 2 days 5 hours 40 minutes left shows "2天5时".
        TimeSpan timer = sync.endTime - sync.serverCurrentTime;
        endtime.text = string.Format(@"{0}天{1}时", timer.Days, timer.Hours);
        SurplusNumTxt.text = GM.current.playerClub.pataTimes.ToString();
        for (int i = 0; i < sync.totalLayer; i++) {
            PataChallengeCell pataChellengeCell = CMM.current.ui.show<PataChallengeCell>(ChallengeContent);
            // Counts down from the top, so with totalLayer 5 the cells are added for layers 4, 3,
            // 2, 1, 0.
            int layer = sync.totalLayer - i - 1;
            // 2 when the layer's reward flag is nonzero; otherwise 1 if layer + 1 <= pataRank,
            // else 0. With pataRank 3, untaken layer 2 gives 1 and layer 3 gives 0.
            GiftState currState = (GiftState)((sync.layerGotRewards[layer] == 0) ?
                (layer + 1 > GM.current.playerClub.pataRank) ? 0 : 1 :
                2);
            pataChellengeCell.loadData(layer, sync.layerRewardsInfo[layer], currState,
                sync.layerRankRewardsInfo[layer]);
        }
        yield return new WaitForEndOfFrame();
    }

    IEnumerator refresh() {
        if (isStart) {
            yield return new WaitForSeconds(0.3f);
        }
        // Ascending by ranking, each challenger becomes a cell in ChallengeContent, one per frame.
        QualifyChallengersClub[] qualifyChallengers = GM.current.playerClub.qualifyChallengersList.OrderBy((person) => person.ranking).ToArray();
        if (qualifyChallengers.Length < 1) {
            nullplayer.gameObject.SetActive(true);
        }
        for (int i = 0, len = qualifyChallengers.Length; i < len; i++) {
            CMM.current.ui.show<QualifyingChallengeCell>(ChallengeContent).load(qualifyChallengers[i]);
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator IErefresh() {
        if (isStart) {
            yield return new WaitForSeconds(0.3f);
        }
        UIExtend.CCRemoveAllChildren(WarNewspaperContent);
        GM.current.playerClub.pataMeterList = null;
        GetPataMatchResultList matchResultList = new GetPataMatchResultList();
        yield return StartCoroutine(matchResultList.sync());
        if (matchResultList.hasServerError) {
            yield break;
        }
        matchResultList.syncToMemory();
        // An empty array is used as it is; otherwise reports are ordered by ctime, newest first.
        PataMeterClub[] pataMatchResultClubList = GM.current.playerClub.pataMeterList.Length < 1 ? GM.current.playerClub.pataMeterList :
            GM.current.playerClub.pataMeterList.OrderByDescending(person => person.ctime).ToArray();
        if (pataMatchResultClubList.Length < 1) {
            nullnewspaper.gameObject.SetActive(true);
        }
        for (int i = 0, len = pataMatchResultClubList.Length; i < len; i++) {
            CMM.current.ui.show<PataBattleReportCell>(WarNewspaperContent).load(pataMatchResultClubList[i]);
            // Waiting a frame per cell spreads the cell creation over several frames.
            yield return new WaitForEndOfFrame();
        }
        // Runs after every report cell exists, so particle systems in the new cells get the same
        // fixed values.
        SetParticles();
    }
    public void OnUpdateClick() {
        isupdate = true;
        timp = DateTime.Now;
        isStart = false;
        // Start hides both empty-list labels and reruns both loads, now without the 0.3 s delay.
        Start();
        // 15 is the top of the range CountDownTime accepts; a larger value would unlock at once.
        Seconds = 15;
        UpdateBtn.enabled = false;
        updatatext.text = "15s";
        UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        CountDown();
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void OnEnable() {
    }
    void OnDisable() {
    }
    void starttime() {
        timp = DateTime.Now;
        TimeSpan t1 = timp - GM.current.playerClub.qualifyTime;
        // Only hours, minutes and seconds are summed, so a gap of 1 day and 10 seconds counts as
        // 10.
        int count = (int)t1.Hours * 60 * 60 + (int)t1.Minutes * 60 + (int)t1.Seconds;
        // With qualifySeconds 15 and count 6 the button stays locked for 9 more seconds.
        if (count <= GM.current.playerClub.qualifySeconds) {
            Seconds = GM.current.playerClub.qualifySeconds - count;
            UpdateBtn.enabled = false;
            updatatext.text = Seconds + "s";
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else {
            Seconds = 0;
        }
        CountDown();
    }
    void CountDown() {
        if (CountDownTime_ != null) {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }
    IEnumerator CountDownTime() {
        // Decrements before each one-second wait and shows the new value after it: after "15s" the
        // label shows 14 one second later, and so on down to 0.
        while (Seconds > 0 && Seconds <= 15) {
            Seconds--;
            yield return new WaitForSeconds(1);
            updatatext.text = Seconds + "s";
        }
        // Reached when the count hits 0 or Seconds started above 15; either way the button is
        // unlocked and Seconds reset to 0.
        if (Seconds > 15 || Seconds <= 0) {
            UpdateBtn.image.color = new Color(1, 1, 1);
            updatatext.text = "刷新";
            UpdateBtn.enabled = true;
            Seconds = 0;
        }
    }
    void OnAddClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Only the confirm handler checks diamonds, so cancelling costs nothing and a short
        // balance opens the top-up prompt instead of sending a request.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石增加爬塔赛次数吗?"), GM.current.playerClub.pataRefreshCurrency), "").OnConfirm = () => {
            if (GM.current.playerClub.diamond < GM.current.playerClub.pataRefreshCurrency) {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                return;
            }
            StartCoroutine(addClick());
        };
    }
    IEnumerator addClick() {
        BuyPataTimes sync = new BuyPataTimes();
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError) {
            yield break;
        }
        sync.syncToMemory();
        // After a successful purchase only the attempts text is refreshed from playerClub.
        rushSurplusNumTxt();
    }
    public void rushSurplusNumTxt() {
        SurplusNumTxt.text = GM.current.playerClub.pataTimes.ToString();
    }
    void RuleClick() {
        LeagueRule Rule = CMM.current.ui.show<LeagueRule>();
        Rule.load(RuleType.Pata);
        Rule.setTitleText("爬塔赛规则");
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void SetParticles() {
        // Finds the particle helpers under this board, including those inside freshly created
        // report cells.
        SetParticlesSystems[] systems = transform.GetComponentsInChildren<SetParticlesSystems>();
        if (systems != null) {
            for (int i = 0, _i = systems.Length; i < _i; i++) {
                systems[i].loadData(-50.0f, -7.5f, 50.0f, 5.8f);
            }
        }
    }

}
