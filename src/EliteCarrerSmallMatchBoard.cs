/*
 * Unity panel for one elite-career stage: it shows the opponent, the three star conditions, the
 * rewards, the energy cost and the remaining challenge count, and handles buying attempts,
 * starting a match, sweeping once, sweeping every remaining attempt and opening the rank board.
 * loadData must run before Start, because reloadRemainingNum reads the stage id that loadData
 * stores. remainingNums_, star_ and systemSetting_ are filled by loadData and reloadRemainingNum
 * and then read by the click handlers. After a sweep succeeds, the player club's listeners fire
 * and reloadRemainingNum recomputes the counts. Update polls the sweep-item count and, once a
 * match start has been flagged, re-syncs stage data from the server one time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UniLinq;

/// <summary>
/// Works on the stage passed to loadData; most per-stage arrays are indexed by that stage's id - 1.
/// </summary>
public class EliteCarrerSmallMatchBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text totalAbility_;//战力
    [SerializeField]
    protected Image clubAvatar_;//俱乐部头像
    [SerializeField]
    protected Text clubName_;//俱乐部名称
    [SerializeField]
    protected Text clubDescription_;//描述
    [SerializeField]
    protected StarPanel stars_;//星星面板
    [SerializeField]
    protected Text mopupText_;//扫荡券数量
    [SerializeField]
    protected Text energy_;//能量数量
    [SerializeField]
    protected RectTransform outputs_;//奖励物品
    [SerializeField]
    protected RectTransform cleanOut_;//扫荡
    [SerializeField]
    protected RectTransform physical_;//消耗
    [SerializeField]
    protected Text remainingNum_;//剩余次数
    [SerializeField]
    protected Text mopUpMoreText_;//扫荡N次
    [SerializeField]
    protected Button buyButton_;//购买次数
    [SerializeField]
    protected Button startGameButton_;//开始游戏
    [SerializeField]
    protected Button mopUpButton_;//扫荡
    [SerializeField]
    protected Button mopUpManyButton_;//扫荡n次
    [SerializeField]
    protected Text[] starConditions_;//三星条件
    [SerializeField]
    protected Image mapImage_;//地图图标
    [SerializeField]
    protected Button rankBoardButton_;//排行榜
    [SerializeField]
    protected Text selfTotalAbility_;//自己战力
    /// <summary>
    /// Stage currently shown. Its id is 1-based and doubles as the index (id - 1) into the player
    /// club's per-stage arrays and the configured stage list.
    /// </summary>
    private EliteCareerSmall eliteCareerSmall_;

    private int[] eliteBuyTimes_;//购买次数
    private int[] maxChallengeNumber_;//最大挑战次数（存储次数）
    /// <summary>
    /// reloadRemainingNum reads this array as the stage's remaining count, and both sweep
    /// coroutines overwrite it with the server's returned value.
    /// </summary>
    private int[] challengeNumber_;//已使用的挑战次数
    private int limitTimes_;//上限次数
    private int remainingNums_;//剩余次数
    private int buyTimes_;
    private int star_;//星星数量

    private SystemSetting systemSetting_;
    /// <summary>
    /// Re-entry guard for startGame so that repeated clicks send only one match request; every exit
    /// path clears it.
    /// </summary>
    private bool isExe = false;
    /// <summary>
    /// Cleared after the first refresh, so Update re-syncs at most once for each board instance.
    /// </summary>
    bool flagOfRefreshData = true;

    void Start()
    {
        // Needs eliteCareerSmall_ to be set already, so loadData has to be called right after the
        // board is shown.
        reloadRemainingNum();
        // Any invokeEventListeners on the player club, such as the one after a sweep, now
        // recomputes the counts. OnDestroy removes this listener.
        GM.current.playerClub.addEventListener(reloadRemainingNum);
        buyButton_.onClick.AddListener(Buy);
        startGameButton_.onClick.AddListener(enterGame);
        mopUpButton_.onClick.AddListener(mopupGameClick);
        mopUpManyButton_.onClick.AddListener(mopupGameManyTimesClick);
        rankBoardButton_.onClick.AddListener(rankBoardButton_click);
    }

    void OnDestroy()
    {
        // GM or the club can already be gone during teardown, so the listener is only removed when
        // both still exist.
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(reloadRemainingNum);
        }
        buyButton_.onClick.RemoveListener(Buy);
        startGameButton_.onClick.RemoveListener(enterGame);
        mopUpButton_.onClick.RemoveListener(mopupGameClick);
        mopUpManyButton_.onClick.RemoveListener(mopupGameManyTimesClick);
    }

    void Update()
    {
        // Parses the label back to an int each frame. This relies on the label always holding a
        // plain number, which loadData and this line both write.
        if (System.Convert.ToInt32(mopupText_.text) != GM.current.playerClub.mopupItemCount())
        {
            mopupText_.text = GM.current.playerClub.mopupItemCount().ToString();
        }
        //战役小关结束返回精英赛
        if (GM.current.playerClub.flagOfEliteEnterGame && flagOfRefreshData)
        {
            // The coroutine finishes later. loadData redraws at once with the cached stage, and
            // reloadRemainingNum runs again once the server data arrives.
            StartCoroutine(GetEliteMatchInfo());
            loadData(eliteCareerSmall_);
            flagOfRefreshData = false;
        }
    }
    /// <summary>
    /// 获取精英赛数据
    /// </summary>
    /// <returns></returns>
    IEnumerator GetEliteMatchInfo()
    {
        // Waits one frame end before the request goes out.
        yield return new WaitForEndOfFrame();
        if (GM.current.playerClub != null)
        {
            var m = new EliteCareerMatchInfoWrapper();//通过层级获取数据
            // The same match type 5 that startGame sends.
            m.matchType = 5;
            yield return StartCoroutine(m.sync());
            // On a server error memory is left unchanged, so the counts shown stay as they were.
            if (m.hasServerError) yield break;
            m.syncToMemory();
            // syncToMemory has just replaced the player club arrays that this refresh reads.
            reloadRemainingNum();
        }
    }

    public void reloadRemainingNum()
    {
        // Looks up the configured entry for the current stage so that its limitTimes can serve as
        // the fallback limit.
        var info = CCEntityFactory.createBySource<EliteCareerSmall>()
                                .FirstOrDefault(delegate(EliteCareerSmall a) { return a.id == eliteCareerSmall_.id; });
        limitTimes_ = info.limitTimes;
        challengeNumber_ = GM.current.playerClub.challengeNumber;
        eliteBuyTimes_ = GM.current.playerClub.eliteBuyTimes;
        maxChallengeNumber_ = GM.current.playerClub.maxChallengeNumber;
        // Server per-stage values are used only when all three arrays are non-empty; otherwise the
        // configured limit counts as all remaining.
        if (challengeNumber_.Length != 0 && eliteBuyTimes_.Length != 0 && maxChallengeNumber_.Length != 0)
        {
            // Example: with id 3 and arrays of length 5, index 2 supplies both the remaining count
            // and the limit; with id 6 the configured limit is used for both.
            if (eliteCareerSmall_.id <= maxChallengeNumber_.Length)
            {
                remainingNums_ = challengeNumber_[eliteCareerSmall_.id - 1];
                limitTimes_ = maxChallengeNumber_[eliteCareerSmall_.id - 1];
            }
            else
            {
                remainingNums_ = limitTimes_;
            }
        }
        else
        {
            remainingNums_ = limitTimes_;//对应地图剩余次数
        }
        // The buy button is offered only when no attempts remain.
        if (remainingNums_ == 0)
        {
            buyButton_.gameObject.SetActive(true);
        }
        else
        {
            buyButton_.gameObject.SetActive(false);
        }
        // The multi-sweep label shows the remaining count, because mopupGameManyTimes sweeps
        // exactly that many times.
        mopUpMoreText_.text = "扫荡\n" + remainingNums_ + "次";
        remainingNum_.text = "剩余次数 " + remainingNums_ + "/" + limitTimes_;
    }
    /// <summary>
    /// 购买次数
    /// </summary>
    private void Buy()
    {
        // eliteBuyTimes_ is filled by reloadRemainingNum, so this relies on that method having run
        // for the current stage.
        buyTimes_ = eliteBuyTimes_[eliteCareerSmall_.id - 1];
        VIPReward vipInfo = CCEntityFactory.create<VIPReward>(GM.current.playerClub.vipLevel);      //取出相应的VIP奖励
        // The purchase board opens when this stage's buy count is under the VIP level's reset
        // allowance, or whenever the VIP level is below 15; otherwise only a message is shown.
        if (buyTimes_ < vipInfo.resetEliteCareerTimes || GM.current.playerClub.vipLevel < 15)
        {
            CMM.current.ui.showScale<EliteCarrerBuyTimeBoard>().loadData(buyTimes_, eliteCareerSmall_);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("重置次数不足！"), 1.5f);
        }
    }

    public void loadData(EliteCareerSmall data)
    {
        // Hidden first and shown again further down only if the stage has at least one star.
        cleanOut_.gameObject.SetActive(false);
        eliteCareerSmall_ = data;
        totalAbility_.text = eliteCareerSmall_.strength.ToString();
        clubAvatar_.overrideSprite = CMM.current.ui.createSprite<ClubAvatar>(data.badgeId);
        clubName_.text = data.name;
        clubDescription_.text = data.memo;
        //星星条件
        string[] s = data.starCondition1.Split(',');
        starConditions_[0].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s[0])).memo, int.Parse(s[1]));
        s = data.starCondition2.Split(',');
        starConditions_[1].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s[0])).memo, int.Parse(s[1]));
        s = data.starCondition3.Split(',');
        starConditions_[2].text = string.Format(CCEntityFactory.create<CareerSmallStarType>(int.Parse(s[0])).memo, int.Parse(s[1]));
        mopupText_.text = GM.current.playerClub.mopupItemCount().ToString();

        // star_ controls both whether the sweep section is shown and which sweep path
        // mopupGameClick allows.
        star_ = data.getStars();

        //奖励物品
        outputs_.CCRemoveAllChildren();
        foreach (ItemGroupItem cell in data.itemGroup.groupItems)
        {
            if (cell != null)
            {
                // Creates the reward row by type name under outputs_ and casts it to DisplayItem
                // so it can load the item.
                DisplayItem dci = CMM.current.ui.show(System.Type.GetType("EliteCarrerSmallMatchBoardItem"), outputs_) as DisplayItem;
                dci.loadData(cell);
            }
        }
        if (star_ > 0)
        {
            cleanOut_.gameObject.SetActive(true);
        }
        //获取VIP等级显示扫荡3星
        systemSetting_ = CCEntityFactory.create<SystemSetting>(1);
        if (GM.current.playerClub.vipLevel < systemSetting_.value1)
        {
            mopUpManyButton_.gameObject.SetActive(false);
        }
        else
        {
            mopUpManyButton_.gameObject.SetActive(true);
        }
        energy_.text = data.consumeEnergy.ToString();
        // Shows the ability of lineup 0 next to the opponent's strength for comparison.
        selfTotalAbility_.text = GM.current.playerClub.getLineupCardsAbillity(0).ToString();
    }
    /// <summary>
    /// 进入游戏
    /// </summary>
    private void enterGame()
    {
        // A match can only start while attempts remain; otherwise a warning is shown with a sound.
        if (remainingNums_ != 0)
        {
            StartCoroutine(startGame());
        }else{
            CMM.current.ui.showSingletonMessage(l.localize("挑战次数不足!"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
        }
    }
    //开始游戏
    protected IEnumerator startGame()
    {
        // Ignores clicks while a request is already running.
        if (isExe) yield break;
        isExe=true;
        // A client-side energy check that opens the exchange board instead of sending the request.
        if (eliteCareerSmall_.consumeEnergy > GM.current.playerClub.energy)
        {
            isExe = false;
            CMM.current.ui.showScale<EnergyExchangeBoard>();
            yield break;
        }

        //发送比赛请求
        var w = new EliteCareerMatchInputWrapper();
        w.careerSmallId = eliteCareerSmall_.id;
        w.matchType = 5;
        yield return StartCoroutine(w.sync());
        if (w.hasServerError)
        {
            isExe=false;
            yield break;
        }
        // Hands the server response to GM before the opponent is built.
        GM.current.setDelivery(w);
        EliteCareerSmall info = CCEntityFactory.create<EliteCareerSmall>(w.careerSmallId);
        int jerseyId = 0, coachId = 0;
        Lineup lineupId = null;
        //国字
        if (info.eliteCareerBigId == 1)
        {
            NPCTeamEliteCareer1 match = CCEntityFactory.create<NPCTeamEliteCareer1>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 2)
        {
            NPCTeamEliteCareer2 match = CCEntityFactory.create<NPCTeamEliteCareer2>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 3)
        {
            NPCTeamEliteCareer3 match = CCEntityFactory.create<NPCTeamEliteCareer3>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 4)
        {
            NPCTeamEliteCareer4 match = CCEntityFactory.create<NPCTeamEliteCareer4>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 5)
        {
            NPCTeamEliteCareer5 match = CCEntityFactory.create<NPCTeamEliteCareer5>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 6)
        {
            NPCTeamEliteCareer6 match = CCEntityFactory.create<NPCTeamEliteCareer6>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 7)
        {
            NPCTeamEliteCareer7 match = CCEntityFactory.create<NPCTeamEliteCareer7>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 8)
        {
            NPCTeamEliteCareer8 match = CCEntityFactory.create<NPCTeamEliteCareer8>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 9)
        {
            NPCTeamEliteCareer9 match = CCEntityFactory.create<NPCTeamEliteCareer9>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 10)
        {
            NPCTeamEliteCareer10 match = CCEntityFactory.create<NPCTeamEliteCareer10>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 11)
        {
            NPCTeamEliteCareer11 match = CCEntityFactory.create<NPCTeamEliteCareer11>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 12)
        {
            NPCTeamEliteCareer12 match = CCEntityFactory.create<NPCTeamEliteCareer12>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }
        else if (info.eliteCareerBigId == 13)
        {
            NPCTeamEliteCareer13 match = CCEntityFactory.create<NPCTeamEliteCareer13>(info.npcTeamId);
            jerseyId = match.jerseyId;
            coachId = match.coachId;
            lineupId = match;
        }

        // Builds the opponent description that the match load receives; cards are left null and
        // the lineup comes from the NPC row.
        TeamDataInfo npcData = new TeamDataInfo();
        npcData.clubName = info.name;
        npcData.badgeId = info.badgeId;
        npcData.borderId = 1;
        npcData.jerseyId = jerseyId;
        npcData.coachId = coachId;
        npcData.matchType = MatchType.EliteCarrer;
        npcData.cards = null;
        npcData.lineup = lineupId;
        StartCoroutine(LoadTeamData(npcData));
        // Cleared as soon as loading starts, not when it finishes.
        isExe=false;

        // The return marker and the flag below let Update on this board refresh data once play
        // comes back.
        GM.current.lastShowBoard = "EliteCarrerMatchBoard";//①精英赛(目前只有精英赛走这里)
        GM.current.playerClub.flagOfEliteEnterGame = true;
        //精英赛解锁的部分
        if (eliteCareerSmall_.id <= GM.current.playerClub.eliteCareer)
        {
            GM.current.playerClub.lockEliteCareerSmall = eliteCareerSmall_;
        }
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    protected void mopupGameClick()
    {
        // With no attempts left, a warning is shown and no sweep branch runs.
        if (remainingNums_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("挑战次数不足!"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // At exactly VIP value1 a sweep needs 3 stars. At value2 or above, any star is enough.
        // Other levels reach neither branch, and nothing happens.
        if (GM.current.playerClub.vipLevel == systemSetting_.value1)
        {
            if(star_==3)
            {
                StartCoroutine(mopupGame());
            }
            else
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "关卡三星或成为VIP可以进行扫荡。");
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
        }
        else if (GM.current.playerClub.vipLevel >= systemSetting_.value2 && star_ > 0)
        {
            StartCoroutine(mopupGame());
        }
    }
    /// <summary>
    /// 进行扫荡
    /// </summary>
    protected IEnumerator mopupGame()
    {
        // Reads the energy cost from the configured list by position id - 1, so the list order has
        // to match stage ids.
        int costEnergy =CCEntityFactory.createBySource<EliteCareerSmall>()[eliteCareerSmall_.id - 1].consumeEnergy;
        // With no sweep items, a tip board opens for one sweep of this stage instead.
        if (GM.current.playerClub.mopupItemCount() <= 0)
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            CMM.current.ui.show<EliteDiamondSweepTipBorad>(transform).loadData(1, eliteCareerSmall_);
            yield break;
        }
        if (GM.current.playerClub.energy < costEnergy)
        {
            CMM.current.ui.show<EnergyExchangeBoard>();
            CMM.current.playSoundEffect("Audio/waringEffect");
            yield break;
        }
        var w = new SweepMatchWrapper();
        // Always one sweep here; mopupGameManyTimes sends the remaining count instead.
        w.sweepCount = 1;
        w.matchSmallId = eliteCareerSmall_.id;
        w.matchType = MatchType.EliteCarrer;
        yield return StartCoroutine(w.sync());

        if (w.hasServerError) yield break;
        // Stores the server's new count in the shared array before invokeEventListeners makes
        // reloadRemainingNum redraw from it.
        GM.current.playerClub.challengeNumber[eliteCareerSmall_.id - 1] = w.eliteChallengeTimes;
        GM.current.setDelivery(w);
        var diag = CMM.current.ui.show<SweepReward>();
        diag.consumeEnergy(eliteCareerSmall_.consumeEnergy);
        diag.loadData(1);
        GM.current.playerClub.invokeEventListeners();
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// 扫荡n次
    /// </summary>
    protected void mopupGameManyTimesClick()
    {
        if (remainingNums_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("挑战次数不足!"), 1.5f);
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // Energy for sweeping every remaining attempt: with a cost of 6 and 3 remaining, 18 is
        // needed.
        int costEnergy = CCEntityFactory.createBySource<EliteCareerSmall>()[eliteCareerSmall_.id - 1].consumeEnergy * remainingNums_;
        // Below VIP value3, multi-sweep only shows the recharge prompt.
        if (GM.current.playerClub.vipLevel < systemSetting_.value3)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "VIP等级达到4级开放此功能！前往充值？");
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        else if (GM.current.playerClub.mopupItemCount() < 3)//3星扫荡券不足 两种选择：现金扫荡，前往3星
        {
            CMM.current.playSoundEffect("Audio/waringEffect");
            // The tip board receives the full remaining count so it can offer the same number of
            // sweeps.
            CMM.current.ui.show<EliteDiamondSweepTipBorad>(transform).loadData(remainingNums_, eliteCareerSmall_);
            return;
        }
        if (GM.current.playerClub.energy < costEnergy)
        {
            CMM.current.ui.show<EnergyExchangeBoard>();
            CMM.current.playSoundEffect("Audio/waringEffect");
            return;
        }
        // All checks have passed on the client; the request goes out in the coroutine.
        StartCoroutine(mopupGameManyTimes());
    }
    /// <summary>
    /// 扫荡n次
    /// </summary>
    /// <returns></returns>
    protected IEnumerator mopupGameManyTimes()
    {
        var w = new SweepMatchWrapper();
        // Sweeps every remaining attempt in a single request.
        w.sweepCount = remainingNums_;
        w.matchSmallId = eliteCareerSmall_.id;
        w.matchType = MatchType.EliteCarrer;
        yield return StartCoroutine(w.sync());

        if (w.hasServerError) yield break;
        GM.current.playerClub.challengeNumber[eliteCareerSmall_.id - 1] = w.eliteChallengeTimes;
        GM.current.setDelivery(w);
        var diag = CMM.current.ui.show<SweepReward>();
        diag.consumeEnergy(eliteCareerSmall_.consumeEnergy);
        // Still reads the count from before the sweep, because the listener refresh only runs on
        // the next line, so the reward shows how many sweeps were done.
        diag.loadData(remainingNums_);
        GM.current.playerClub.invokeEventListeners();
        yield return new WaitForEndOfFrame();
    }

    private void rankBoardButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the rank board for this stage as a child of the panel.
        CMM.current.ui.show<CareerMatchRankBoard>(transform).loadData(eliteCareerSmall_.id, MatchType.EliteCarrer);
    }
}
