/*
 * Drives a super draw card turntable panel on top of the PRIVORATurntableBoard base class.
 * loadOrdinary fetches the turntable state from the server, copies it into fields, and sets up
 * counters, the discount badge and the countdown; it then starts item loading and rank loading as
 * separate coroutines. The buy and refresh buttons check state_ and the counters before confirming
 * and sending a draw or refresh request. A successful refresh, or the countdown reaching zero,
 * goes back through UpdateData to the base OnUpdata. Rank rewards stay null until LoadRankData
 * succeeds, and the reward button checks for that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATurntableSuperDrawCradBoard : PRIVORATurntableBoard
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
    /// <summary>
    /// Cost of a paid refresh, shown in tenCellTxt and in the confirm text.
    /// </summary>
    private int refreshCurrency = 0;
    [SerializeField]
    protected PRIVORARankHomePageGroup ClubGroup_;
    [SerializeField]
    protected Text countDowntTxt;
    [SerializeField]
    protected Text numberTxt;
    [SerializeField]
    protected Button logButton_;
    [SerializeField]
    protected Button rewardButton_;
    [SerializeField]
    protected GameObject freeObj_;
    PRIVORASnatchPointsReward[] rewardList_;
    int freeNumber_ = 0;
    int freeRereshNumber_ = 0;
    /// <summary>
    /// Event phase from the server: 0 is before the start, 1 is running, 2 is ended, as the
    /// messages on each branch show.
    /// </summary>
    int state_ = 0;
    int number_ = 0;//次数
    private bool isFirst = true;

    private void OnEnable()
    {
        // Calls UpdateData only once Awake has cleared isFirst.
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
        logButton_.onClick.AddListener(LogButtonClick);
        rewardButton_.onClick.AddListener(RewardButtonClick);
        isFirst = false;
    }

    public override IEnumerator loadOrdinary()
    {

        turnTableIndex_ = -99;
        trintableType_ = PRIVORATrintableType.SuperDrawCard;

        DFCgetSuperDrawCardTurntableInfo cgtti = new DFCgetSuperDrawCardTurntableInfo();
        yield return StartCoroutine(cgtti.sync());


        // On a server error the coroutine stops, and every field keeps its earlier value.
        if (cgtti.hasServerError == true)
        {
            yield break;
        }

        // 数据同步
        cgtti.syncToMemory();

        isNeedFx_ = false;
        corRound_ = 0;
        turnTableInfo_ = cgtti.turnTableInfos;
        refreshCurrency = cgtti.refreshCurrency;
        activityId_ = cgtti.activityId;
        cardPosition_ = cgtti.positions;
        state_ = cgtti.state;
        tenCellTxt.text = refreshCurrency.ToString();
        number_ = cgtti.number;
        freeNumber_ = cgtti.freeNumber;
        freeRereshNumber_ = cgtti.freeRefreshNumber;
        // With free refreshes left, freeObj_ is shown and the cost text is hidden. With free draws
        // left, cell is hidden.
        freeObj_.gameObject.SetActive(freeRereshNumber_ > 0);
        cell.gameObject.SetActive(freeNumber_ <= 0);
        tenCellTxt.gameObject.SetActive(freeRereshNumber_ <= 0);
        numberTxt.text = string.Format(DFCI.DFClocalize("免费次数{0}/5"),cgtti.freeNumber);
        // Only 70 and 80 get a badge: 70 uses sprite_[0], 80 uses sprite_[1], and any other value
        // hides it.
        if (cgtti.discount == 70 || cgtti.discount == 80)
        {
            discountImage_.gameObject.SetActive(true);
            discountImage_.sprite = cgtti.discount == 70 ? sprite_[0] : sprite_[1];
        }
        else
        {
            discountImage_.gameObject.SetActive(false);
        }

        // A countdown runs only before the end (state 0 or 1) and while endTime is still ahead of
        // server time. For example, an end 90 seconds away gives time = 90. When it reaches zero,
        // UpdateData reloads the board.
        if (cgtti.state < 2 && cgtti.endTime > cgtti.serverCurrentTime)
        {
            // 到了开启时间将开始倒计时。
            TimeSpan ts = cgtti.endTime - cgtti.serverCurrentTime;
            int time = (int)ts.TotalSeconds;
            string cdHile = "";

            if (cgtti.state == 0)
            {
                cdHile = DFCI.DFClocalize("比赛开始倒计时：");
            }
            else if (cgtti.state == 1)
            {
                cdHile = DFCI.DFClocalize("比赛结束倒计时：");
            }

            CountDown(countDowntTxt, cdHile, time, delegate (object param) { UpdateData(); });

        }
        else
        {
            countDowntTxt.text = DFCI.DFClocalize("比赛已结束");
        }
        // Both coroutines are started without waiting on them, so items and ranks may finish in
        // either order.
        StartCoroutine(loadItem(turnTableInfo_[0]));

        StartCoroutine(LoadRankData());
    }

    private void BuyButtonClick_()
    {
        // Draws are refused when the event has not started, has ended, or has no draws left
        // (number_ <= 0).
        if (state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛未开始，请稍后重试"), 1.5f);
            return;
        }
        else if (state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛已结束"), 1.5f);
            return;
        }

        if (number_ <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("次数不足"), 1.5f);
            return;
        }
        istrintableTen_ = false;
        // A free draw asks for confirmation and then goes straight to AwardClick. A paid draw goes
        // through the base Click instead.
        if (freeNumber_ > 0)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/",
                string.Format(DFCI.DFClocalize("确定抽奖？\n 剩余免费次数: {0}"), freeNumber_), "").OnConfirm = delegate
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
        var go = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        go.load(PRIVORARuleType.SuperDrawCard);
        go.setTitleText(DFCI.DFClocalize("无敌欧皇规则"));
    }
    public override IEnumerator AwardClick()
    {

        DFCgetSuperDrawCardTurntableAward cgt = new DFCgetSuperDrawCardTurntableAward();
        yield return StartCoroutine(cgt.sync());

        // 出现服务器错误。 不发送请求。
        if (cgt.hasServerError == true)
        {
            yield break;
        }

        // 数据同步
        cgt.syncToMemory();

        // paoma is turned into a bool by comparing it with 1, so any other value counts as false.
        TurrableClick(cgt.resultId, cgt.itemGroup, cgt.paoma == 1);
    }
    /// <summary>
    /// 点击下一步更新
    /// </summary>
    private void UpdateClick()
    {
        // Same state gate as BuyButtonClick_. No check on number_ is made here.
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
        string s = string.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 刷新所有物品？", refreshCurrency);
        // When a free refresh is left, the free-count prompt replaces the currency-cost prompt.
        if (freeRereshNumber_ > 0)
        {
            s = string.Format("确定刷新所有物品 ? \n剩余免费次数: {0}", freeRereshNumber_);
        }
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/",
        s, "").OnConfirm = delegate
        {
            StartCoroutine(IEUpdateClick());
        };
    }

    private IEnumerator IEUpdateClick()
    {
        DFCgetSuperDrawCardTurntableUpDate cgtu = new DFCgetSuperDrawCardTurntableUpDate();
        yield return StartCoroutine(cgtu.sync());

        // 出现服务器错误。 不发送请求。
        if (cgtu.hasServerError == true)
        {
            yield break;
        }

        // 数据同步
        cgtu.syncToMemory();

        // The board is rebuilt only after the refresh request has succeeded.
        UpdateData();
    }
    public void UpdateData()
    {
        // Each award component is disabled and isUpdate is reset before the base OnUpdata runs
        // again.
        for (int i = 0; i < awards_.Length; i++)
        {
            awards_[i].enabled = false;
        }
        isUpdate = false;
        OnUpdata();
    }
    /// <summary>
    /// 等级
    /// </summary>
    protected IEnumerator LoadRankData()
    {
        DFCgetSuperDrawCardClubRank dspr = new DFCgetSuperDrawCardClubRank();
        yield return StartCoroutine(dspr.sync());


        if (dspr.hasServerError)
        {
            yield break;
        }

        // 数据同步
        dspr.syncToMemory();
        // Stored for RewardButtonClick. It stays null until this request succeeds.
        rewardList_ = dspr.rankRewards;
        PRIVORAHomePageRankData[] listData = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORASuperDrawCarInfo>(dspr.rankList, null, true, 12);
        ClubGroup_.load(7, listData, true, false);
    }
    private void LogButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORATurntableSuperDrawLogBoard>("Prefabs/UI/Hotspot/");
    }

    private void RewardButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Until rank data has arrived, the button only shows a loading message.
        if (rewardList_ != null)
        {
            CMM.current.ui.show<PRIVORASocietyWarRewardBoard>("Prefabs/UI/Hotspot/SocietyWar/").Load("无敌欧皇奖励", rewardList_);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("获取数据中......"), 1.5f);
        }
    }
}
