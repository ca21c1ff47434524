/*
 * Runs a snowball-throwing prize panel. loadData fetches the activity from the server, caches its
 * reward groups, counters and costs in fields, and rebuilds the countdown, the free or paid labels
 * and every SnowBallAward box. The refresh, reveal and shoot actions each mask input, send their
 * own server wrapper and then restart loadData, whose closing setMask(false) lifts the mask. The
 * start action unmasks itself instead. Shot results drive the babydress Animator through integer
 * parameters and a parabola throw, and setBloodVaule maps the returned energy to a babystate
 * level. displayId_ carries a reveal result from IEdisplay into the next loadData, and shoot and
 * refresh clear it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnowBallWar : CCMaskBehaviour
{
    /// <summary>
    /// Driven through the integer parameters babystate, action, awrad, miss and baby. The code
    /// resets each of them to 0 as the resting value.
    /// </summary>
    [SerializeField]
    public Animator babydress;
    [SerializeField]
    protected Button[] buttonAward;
    [SerializeField]
    protected Text context_;
    [SerializeField]
    public Parabola parabola_;
    

    /// <summary>
    /// Filled by array index: before the round starts, box i shows groupItems[i]; once it starts,
    /// box i shows groupItems[positions[i] - 1].
    /// </summary>
    [SerializeField]
    protected SnowBallAward[] box_;

    [SerializeField]
    protected Button startBtn_;
    [SerializeField]
    protected CCLoadingBar bar_;
    [SerializeField]
    protected Button ruleBtn_;
    [SerializeField]
    protected Button rankBtn_;
    [SerializeField]
    protected Button updateBtn_;
    [SerializeField]
    protected Text countDowntTxt;
    [SerializeField]
    protected Button displayBtn_;
    [SerializeField]
    protected Text freeNumberText_;
    [SerializeField]
    protected Text freeObj_;
    [SerializeField]
    protected Text displayNumberText_;
    [SerializeField]
    protected Text displayObj_;
    [SerializeField]
    protected GameObject babyObj_;
    [SerializeField]
    protected GameObject mask_;
    [SerializeField]
    protected ParticleSystem updateFx_;
    [SerializeField]
    protected Button babyBtn_;
    [SerializeField]
    protected Button awardBtn_;
    [SerializeField]
    protected string[] missTxt;
    [SerializeField]
    protected string[] babyTxt;
    [SerializeField]
    protected string[] awradTxt;
    [SerializeField]
    protected Text updateAllTxt_;
    [SerializeField]
    protected Text displayAllTxt_;
    bool isEnd;
    /// <summary>
    /// Item numbers from the server, one per box and 1-based. Every use subtracts 1 before
    /// indexing, so each entry must be at least 1.
    /// </summary>
    int[] positions;

    /// <summary>
    /// Activity phase from the server. The action buttons refuse 0 and 2 with a message, and only
    /// phases below 2 get a countdown.
    /// </summary>
    int state_;

    /// <summary>
    /// 0 means the round has not started: the start button is shown and boxes list items in natural
    /// order.
    /// </summary>
    int snowBallState_;

    //全部奖励
    ItemGroup itemGroup_;

    //可以抽取的奖励
    ItemGroup consumeItemGroup_;

    //总量
    int totalEnergy_;

    //单次消耗钻石
    int consumeOneDiamond_;

    Vector3 pos;

    ItemGroup haveItemGroup_;

    ItemGroup showItemGroup_;
    //刷新消耗
    int refreshCurrency;

    /// <summary>
    /// Free shots. While above 0, a normal shot skips the diamond balance check.
    /// </summary>
    int freeNumber_;
    int totalNumber_;

    int freeRereshNumber_;

    int displayNumber_;

    /// <summary>
    /// Remaining refresh and reveal counts. UpdateClick and displayClick refuse to act at 0 or
    /// below.
    /// </summary>
    int updateSurplusNumber_;
    int displaySurplusNumber_;

    int displayDiamond_;

    /// <summary>
    /// Diamond price of a critical shot. It is checked against the club balance with no free-shot
    /// exemption.
    /// </summary>
    int critDiamond_;

    int[] displayInfo_;
    /// <summary>
    /// -99 means no reveal is pending. IEdisplay stores the server's displayId here, and loadData
    /// passes it to every box and waits an extra second when it is above 0.
    /// </summary>
    int displayId_;

    void Start()
    {
        startBtn_.onClick.AddListener(StartClick);
        ruleBtn_.onClick.AddListener(ruleClick);
        StartCoroutine(loadData());
        updateBtn_.onClick.AddListener(UpdateClick);
        displayBtn_.onClick.AddListener(displayClick);
        pos = babydress.transform.localPosition;
        displayId_ = -99;
        babyBtn_.onClick.AddListener(babyClick);
        awardBtn_.onClick.AddListener(awardClick);
    }
    /// <summary>
    /// Rewrites every cached field and every box from a fresh server snapshot rather than patching
    /// them, which is why each action coroutine simply restarts it.
    /// </summary>
    IEnumerator loadData()
    {
        SnowBallWrapper wrapper = new SnowBallWrapper();
        yield return StartCoroutine(wrapper.sync());
        // Stops before any cached field or view is touched.
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        itemGroup_ = wrapper.itemGroup;
        showItemGroup_ = wrapper.showItemGroup;
        totalEnergy_ = wrapper.totalEnergy;
        snowBallState_ = wrapper.snowBallState;
        state_ = wrapper.state;
        consumeItemGroup_ = wrapper.consumeItemGroup;
        startBtn_.gameObject.SetActive(snowBallState_ == 0);
        consumeOneDiamond_ = wrapper.consumeOneDiamond;
        haveItemGroup_ = wrapper.haveItemGroup;
        positions = wrapper.positions;
        refreshCurrency = wrapper.refreshCurrency;
        critDiamond_ = wrapper.critDiamond;

        displayDiamond_ = wrapper.displayDiamond;
        displayInfo_ = wrapper.displayInfo;

        // The reveal button shows only in the doup round state.
        displayBtn_.gameObject.SetActive(snowBallState_ == (int)snowBallState.doup);
        freeNumber_ = wrapper.freeNumber;
        totalNumber_ = wrapper.totalNumber;
        // Labels read remaining over total, taken from the same snapshot that sets the surplus
        // counters below.
        updateAllTxt_.text = string.Format("刷新\n{0}/{1}次", wrapper.refreshSurplusNumber, wrapper.refreshTotalNumber);
        displayAllTxt_.text = string.Format("透视\n{0}/{1}次", wrapper.displaySurplusNumber, wrapper.displayTotalNumber);
        updateSurplusNumber_ = wrapper.refreshSurplusNumber;
        displaySurplusNumber_ = wrapper.displaySurplusNumber;
        displayNumber_ = wrapper.freeDisplayNumber;
        freeRereshNumber_ = wrapper.freeRefreshNumber;

        // Free and paid labels exclude each other. With 2 free refreshes freeObj_ shows the count
        // and the cost label hides; at 0 the "x" + refreshCurrency label shows instead.
        freeNumberText_.text = "x" + refreshCurrency;
        freeObj_.gameObject.SetActive(freeRereshNumber_ > 0);
        freeObj_.text = "免费：" + freeRereshNumber_;
        freeNumberText_.gameObject.SetActive(freeRereshNumber_ <= 0);

        displayObj_.gameObject.SetActive(displayNumber_ > 0);
        displayObj_.text = "免费：" + displayNumber_;
        displayNumberText_.gameObject.SetActive(displayNumber_ <= 0);
        displayNumberText_.text = "x" + displayDiamond_;


        // For example, an endTime 90 s after the server time gives targetTime 90. The callback
        // given to CountDown restarts loadData so the panel refetches the phase.
        if ((state_ < 2) && wrapper.endTime >= wrapper.serverCurrentTime)
        {
            System.TimeSpan time =  wrapper.endTime - wrapper.serverCurrentTime;
            int targetTime = (int)time.TotalSeconds;
            var str = "";
            if(wrapper.state == 0)
            {
                str = "活动开始倒计时：";
            }
            else if(wrapper.state == 1)
            {
                str = "活动结束倒计时：";
            }
            CountDown(countDowntTxt, str, targetTime, (param) =>
            {
                StartCoroutine(loadData());
            });
        }
        else
        {
            countDowntTxt.text = "活动已结束";
        }
       
        // Boxes load one per frame.
        for (int i = 0; i < box_.Length; i++)
        {
            // Before the round starts or after the activity ends, box i gets groupItems[i] with
            // its own index and the -99 reveal id.
            if(snowBallState_ == 0 || state_ == 2)
            {
                box_[i].loadData(i, itemGroup_.groupItems[i], this, false, false, true, -99);
                
            }
            
            else
            {
                // In a running round, positions[i] = 4 makes box i use groupItems[3],
                // bestTableGotInfo[3] and displayInfo_[3]. The fifth argument is true when that
                // item was got or revealed, and the sixth when it was not got.
                box_[i].loadData(positions[i], itemGroup_.groupItems[positions[i] - 1], this, true
                , wrapper.bestTableGotInfo[positions[i] - 1] == 1 || displayInfo_[positions[i] - 1] == 1 , wrapper.bestTableGotInfo[positions[i] - 1] == 0, displayId_);

            }

            yield return new WaitForEndOfFrame();
        }

        // After a reveal, an extra second passes before the energy bar updates and the mask lifts.
        if(displayId_ > 0)
        {
          yield  return new WaitForSeconds(1f);
        }

        // Runs after the boxes so the energy drop sound and babystate follow the board update.
        setBloodVaule(wrapper.currentEnergy, totalEnergy_);
        setMask(false);

    }
    public void setMask(bool isMask)
    {
        mask_.gameObject.SetActive(isMask);
    }
    /// <summary>
    /// Refuses to start outside phase 1, using the same checks as the refresh and reveal buttons.
    /// </summary>
    void StartClick()
    {
        if(state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动未开始，请稍后重试"), 1.5f);
            return;
        }
        if(state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动已结束"), 1.5f);
            return;
        }
        CMM.current.playSoundEffectBackup5("Audio/SnowBall/bisaikaishi");
        StartCoroutine(IEstartClick());
        

    }
    /// <summary>
    /// Starts the round on the server, then reloads every box from the positions cached by the last
    /// loadData. It does not call loadData, so it clears the mask itself.
    /// </summary>
    IEnumerator IEstartClick()
    {
        setMask(true);
        startSnowBall startWarp = new startSnowBall();
        yield return StartCoroutine(startWarp.sync());
        if (startWarp.hasServerError)
        {
            setMask(false);
            yield break;
        }
        startWarp.syncToMemory();
        for (int i = 0; i < box_.Length; i++)
        {
            // setIsStart is called on each box before its loadData.
            box_[i].setIsStart();
            box_[i].loadData(positions[i], itemGroup_.groupItems[positions[i] - 1], this, true, false, true, -99); 
            yield return new WaitForEndOfFrame();
        }
        startBtn_.gameObject.SetActive(false);
        displayBtn_.gameObject.SetActive(true);
        context_.text = "点击物品可以射门";
        setMask(false);
        
    }

    /// <summary>
    /// Linear search for the first slot holding index. It returns 0 both for a match in slot 0 and
    /// when nothing matches.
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

    /// <summary>
    ///prizeSlot 正确的 missobj miss的, index_ ID值 speed 速度 delayTime 延时
    /// </summary>
    public void exeAnimator(GameObject prizeSlot,GameObject missobj, int index_, float speed, float delayTime,int actionIndex)
    {
        // Opens the shot confirm board with the first consume item, the crit price and the free
        // and total shot counts. The shot begins only from one of its two callbacks.
        var openObj = CMM.current.ui.show<SnowBallWarConfirmBoard>();
        openObj.loadData(consumeItemGroup_.groupItems[0], critDiamond_,freeNumber_,totalNumber_);
        openObj.OnConfirm = delegate ()
        {
            // A normal shot is blocked only when it costs diamonds, costs more than the club holds
            // and no free shot is left. For example, a cost of 50 with 30 diamonds and freeNumber_
            // 1 still shoots.
            if (consumeItemGroup_.groupItems[0].type == ClassType.Diamond &&
           consumeItemGroup_.groupItems[0].number > GM.current.playerClub.diamond && freeNumber_ <= 0)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                return;
            }
            CMM.current.playSoundEffectBackup5("Audio/SnowBall/touqiu2");
            StartCoroutine(IEShoot(prizeSlot, missobj, index_, speed, delayTime, false,actionIndex));
        };
        openObj.OnCritConfirm = delegate ()
        {
            // The crit path compares critDiamond_ with the balance and ignores free shots.
            if (consumeItemGroup_.groupItems[0].type == ClassType.Diamond &&
           critDiamond_ > GM.current.playerClub.diamond)
            {
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                return;
            }
            CMM.current.playSoundEffectBackup5("Audio/SnowBall/baoji");
            StartCoroutine(IEShoot(prizeSlot, missobj, index_, speed, delayTime, true, actionIndex));
        };
    }
    IEnumerator IEShoot(GameObject prizeSlot, GameObject missobj, int index_, float speed, float delayTime,bool isCarit,int actionIndex)
    {
        setMask(true);
        displayId_ = -99;
        // Above 70 energy, setBloodVaule has already set babystate to 0, so the reset and the
        // half-second wait run only at lower energy.
        if (number_ > 70)
        {
           
        }
        else
        {
            babydress.SetInteger("babystate", 0);
            yield return new WaitForSeconds(0.5f);
        }
        SnowBallShootWrapper wrapper = new SnowBallShootWrapper();
        wrapper.shootId = index_;
        // The server receives the crit flag as 1 or 0.
        wrapper.crit = isCarit ? 1 : 0;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            setMask(false);
            yield break;
        }
        wrapper.syncToMemory();

        // A hit throws at prizeSlot with parabola action 0 and picks Random.Range(1, 7), that is 1
        // to 6 because the int upper bound is exclusive, for the animator. A miss throws at
        // missobj and keeps the caller's actionIndex for both.
        if (wrapper.isSuccess == 1)
        {
             actionIndex = Random.Range(1, 7);
            parabola_.shoot(prizeSlot, speed, 0, 35f);
        }
        else
        {
            parabola_.shoot(missobj, speed, actionIndex, 35f);
        }
      
        // The throw action is held for 1 s, then reset to 0.
        babydress.SetInteger("action", actionIndex);
        yield return new WaitForSeconds(1f);

        babydress.SetInteger("action", 0);
        if (wrapper.isSuccess == 1)
        {
            // Animator values are 1-based (textIndex + 1) because 0 means idle; the text arrays and the
            // animator states must stay the same length.
            int textIndex = Random.Range(0, awradTxt.Length);
            babydress.SetInteger("awrad", textIndex + 1);
            context_.text = awradTxt[textIndex];

            // The position is captured before shaking so each repeat snaps back. Twenty repeats of
            // a 0.2 s move 10 units left plus an instant return last about 4 s, but stopAllAction
            // below ends the shake after about 2 s.
            Vector3 toupos = prizeSlot.gameObject.transform.localPosition;

            TransformExtend.runAction(prizeSlot.gameObject.transform, new CCSequence(new CCFiniteTimeAction[] {new CCRepeat(new CCSequence
            (new CCFiniteTimeAction[]{ new CCMoveTo(toupos + Vector3.left*10, 0.2f),
            new CCMoveTo(toupos, 0f)} ), 20) }));
        }
        else
        {
            // Same 1-based convention as the award text: 0 keeps the miss animation idle.
            int textIndex = Random.Range(0, missTxt.Length);
            babydress.SetInteger("miss", textIndex + 1);
            context_.text = missTxt[textIndex];
        }
       
        // The reaction text animation plays for 1 s, then both parameters return to 0.
        yield return new WaitForSeconds(1f);
        babydress.SetInteger("miss", 0);
        babydress.SetInteger("awrad", 0);

        // A hit waits one more second, stops the shake and opens the reward board with the
        // server's itemGroup.
        if(wrapper.isSuccess == 1)
        {
            yield return new WaitForSeconds(1f);
            TransformExtend.stopAllAction(prizeSlot.gameObject.transform); 
            CMM.current.playSoundEffectBackup5("Audio/SnowBall/dejiang");
            var cmp = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
            StartCoroutine(cmp.loadData(wrapper.itemGroup));

            // When paoma is 1, the first reward item is announced in chat.
            if(wrapper.paoma == 1)
            {
                StartCoroutine(addChatInfo(wrapper.itemGroup.groupItems[0]));
            }
        }


        // Runs for hits and misses alike; the reload shows the new energy and boxes and lifts the
        // mask.
        StartCoroutine(loadData());

    }
    /// <summary>
    /// Throws at babyObj_ at speed 200 on the client only, with no server call and no cost.
    /// </summary>
    void babyClick()
    {
        parabola_.shoot(babyObj_.gameObject, 200, 0, 35f);
        StartCoroutine(IEBabyClick());
    }

    /// <summary>
    /// Masks input for about 1.6 s while a random babyTxt entry and its 1-based baby animator value
    /// play.
    /// </summary>
    IEnumerator IEBabyClick()
    {
        setMask(true);
        yield return new WaitForSeconds(0.8f);
        CMM.current.playSoundEffectBackup5("Audio/SnowBall/zaren");
        int textIndex = Random.Range(0, babyTxt.Length);
        babydress.SetInteger("baby", textIndex + 1);
        context_.text = babyTxt[textIndex];
        yield return new WaitForSeconds(0.8f);
        CMM.current.playSoundEffectBackup5("Audio/SnowBall/tanqi");
        babydress.SetInteger("baby",0);
        setMask(false);

    }
    /// <summary>
    /// The last energy shown. It starts at 100, so a first load with less energy plays the drop
    /// sound; IEShoot also reads it.
    /// </summary>
    int number_ = 100;
    /// <summary>
    /// Tiers are checked from the lowest. For example, 45 falls in the 50-or-below tier, giving
    /// babystate 2 and a sound 0.5 s later. 10 or below and 11 to 30 both give babystate 3, but
    /// only 11 to 30 schedule the sound.
    /// </summary>
    public void setBloodVaule( int number,int all = 100)
    {
        // The drop sound plays only when the new value is lower than the previous one.
        if(number_ > number)
        {
            CMM.current.playSoundEffectBackup5("Audio/SnowBall/jianxue");
        }
        number_ = number;
        bar_.setValueMask(number, all);
        
        if(number_ <= 10)
        {
            babydress.SetInteger("babystate", 3);
        }
        else if(number_ <= 30)
        {
            babydress.SetInteger("babystate", 3);
            TransformExtend.runAction(transform, new CCSequence(new CCFiniteTimeAction[] {  new CCDelayTime(0.5f),
                new CCCallFunc((delegate{ CMM.current.playSoundEffectBackup5("Audio/SnowBall/qingwei"); })) }));

        }
        else if (number_ <= 50)
        {
            babydress.SetInteger("babystate", 2);
            TransformExtend.runAction(transform, new CCSequence(new CCFiniteTimeAction[] {  new CCDelayTime(0.5f),
                new CCCallFunc((delegate{ CMM.current.playSoundEffectBackup5("Audio/SnowBall/qingwei"); })) }));

        }
        else if (number_ <= 70)
        {
            babydress.SetInteger("babystate", 1);
        }
        else
        {
            babydress.SetInteger("babystate", 0);
        }
    }
    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var rule = CMM.current.ui.show<LeagueRule>();
        rule.load(RuleType.SnowBall);
        rule.setTitleText("雪球大战规则");

    }
    #region Views


    /// <summary>
    /// Calls isEnd on each box, one per frame. IEUpdate runs this alongside its own half-second
    /// wait.
    /// </summary>
    IEnumerator setIsEnd()
    {
        for (int i = 0; i < box_.Length; i++)
        {
            box_[i].isEnd();
            yield return new WaitForEndOfFrame();
        }


    }
    #endregion

    /// <summary>
    /// Checks the phase first, then the remaining refresh count, and only then asks for
    /// confirmation.
    /// </summary>
    void UpdateClick()
    {
        if (state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动未开始，请稍后重试"), 1.5f);
            return;
        }
        if (state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动已结束"), 1.5f);
            return;
        }
        if(updateSurplusNumber_ <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("刷新次数已用完"),1.5f);
            return;
        }
        var str = string.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 刷新所有物品？",refreshCurrency);
        // While free refreshes remain, the prompt shows the free count instead of the diamond
        // price.
        if(freeRereshNumber_ > 0)
        {
            str = string.Format("确定刷新所有物品 ? \n剩余免费次数: {0}", freeRereshNumber_);
          
        }
        var canvas = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", str, "");
        canvas.OnConfirm = delegate ()
        {
            StartCoroutine(IEUpdate());
        };



    }
    /// <summary>
    /// Clears any pending reveal and plays the refresh effect while boxes are ended, then asks the
    /// server to refresh and reloads.
    /// </summary>
    IEnumerator IEUpdate()
    {
        displayId_ = -99;
        updateFx_.Play();
        setMask(true);
        StartCoroutine(setIsEnd());
        yield return new WaitForSeconds(0.5f);
        CMM.current.playSoundEffectBackup5("Audio/SnowBall/shuaxin");
        getSnowBallUpDate wrapper = new getSnowBallUpDate();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            setMask(false);
            yield break;
        }
        wrapper.syncToMemory();
        StartCoroutine(loadData());


    }
    /// <summary>
    /// Mirrors UpdateClick using the reveal counters and displayDiamond_.
    /// </summary>
    void displayClick()
    {
        if (state_ == 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动未开始，请稍后重试"), 1.5f);
            return;
        }
        if (state_ == 2)
        {
            CMM.current.ui.showSingletonMessage(l.localize("活动已结束"), 1.5f);
            return;
        }
        if(displaySurplusNumber_ <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("透视次数已用完"), 1.5f);
            return;
        }
        var str = string.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 购买随机透视？", displayDiamond_);
        if(displayNumber_ > 0)
        {
            str = string.Format("确定随机透视? \n剩余免费次数: {0}", displayNumber_);
        }
        var canvas = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", str, "");
        canvas.OnConfirm = delegate ()
        {
            StartCoroutine(IEdisplay());
        };
      

    }
    /// <summary>
    /// Stores the server's reveal id before reloading so loadData hands it to the boxes and adds
    /// its extra second.
    /// </summary>
    IEnumerator IEdisplay()
    {
        CMM.current.playSoundEffectBackup5("Audio/SnowBall/toushi");
        setMask(true);
        getDisplaySnowBall wrapper = new getDisplaySnowBall();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            setMask(false);
            yield break;
        }
        wrapper.syncToMemory();
        displayId_ = wrapper.displayId;
        StartCoroutine(loadData());
    }

    /// <summary>
    /// Posts the same reward message to the BigHorn channel and, 0.1 s later, to the Wolrd channel.
    /// Each channelId is the area id, "=" and the enum name, so area 3 gives "3=BigHorn".
    /// </summary>
    IEnumerator addChatInfo(ItemGroupItem itemGroupItem)
    {
        yield return new WaitForSeconds(0.1f);

        var str = string.Format(l.localize("俱乐部从<color=#ff7200>{0}</color>中获得了{1}"), "雪球大战", GM.current.playerClub.GetGroupItemName(itemGroupItem));
        var worldChannelChatID4Send = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.BigHorn.ToString();
        GM.current.im.addChat(new ChatData
        {
            message = str,
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.BigHorn,
            channelId = worldChannelChatID4Send,
        }, false);
        yield return new WaitForSeconds(0.1f);

        var worldChannelChatID = GM.current.playerClub.getAreaId().ToString() + "=" + ChatChannel.Wolrd.ToString();
        GM.current.im.addChat(new ChatData
        {
            message = str,
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.Wolrd,
            channelId = worldChannelChatID,
        }, false);
    }

    /// <summary>
    /// Shows the full reward list held in showItemGroup_, which the last loadData cached.
    /// </summary>
    void awardClick()
    {
        var canvas = CMM.current.ui.show<SnowBallWarAwardBoard>();
        StartCoroutine(canvas.loadData(showItemGroup_));


    }

}
