/*
 * loadOrdinary fetches the turntable info and copies it into base-class fields and the local
 * counters. It then sets the free-draw, cost and discount displays, starts the countdown, and
 * loads the first turntable's items and, separately, the club ranking. Draw and refresh clicks
 * check the event state locally, confirm through a ConfirmBoard and then call the server. A
 * refresh or an expired countdown goes through UpdateData, which resets the award components and
 * calls OnUpdata. The local counters are assigned only in loadOrdinary.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The super draw turntable: draws one prize at a time (free draws first), refreshes the prizes,
/// counts down to the start or end of the event and shows the club ranking of the event.
/// </summary>
public class TurntableSuperDrawCradBoard : TurntableBoard
{
    [SerializeField]
    protected Button UpdateButton_;
    [SerializeField]
    protected Button BuyButton_;
    [SerializeField]
    protected Image discountImage_;
    [Tooltip("0、1七八折图片 2、3七八折数量")]
    [SerializeField]
    protected Sprite[] sprite_;
    [SerializeField]
    protected Text tenCellTxt;
    [SerializeField]
    protected RankHomePageGroup ClubGroup_;
    [SerializeField]
    protected Text countDowntTxt;
    [SerializeField]
    protected Text numberTxt;
    [SerializeField]
    protected GameObject freeObj_;

    /// <summary>
    /// Refresh cost, shown in tenCellTxt and in the paid refresh prompt.
    /// </summary>
    private int refreshCurrency = 0;
    int freeNumber_ = 0;
    int freeRereshNumber_ = 0;
    /// <summary>
    /// Event state from the server: both clicks refuse 0 as not started and 2 as ended, so only
    /// other values let a draw or a refresh through.
    /// </summary>
    int state_ = 0;
    /// <summary>
    /// Draws left; a draw click at 0 or less shows a message and stops before any free or paid
    /// path.
    /// </summary>
    int number_ = 0;//次数
    /// <summary>
    /// Awake clears this; OnEnable reloads through UpdateData only when it is false.
    /// </summary>
    private bool isFirst = true;

    private void OnEnable()
    {
        if (!isFirst)
        {
            UpdateData();
        }
    }

    public override void Awake()
    {
        base.Awake();
        UpdateButton_.onClick.AddListener(UpdateClick);
        BuyButton_.onClick.AddListener(BuyButtonClick_);
        isFirst = false;
    }

    public override IEnumerator loadOrdinary()
    {
        turnTableIndex_ = -99;
        trintableType_ = TrintableType.SuperDrawCard;

        getSuperDrawCardTurntableInfo info = new getSuperDrawCardTurntableInfo();
        yield return StartCoroutine(info.sync());
        if (info.hasServerError)
        {
            yield break;
        }
        info.syncToMemory();

        isNeedFx_ = false;
        corRound_ = 0;
        turnTableInfo_ = info.turnTableInfos;
        refreshCurrency = info.refreshCurrency;
        activityId_ = info.activityId;
        cardPosition_ = info.positions;
        state_ = info.state;
        tenCellTxt.text = refreshCurrency.ToString();
        number_ = info.number;
        freeNumber_ = info.freeNumber;
        freeRereshNumber_ = info.freeRefreshNumber;
        // Free refreshes: while any remain, freeObj_ shows and the refresh cost text hides.
        freeObj_.gameObject.SetActive(freeRereshNumber_ > 0);
        // The draw cost shows only once the free draws are used up.
        cell.gameObject.SetActive(freeNumber_ <= 0);
        tenCellTxt.gameObject.SetActive(freeRereshNumber_ <= 0);
        // The text always shows the free draws out of a fixed 5.
        numberTxt.text = string.Format(l.localize("免费次数{0}/5"), info.freeNumber);
        // Only 70 and 80 have badges.
        if (info.discount == 70 || info.discount == 80)
        {
            discountImage_.gameObject.SetActive(true);
            // sprite_[0] is used for 70 and sprite_[1] for 80.
            discountImage_.sprite = info.discount == 70 ? sprite_[0] : sprite_[1];
        }
        else
        {
            discountImage_.gameObject.SetActive(false);
        }

        // State 0 counts down to the start, state 1 to the end; when it runs out the board
        // reloads.
        if (info.state < 2 && info.endTime > info.serverCurrentTime)
        {
            // The server's endTime minus its current time gives the countdown in both states.
            // TotalSeconds is truncated, so 90.7 seconds counts down from 90.
            TimeSpan ts = info.endTime - info.serverCurrentTime;
            string cdHile = info.state == 0 ? l.localize("比赛开始倒计时：") : l.localize("比赛结束倒计时：");
            CountDown(countDowntTxt, cdHile, (int)ts.TotalSeconds, delegate (object param) { UpdateData(); });
        }
        else
        {
            countDowntTxt.text = l.localize("比赛已结束");
        }
        // turnTableInfo_ needs at least one entry: only the first turntable's items are loaded,
        // and an empty list throws here.
        StartCoroutine(loadItem(turnTableInfo_[0]));

        // The ranking loads in its own coroutine, so a ranking error leaves the turntable as
        // loaded.
        StartCoroutine(LoadRankData());
    }

    private void BuyButtonClick_()
    {
        // The order of checks decides which message shows: the event state first, then the draw
        // count, and only then the free or paid path.
        if (state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛未开始，请稍后重试"), 1.5f);
            return;
        }
        else if (state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛已结束"), 1.5f);
            return;
        }
        if (number_ <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("次数不足"), 1.5f);
            return;
        }
        istrintableTen_ = false;
        // A free draw is confirmed and drawn at once; a paid draw goes through Click.
        if (freeNumber_ > 0)
        {
            CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
                string.Format(l.localize("确定抽奖？\n 剩余免费次数: {0}"), freeNumber_), "").OnConfirm = delegate
                {
                    StartCoroutine(AwardClick());
                };
            return;
        }
        Click();
    }

    public override void RuleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RuleBoard>().onload((int)RuleType.SuperDrawCard);
    }

    /// <summary>
    /// The server picks the prize; its result id, its item group and whether paoma equals 1 are
    /// handed to TurrableClick.
    /// </summary>
    public override IEnumerator AwardClick()
    {
        getSuperDrawCardTurntableAward award = new getSuperDrawCardTurntableAward();
        yield return StartCoroutine(award.sync());
        if (award.hasServerError)
        {
            yield break;
        }
        award.syncToMemory();
        TurrableClick(award.resultId, award.itemGroup, award.paoma == 1);
    }

    private void UpdateClick()
    {
        if (state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛未开始，请稍后重试"), 1.5f);
            return;
        }
        else if (state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("比赛已结束"), 1.5f);
            return;
        }
        // The paid prompt shows refreshCurrency; while free refreshes remain, the free prompt
        // replaces it, and both confirm into the same request.
        string s = string.Format(l.localize("确定消耗{0} <sprite=Currency/Currency5 size=25/> 刷新所有物品？"), refreshCurrency);
        if (freeRereshNumber_ > 0)
        {
            s = string.Format(l.localize("确定刷新所有物品 ? \n剩余免费次数: {0}"), freeRereshNumber_);
        }
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", s, "").OnConfirm = delegate
        {
            StartCoroutine(IEUpdateClick());
        };
    }

    /// <summary>
    /// On success no local counter is lowered; UpdateData follows.
    /// </summary>
    private IEnumerator IEUpdateClick()
    {
        getSuperDrawCardTurntableUpDate update = new getSuperDrawCardTurntableUpDate();
        yield return StartCoroutine(update.sync());
        if (update.hasServerError)
        {
            yield break;
        }
        update.syncToMemory();
        UpdateData();
    }

    public void UpdateData()
    {
        // Every award component is disabled and isUpdate cleared before OnUpdata. OnEnable and the
        // end of the countdown use this same path.
        for (int i = 0; i < awards_.Length; i++)
        {
            awards_[i].enabled = false;
        }
        isUpdate = false;
        OnUpdata();
    }

    /// <summary>
    /// The club ranking of the event.
    /// </summary>
    protected IEnumerator LoadRankData()
    {
        getSuperDrawCardClubRank rank = new getSuperDrawCardClubRank();
        yield return StartCoroutine(rank.sync());
        if (rank.hasServerError)
        {
            yield break;
        }
        rank.syncToMemory();
        // Runs only after the reply is written to memory; a server error leaves ClubGroup_
        // unchanged.
        HomePageRankData[] listData = GM.current.playerClub.GetHomePageRankData<SuperDrawCarInfo>(rank.rankList, null, true, 12);
        ClubGroup_.load(7, listData, true, false);
    }
}
