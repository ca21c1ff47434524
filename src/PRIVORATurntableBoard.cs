/*
 * Runs a prize-wheel board: a subclass fills the pool data and performs the draw, and this base
 * shows the pools, checks and confirms the cost, then animates the result. Start runs the
 * subclass's loadOrdinary, and pool buttons call loadItemInfo, which fills the cost, owned-count
 * and prize cells through loadItem. Click checks the rules and opens a confirm box, and its
 * OnConfirm starts the subclass's AwardClick. The result is expected to come back through
 * TurrableClick (one draw, stepped by Update with a six-second countdown as a fallback) or
 * TurrableTenClick (ten draws), and both end in endTurntable. endTurntable shows the reward board
 * and sends marquee chat lines.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// 转盘基类
/// </summary>
public abstract class PRIVORATurntableBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Button ConfirmButton_;

    [SerializeField]
    protected GameObject Pointer_;
    [SerializeField]
    protected Transform AwardPanle_;
    [SerializeField]
    protected PRIVORATurntableRewardItemCell cell;
    [SerializeField]
    protected PRIVORATurntableRewardItemCell selfcell;
    [SerializeField]
    protected PRIVORATurntableChatBoard turntableChatBoard_;
    [SerializeField]
    protected Image vipImg;
    [SerializeField]
    protected Button ruleButton_;
    [SerializeField]
    protected Transform btnTransform_;
    /// <summary>
    /// One entry per prize pool; turnTableIndex_ indexes it, and corRound_ is compared with its
    /// length to tell which pools are open.
    /// </summary>
    protected PRIVORATurnTableInfo[] turnTableInfo_;
    protected bool isNeedFx_;
    protected int corRound_;
    [SerializeField]
    protected Button mask_;
    protected PRIVORATrintableType trintableType_;
    /// <summary>
    /// Starts at -99 so the first loadItemInfo call never matches the early-return check. Not to be
    /// confused with turntableIndex_, the 0-based slot won in a single draw.
    /// </summary>
    protected int turnTableIndex_ = -99;

    private PRIVORATurnTableInfo info_;
    protected int activityId_;
    [SerializeField]
    protected Image[] awards_;
    protected int consumeNumber_;
    protected bool isTurntable;
    /// <summary>
    /// Spin state read by Update: time gathers scaled frame time until a step is due, index_ is the
    /// lit slot (0 to 9), speed counts down one per lap, and maxIndex is the slot to stop on once
    /// isEnd is set.
    /// </summary>
    private float time = 0f;
    private int index_ = 5;
    private int speed = 4;
    private int maxIndex = 9;
    private bool isEnd;
    [SerializeField]
    protected GameObject light1_;
    [SerializeField]
    protected GameObject light2_;
    private bool isChange;
    [SerializeField]
    protected Button closeButton_;
    [SerializeField]
    protected Text timeTxt;
    /// <summary>
    /// For the Card and SuperDrawCard types, entry i holds the 1-based pool item shown in prize
    /// slot i.
    /// </summary>
    protected int[] cardPosition_;
    /// <summary>
    /// True while a ten-draw result is being handled. The confirm button clears it; Start also
    /// clears it after the first load.
    /// </summary>
    protected bool istrintableTen_;
    /// <summary>
    /// Blocks a second confirm box while one is open. Click clears it, and the box's OnConfirm or
    /// OnCancel sets it again.
    /// </summary>
    private bool isClick = true;
    protected bool isUpdate;
    protected int turntableIndex_;
    private PRIVORAItemGroup turntableitemGroup_;
    private bool isChat_;
    /// <summary>
    /// Seconds left before the countdown forces a single spin to stop; TurrableClick sets it to 6.
    /// </summary>
    private int Seconds = 0;
    /// <summary>
    /// Guards against ending a spin twice: endTurntable clears it at once, so whichever of Update
    /// or the countdown finishes first wins.
    /// </summary>
    protected bool isEndTurntable;
    private IEnumerator CountDownTime_;
    /// <summary>
    /// Per-result flags for a ten draw: 1 means that reward is announced on the marquee channel. It
    /// is read by the same index as the reward group's items.
    /// </summary>
    protected int[] paoma_;
    /// <summary>
    /// 1-based pool item ids of the ten-draw results, in the order they are lit.
    /// </summary>
    protected int[] resultId_;
    private PRIVORATurntableAwardInfo chatInfo_;
    /// <summary>
    /// Cached waits, so the one-second countdown and the 0.1-second ten-draw steps don't allocate a
    /// new object on every yield.
    /// </summary>
    private WaitForSeconds wfsOne = new WaitForSeconds(1);
    private WaitForSeconds wfsPointOne = new WaitForSeconds(0.1f);

    //转盘规则按钮
    public abstract void RuleClick();

    public abstract IEnumerator AwardClick();

    public abstract IEnumerator loadOrdinary();

    /// <summary>
    /// Hooks up the confirm, rule and close buttons, and starts the light blink, which lasts for
    /// the board's life.
    /// </summary>
    public virtual void Awake()
    {
        ConfirmButton_.onClick.AddListener(ConfirmButtonClick);
        ruleButton_.onClick.AddListener(RuleClick);
        closeButton_.onClick.AddListener(CloseClick);
        isChange = false;
        StartCoroutine(changeLight());
    }

    /// <summary>
    /// Unity runs this Start as a coroutine. It waits for the subclass's loadOrdinary to finish
    /// before the chat board gets the type and activity id that load may have set.
    /// </summary>
    private IEnumerator Start()
    {
        CMM.current.playBackgroudMusic("Audio/goldenAwardsBGMusic");
        yield return StartCoroutine(loadOrdinary());
        istrintableTen_ = false;
        if (turntableChatBoard_.gameObject.activeSelf)
        {
            turntableChatBoard_.loadData(this, trintableType_, activityId_);
        }
    }

    /// <summary>
    /// 闪烁灯光
    /// </summary>
    /// <returns></returns>
    private IEnumerator changeLight()
    {
        // The loop ends once light2_ reads as null, for example after that object is destroyed.
        // Each pass waits one second, then shows exactly one of the two lights.
        while (light2_ != null)
        {
            yield return new WaitForSeconds(1);
            isChange = !isChange;
            light1_.gameObject.SetActive(isChange);
            light2_.gameObject.SetActive(!isChange);
        }
    }

    // 根据turnTableInfo_加载奖池按钮
    public void SetTurnTableInfo()
    {
        // The pool button row is shown only when there are at least two pools.
        btnTransform_.gameObject.SetActive(turnTableInfo_ != null && turnTableInfo_.Length > 1);
        UIDFCExtend.PRIVORARemoveAllChildren(btnTransform_);
        if (turnTableInfo_ != null)
        {
            for (int i = 0; i < turnTableInfo_.Length; ++i)
            {
                PRIVORATurntableBtn tableBtn_ = CMM.current.ui.show<PRIVORATurntableBtn>("Prefabs/UI/Active/", btnTransform_);
                // The flag is true for every pool index at or above corRound_. For example, with
                // corRound_ = 2, pools 0 and 1 get false and pool 2 gets true.
                bool IsUnLocked = (corRound_ - 1 < i);//当前奖池是否解锁
                tableBtn_.loadData(i, this, IsUnLocked);
            }
        }
    }

    // 加载奖池
    public void loadItemInfo(int index)
    {
        // Choosing the pool that is already shown does nothing, so button taps don't rebuild the
        // cells.
        if (turnTableIndex_ == index)
        {
            return;
        }
        turnTableIndex_ = index;
        // Only an index past the last pool is lowered; the buttons then highlight the clamped
        // index, not the one asked for.
        if (turnTableIndex_ > turnTableInfo_.Length - 1)
        {
            turnTableIndex_ = turnTableInfo_.Length - 1;
        }
        foreach (PRIVORATurntableBtn tableBtn_ in btnTransform_.GetComponentsInChildren<PRIVORATurntableBtn>())
        {
            tableBtn_.SetBgImg(turnTableIndex_);
        }
        StartCoroutine(loadItem(turnTableInfo_[turnTableIndex_]));
    }

    // 加载奖池信息
    public IEnumerator loadItem(PRIVORATurnTableInfo info)
    {
        // Kept in info_ so that Click and endTurntable check and pay for the pool that is actually
        // on screen.
        info_ = info;
        //消耗道具
        cell.loadData(info.consumeItemGroup.groupItems[0], true);
        cell.Changecount();
        //个人信息
        selfcell.loadData(info.haveItemGroup.groupItems[0], true);
        selfcell.ChangeNumber(info_.haveItemGroup.groupItems[0].number);
        //奖池
        if (trintableType_ == PRIVORATrintableType.Card)
        {
            for (int i = 0; i < cardPosition_.Length; i++)
            {
                var item = awards_[i].transform.GetComponentInChildren<PRIVORATurntableCradBoardItem>();
                // cardPosition_ is 1-based. For example, cardPosition_[0] = 3 puts groupItems[2]
                // in slot 0.
                var itemGroup_ = info.itemGroup.groupItems[cardPosition_[i] - 1];
                // A slot that already shows the same item id and type is left alone, so only
                // changed cards flip.
                if (item != null && item.ItemGroupItem_.id == itemGroup_.id && item.ItemGroupItem_.type == itemGroup_.type)
                {
                    continue;
                }
                if (item != null)
                {
                    // The reward sound plays only when isUpdate was set before this load; the flag
                    // is cleared after the loop, so it covers one refresh.
                    if (isUpdate)
                    {
                        CMM.current.playSoundEffect("Audio/turtableAward");
                    }
                    awards_[i].transform.runAction(new CCRotateTo(new Vector3(0, 360, 0), 0.3f));
                    item.loadData(itemGroup_);
                    // Rotation is reset right after the flip action is queued, with the new data
                    // already loaded.
                    awards_[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    CMM.current.ui.show<PRIVORATurntableCradBoardItem>("Prefabs/UI/Active/", awards_[i].transform).loadData(itemGroup_);
                }

                // Yielding one frame per slot spreads the prefab creation over several frames.
                yield return new WaitForEndOfFrame();
            }
            isUpdate = false;
        }
        else if (trintableType_ == PRIVORATrintableType.SuperDrawCard)
        {
            for (int i = 0; i < cardPosition_.Length; i++)
            {
                var item = awards_[i].transform.GetComponentInChildren<PRIVORATurntableSuperRewardItemCell>();
                var itemGroup_ = info.itemGroup.groupItems[cardPosition_[i] - 1];
                var extraInfo_ = info.extraInfo[cardPosition_[i] - 1];
                // Beyond id and type, a super card also has to match score level and multiple
                // before it is skipped.
                if (item != null && item.ItemGroupItem_.id == itemGroup_.id && item.ItemGroupItem_.type == itemGroup_.type && item.extraInfo_.scoreLevel == extraInfo_.scoreLevel && item.extraInfo_.scoreMultiple.Equals(extraInfo_.scoreMultiple))
                {
                    continue;
                }
                if (item != null)
                {
                    if (isUpdate)
                    {
                        CMM.current.playSoundEffect("Audio/turtableAward");
                    }
                    awards_[i].transform.runAction(new CCRotateTo(new Vector3(0, 360, 0), 0.3f));
                    item.loadScoreData(itemGroup_, extraInfo_);
                    awards_[i].transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    var go = CMM.current.ui.show<PRIVORATurntableSuperRewardItemCell>("Prefabs/UI/Active/", awards_[i].transform);
                    go.loadScoreData(itemGroup_, extraInfo_);
                }

                yield return new WaitForEndOfFrame();
            }
            isUpdate = false;
        }
        else
        {
            // The plain layout rebuilds every slot each time. AwardPanle_ needs at least as many
            // children as the pool has items, because child i holds item i.
            for (int i = 0; i < info.itemGroup.groupItems.Length; ++i)
            {
                //奖池奖励
                //删除原有的
                UIDFCExtend.PRIVORARemoveAllChildren(AwardPanle_.GetChild(i));
                PRIVORATurntableRewardItemCell item = CMM.current.ui.show<PRIVORATurntableRewardItemCell>("Prefabs/UI/Active/", AwardPanle_.GetChild(i));
                item.loadData(info.itemGroup.groupItems[i], true);
                item.Changecount();
                if (isNeedFx_)
                {
                    // bestItem is 1-based, so slot i is the best item when i + 1 equals it.
                    // FixedGrade and Hotspot never mark a slot as already won; the other types
                    // read bestTableGotInfo[i].
                    if (trintableType_ == PRIVORATrintableType.FixedGrade || trintableType_ == PRIVORATrintableType.Hotspot)
                    {
                        item.loadFxData(i + 1 == info.bestItem, false);
                    }
                    else
                    {
                        item.loadFxData(i + 1 == info.bestItem, info.bestTableGotInfo[i] == 1);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }
    //确认按钮
    private void ConfirmButtonClick()
    {
        istrintableTen_ = false;
        // The confirm button always asks for one draw; other callers of Click keep whatever
        // istrintableTen_ holds.
        Click();
    }

    //mask的点击
    public void Click()
    {
        if (!isClick)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // corRound_ beyond the pool count means every pool of this sequence has been used.
        if (trintableType_ == PRIVORATrintableType.SequenceChange && corRound_ > turnTableInfo_.Length)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("所有奖池已抽完，请期待下次活动"), 1.5f);
            return;
        }
        if (trintableType_ == PRIVORATrintableType.BestOpenGrade)
        {
            //是否已经解锁
            if (turnTableIndex_ + 1 > corRound_)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("需要抽到前一个奖池的指定奖励，才能开启本轮奖池"), 1.5f);
                return;
            }
            if (!info_.bestTableGotInfo.Contains(0))
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("当前奖池已抽完，请前往其他奖池"), 1.5f);
                return;
            }
        }
        if (info_.vipLevel > DFCGM.current.PRIVORAPlayerClub.vipLevel)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("需要VIP{0}以上才能抽奖"), info_.vipLevel), 1.5f);

            return;
        }
        if (info_.level > DFCGM.current.PRIVORAPlayerClub.level)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("需要等级达到{0}级才能抽奖"), info_.level), 1.5f);
            return;
        }
        string confirmStr = string.Empty;
        PRIVORAItemType[] itemTypes = PRIVORAEntityFactory.createBySource<PRIVORAItemType>();
        var itemType = info_.consumeItemGroup.groupItems[0].type;
        var type = itemTypes.FirstOrDefault(a => a.id == (int)info_.consumeItemGroup.groupItems[0].type);
        if (istrintableTen_)
        {
            consumeNumber_ = info_.consumeTenItemGroup.groupItems[0].number;
        }
        else
        {
            consumeNumber_ = info_.consumeItemGroup.groupItems[0].number;
        }
        // This is the shortfall of the cost item. For example, a cost of 10 with 3 owned gives 7;
        // zero or less means the owned stock covers the draw.
        int number = consumeNumber_ - info_.haveItemGroup.groupItems[0].number;
        bool isChangeNumber = false;
        //判断热点转盘的消耗物品是否足够
        if (number > 0 && trintableType_ == PRIVORATrintableType.Hotspot)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("消耗物品不足，贵宾礼券由部分热点奖励获得。"), info_.level), 1.5f);
            return;
        }
        isClick = false;
        // When the stock is enough, or no diamond exchange rate is set, the box offers to spend
        // the item itself, even if the stock is short.
        if (number <= 0 || info_.consumeOneDiamond == 0)
        {
            // 道具消耗自身
            if (itemType == PRIVORAClassType.Money
                || itemType == PRIVORAClassType.Diamond
                || itemType == PRIVORAClassType.TacticsMoney
                || itemType == PRIVORAClassType.QualifyScore
                || itemType == PRIVORAClassType.DoubleScore
                || itemType == PRIVORAClassType.ClubExp
                || itemType == PRIVORAClassType.Energy
                || itemType == PRIVORAClassType.PopularityNumbers
                || itemType == PRIVORAClassType.LeagueCount//联赛币
                || itemType == PRIVORAClassType.SocietyCount
                || itemType == PRIVORAClassType.ExpeditionMoney
                || itemType == PRIVORAClassType.GoldenAwardsCount
                || itemType == PRIVORAClassType.VIPExp
                || itemType == PRIVORAClassType.SocietySum
                || itemType == PRIVORAClassType.SocietyLeaguePoints
                || itemType == PRIVORAClassType.SocietyReputationPoints
                || itemType == PRIVORAClassType.SocietyMoney)
            {
                // Currency-like types use the shared currency atlas, keyed by the item type's id;
                // other items use an atlas named after their type, with the item's resId.
                confirmStr = string.Format(DFCI.DFClocalize("确定消耗{0} <sprite=PRIVORACurrency/PRIVORACurrency{1} size=25/> 进行<color=red>{2}</color>次抽奖？"),
                    consumeNumber_, type.id, istrintableTen_ ? 10 : 1);
            }
            else
            {
                string typeString = itemType.ToString();  //获取类型的字符串
                // Types whose names start with "PRIVORA" drop that prefix to build the sprite atlas name.
                if (typeString.IndexOf("PRIVORA") == 0)
                {
                    typeString = typeString.Substring("PRIVORA".Length);
                }
                PRIVORAItem item = PRIVORAEntityFactory.create(itemType, info_.consumeItemGroup.groupItems[0].id) as PRIVORAItem;
                confirmStr = string.Format(DFCI.DFClocalize("确定消耗{0} <sprite={1}/{2}{3} size=25/> 进行<color=red>{4}</color>次抽奖？"),
                      consumeNumber_, typeString, typeString, item.resId, istrintableTen_ ? 10 : 1);
            }
            isChangeNumber = true;
        }
        else
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(itemType, info_.consumeItemGroup.groupItems[0].id) as PRIVORAItem;
            string typeString = (info_.consumeItemGroup.groupItems[0].type).ToString();
            if (typeString.IndexOf("PRIVORA") == 0)
            {
                typeString = typeString.Substring("PRIVORA".Length);
            }
            // Exchange prompt. For example, a shortfall of 7 at consumeOneDiamond = 20 offers 140
            // diamonds for the 7 missing items.
            confirmStr = string.Format(DFCI.DFClocalize("消耗品不足\n 确定要花费{0} <sprite=PRIVORACurrency/PRIVORACurrency5 size=25/> 兑换{1} <sprite={2}/{3}{4} size=25/> 进行<color=red>{5}</color>次抽奖？"),
                number * info_.consumeOneDiamond, number, typeString, typeString, item.resId, istrintableTen_ ? 10 : 1);
            isChangeNumber = false;
        }
        PRIVORAConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", confirmStr);
        board.OnConfirm = () =>
        {
            isClick = true;
            // Diamonds are checked only when the box is confirmed, not when it opens. The check
            // covers a direct diamond cost and the cost of an exchange.
            if ((itemType == PRIVORAClassType.Diamond && consumeNumber_ > DFCGM.current.PRIVORAPlayerClub.diamond) ||
                (number > 0 && info_.consumeOneDiamond != 0 && number * info_.consumeOneDiamond > DFCGM.current.PRIVORAPlayerClub.diamond))
            {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
                return;
            }
            StartCoroutine(AwardClick());
            // The owned count shown drops right away, but only on the direct-spend path. The
            // exchange path leaves the display to the later reload.
            if (isChangeNumber)
            {
                selfcell.ChangeNumber(info_.haveItemGroup.groupItems[0].number - consumeNumber_);
            }

        };
        board.OnCancel = () =>
        {
            isClick = true;
        };
    }

    //启动转盘
    public void TurrableClick(int index, PRIVORAItemGroup itemGroup, bool isChat)
    {
        // Shows the mask for the length of the spin. index is the 1-based won slot, stored 0-based
        // for Update and endTurntable.
        mask_.gameObject.SetActive(true);
        turntableIndex_ = index - 1;
        turntableitemGroup_ = itemGroup;
        isChat_ = isChat;
        time = 0;
        // index_ is not reset, so the first lap starts from wherever the previous spin stopped.
        speed = 3;
        maxIndex = 9;
        isEnd = false;
        isTurntable = true;
        isEndTurntable = true;
        Seconds = 6;
        // If Update has not stopped the wheel within the six-second countdown, the countdown stops
        // it on the won slot.
        CountDown();

    }
    private void CountDown()
    {
        // Stops any earlier countdown, so only one can force a stop.
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountDownTime()
    {
        // Ticks once per second from 6 down to 0, which takes about six seconds.
        while (Seconds > 0 && Seconds <= 6)
        {
            Seconds--;
            yield return wfsOne;
        }
        // Fires only if the wheel is still turning. Setting index_ and maxIndex to the won slot
        // makes the final highlight and pointer land there.
        if (Seconds <= 0 && isEndTurntable)
        {
            //开始停止
            isEnd = true;
            maxIndex = turntableIndex_;
            index_ = turntableIndex_;
            StartCoroutine(endTurntable());
        }
    }
    //启动转盘
    public void TurrableTenClick(PRIVORAItemGroup itemGroup)
    {
        // Clears every highlight first, because tenTurnTable lights results one by one and leaves
        // them lit.
        for (int i = 0; i < awards_.Length; i++)
        {
            awards_[i].enabled = false;
        }
        turntableitemGroup_ = itemGroup;
        mask_.gameObject.SetActive(true);
        StartCoroutine(tenTurnTable());
    }

    //转盘转动效果
    private IEnumerator tenTurnTable()
    {
        for (int i = 0; i < resultId_.Length; ++i)
        {
            // Local index_ hides the field. Most types map result id n to slot n - 1; card types
            // look up the slot that holds id n.
            int index_ = resultId_[i] - 1;
            if (trintableType_ == PRIVORATrintableType.Card || trintableType_ == PRIVORATrintableType.SuperDrawCard)
            {
                index_ = indexOf(cardPosition_, resultId_[i]);
            }
            // A result that repeats an already lit slot is switched off for 0.1 seconds first, so
            // it visibly blinks again.
            if (awards_[index_].enabled)
            {
                awards_[index_].enabled = false;
                yield return wfsPointOne;
            }
            awards_[index_].enabled = true;
            yield return wfsPointOne;
            CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
        }
        StartCoroutine(endTurntable());
    }

    /// <summary>
    /// Returns the position of the first match. A value that is not found gives 0, the first slot.
    /// </summary>
    public int indexOf(int[] arr, int index)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] == index)
            {
                return i;
            }
        }
        return 0;
    }

    //转盘转动效果
    private void Update()
    {
        // Each step needs time above 0.15, and time grows by deltaTime × speed × 1.2. At speed 3
        // that is about every 0.042 seconds; at speed 1 it is about every 0.125 seconds.
        if (isTurntable && isEndTurntable)
        {
            time += Time.deltaTime * speed * 1.2f;
            if (time > 0.15f)
            {
                SetAwardActive(index_);
                // Stops on the step that lights maxIndex after isEnd is set. The pointer snaps to
                // 36 degrees per slot, so the ten slots cover 360 degrees.
                if (isEnd && index_ == maxIndex)
                {
                    StartCoroutine(endTurntable());
                    isTurntable = false;
                    Pointer_.transform.rotation = Quaternion.Euler(0, 180, 36 * (maxIndex));
                    return;
                }
                index_++;
                time = 0;
                // After slot 9 the wheel wraps to 0 and loses one speed. Starting at 3, it runs
                // two fast laps; when speed reaches 1, the target is set, and the third lap stops
                // on the won slot.
                if (index_ > maxIndex)
                {
                    if (speed > 0)
                    {
                        index_ = 0;
                        speed--;
                        if (speed == 1)
                        {
                            maxIndex = turntableIndex_;
                            isEnd = true;

                        }
                    }
                }
            }
            // The pointer eases toward the lit slot; higher speed makes it catch up faster.
            Pointer_.transform.rotation = Quaternion.Slerp(Pointer_.transform.rotation, Quaternion.Euler(0, 180, 36 * (index_)), speed * 4 * Time.deltaTime);
        }
    }

    //结束转动
    public virtual IEnumerator endTurntable()
    {
        //判断是否在10次抽奖
        if (!istrintableTen_)
        {
            // A single draw lights its won slot again at the end. A ten draw keeps the slots lit
            // by tenTurnTable.
            SetAwardActive(turntableIndex_);
        }
        // Both flags are cleared before the first yield, so Update and the countdown stop at once.
        isEndTurntable = false;
        this.isTurntable = false;
        yield return new WaitForSeconds(0.5f);

        mask_.gameObject.SetActive(false);

        bool temBool = false;
        // Only FixedGrade and Hotspot get the special best-prize board. A ten draw qualifies if
        // any result equals bestItem; a single draw, if its 1-based slot equals bestItem.
        if (trintableType_ == PRIVORATrintableType.FixedGrade || trintableType_ == PRIVORATrintableType.Hotspot)
        {
            if (istrintableTen_)
            {
                for (int i = 0; i < resultId_.Length; i++)
                {
                    if (resultId_[i] == info_.bestItem)
                    {
                        temBool = true;
                        break;
                    }
                }
            }
            else
            {
                //判断收获的奖励物品是否为最优奖励
                if ((turntableIndex_ + 1) == info_.bestItem)
                {
                    temBool = true;
                }
            }
        }
        if (temBool)
        {
            PRIVORABuySoulStoneBoxCommonConfirmBoard itemBoard = CMM.current.ui.show<PRIVORABuySoulStoneBoxCommonConfirmBoard>("Prefabs/UI/Active/");
            StartCoroutine(itemBoard.loadData(turntableitemGroup_, info_.itemGroup.groupItems[info_.bestItem - 1]));
            itemBoard.SetTurntable(this, "Audio/goldenAwardsTwoSame");
        }
        else
        {
            PRIVORACommonConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
            StartCoroutine(board.loadData(turntableitemGroup_));
            board.SetTurntable(this, "Audio/goldenAwardsTwoSame");
        }
        // Marquee lines are sent one per reward item. Ten draws use the per-item paoma_ flags, and
        // a single draw uses the flag given to TurrableClick.
        for (int i = 0; i < turntableitemGroup_.groupItems.Length; ++i)
        {
            if (istrintableTen_)
            {
                yield return StartCoroutine(addChatInfo(paoma_[i] == 1, turntableitemGroup_.groupItems[i]));
            }
            else
            {
                yield return StartCoroutine(addChatInfo(isChat_, turntableitemGroup_.groupItems[i]));
            }
        }
        // The chat board refreshes only after all lines are sent, and only if it is shown.
        if (turntableChatBoard_.gameObject.activeSelf)
        {
            turntableChatBoard_.updateChatInfo();
        }
    }
    //设置获得物品的动画
    protected void SetAwardActive(int index)
    {
        // Lights exactly one slot and turns off the rest.
        for (int i = 0; i < awards_.Length; ++i)
        {
            int awardIndex = index;
            // Card types translate between slot and pool item. On the final step (isEnd with
            // index_ at maxIndex), 1-based id index + 1 is located in cardPosition_. Otherwise the
            // slot index is read through cardPosition_[index] - 1.
            if (trintableType_ == PRIVORATrintableType.Card || trintableType_ == PRIVORATrintableType.SuperDrawCard)
            {
                if (isEnd && index_ == maxIndex)
                {
                    awardIndex = indexOf(cardPosition_, index + 1);
                }
                else
                {
                    awardIndex = cardPosition_[index] - 1;
                }
            }
            awards_[i].enabled = (i == awardIndex);
        }
        CMM.current.playSoundEffect("Audio/goldenAwardsCountryButton");
    }


    //刷新
    public void OnUpdata()
    {
        // Ten draws and SequenceChange clear their highlights before the subclass reloads the pool
        // data.
        if (istrintableTen_ || trintableType_ == PRIVORATrintableType.SequenceChange)
        {
            for (int i = 0; i < awards_.Length; ++i)
            {
                awards_[i].enabled = false;
            }
        }
        StartCoroutine(loadOrdinary());
    }
    /// <summary>
    /// 为跑马灯准备数据
    /// </summary>
    private IEnumerator addChatInfo(bool isPaoma, PRIVORAItemGroupItem itemGroupItem)
    {
        // Posts on the SystemHorse channel only when flagged; every call still waits one frame, so
        // the lines go out one frame apart.
        if (isPaoma)
        {
            string chatInfo = GetTrintableName(trintableType_);
            DFCGM.current.chatManager.SendChatInfo(string.Format(DFCI.DFClocalize("俱乐部从<color=#ff7200>{0}</color>中获得了{1}"), chatInfo, DFCGM.current.PRIVORAPlayerClub.GetGroupItemName(itemGroupItem)), PRIVORAChatChannel.SystemHorse);
        }
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// 获取当前是什么转盘类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private string GetTrintableName(PRIVORATrintableType type)
    {
        switch (type)
        {
            case PRIVORATrintableType.FixedGrade:
                return DFCI.DFClocalize("幸运转转乐活动");
            case PRIVORATrintableType.BestOpenGrade:
                return DFCI.DFClocalize("钻石夺宝活动");
            case PRIVORATrintableType.SequenceChange:
                return DFCI.DFClocalize("VIP夺宝活动");
            case PRIVORATrintableType.Card:
                return DFCI.DFClocalize("球探转盘");
            case PRIVORATrintableType.SuperDrawCard:
                return DFCI.DFClocalize("无敌欧皇");
            case PRIVORATrintableType.Hotspot:
                return DFCI.DFClocalize("热点转盘");

            default:
                return "";
        }
    }
    //关闭按钮
    private void CloseClick()
    {
        // Closing opens the activity board for every type except SuperDrawCard, and always
        // switches back to the home music.
        if (trintableType_ != PRIVORATrintableType.SuperDrawCard)
        {
            CMM.current.ui.showScale<PRIVORAAllActivityBoard>("Prefabs/UI/Active/");
        }
        CMM.current.playBackgroudMusic("Audio/Home/community");
    }
}
