/*
 * Card variant of the turntable board. loadOrdinary fetches the pool info from the server and
 * fills in the ten-draw cost cell, refresh price, card positions and discount badge, then loads
 * the first pool's items. A draw click runs AwardClick, which sends the single or the ten-draw
 * request depending on istrintableTen_ and keeps the returned itemGroup_. endTurntable later reads
 * itemGroup_ to open the result panels and post chat announcements. The refresh button asks for
 * confirmation, sends the update request, then disables every award and calls OnUpdata.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurntableCardBoard : TurntableBoard
{
    [SerializeField]
    protected Button ConfirmTenButton_;
    [SerializeField]
    protected TurntableRewardItemCell tenCell;
    [SerializeField]
    protected Text tenCellTxt;

    [SerializeField]
    protected Button UpdateButton_;
    [SerializeField]
    protected Image discountImage_;
    [SerializeField,Tooltip("0、1七八折图片 2、3七八折数量")]
    protected Sprite[] sprite_;

    private int refreshCurrency;

    private ItemGroup itemGroup_;

    public override void Awake()
    {
        base.Awake();
        ConfirmTenButton_.onClick.AddListener(TenClick);
        UpdateButton_.onClick.AddListener(UpdateClick);
    }

    /// <summary>
    /// Sets the ten-draw flag before the shared Click, so that AwardClick and endTurntable take
    /// their ten-draw branches.
    /// </summary>
    void TenClick()
    {
        istrintableTen_ = true;
        Click();
    }

    //加载普通池信息
    public override IEnumerator loadOrdinary()
    {
        turnTableIndex_ = -99;//千万别动！！！
        trintableType_ = TrintableType.Card;
        var industry = new getCardTurntableInfo();
        yield return StartCoroutine(industry.sync());

        // On a server error the coroutine stops before syncToMemory or any field is touched, so
        // the board keeps its previous data.
        if (industry.hasServerError)
        {
            yield break;
        }


        industry.syncToMemory();
        isNeedFx_ = false;
        corRound_ = 0;
        turnTableInfo_ = industry.turnTableInfos;

        refreshCurrency = industry.refreshCurrency;
        activityId_ = industry.activityId;

        // Shows the first group item of the first pool's ten-draw cost, so turnTableInfo_ and that
        // group must be non-empty.
        tenCell.loadData(turnTableInfo_[0].consumeTenItemGroup.groupItems[0]);
        tenCell.Changecount();

        tenCellTxt.text = industry.refreshCurrency.ToString();

        cardPosition_ = industry.positions;

        // Only discounts of 70 and 80 show a badge: 70 uses sprite_[0] and 80 uses sprite_[1]. Any
        // other value, such as 100, hides it.
        if (industry.discount == 70 || industry.discount == 80)
        {
            discountImage_.gameObject.SetActive(true);

            discountImage_.sprite = industry.discount == 70 ? sprite_[0] : sprite_[1];

        }else
            discountImage_.gameObject.SetActive(false);


        // Started without waiting, so loadOrdinary can finish before the items have loaded.
        StartCoroutine(loadItem(turnTableInfo_[0]));
    }

    public override void RuleClick()
    {

    }

    //点击抽奖按钮
    public override IEnumerator AwardClick()
    {
        // Both branches stop on a server error before the wheel is started. itemGroup_ is
        // overwritten only after a successful request, so endTurntable reads the last successful
        // result.
        if (istrintableTen_)
        {
            var industry = new getCardTurntableTenAward();
            yield return StartCoroutine(industry.sync());

            if (industry.hasServerError)
            {
                yield break;
            }

            industry.syncToMemory();

            paoma_ = industry.paoma;

            resultId_ = industry.resultId;

            TurrableTenClick(industry.itemGroup);
            itemGroup_ = industry.itemGroup;


            //这个需要放最后一行
            industry = null;
        }
        else
        {
            var industry = new getCardTurntableAward();
            yield return StartCoroutine(industry.sync());

            if (industry.hasServerError)
            {
                yield break;
            }

            industry.syncToMemory();

            // A paoma value of 1 is passed on as true and any other value as false.
            TurrableClick(industry.resultId, industry.itemGroup, industry.paoma == 1);
            itemGroup_ = industry.itemGroup;


            //这个需要放最后一行
            industry = null;

        }

    }

    //转盘结束之后
    public override IEnumerator endTurntable()
    {
        SetAwardActive(turntableIndex_);

        isEndTurntable = false;
        isTurntable = false;

        // The half-second pause comes after the spin flags are cleared and before the mask is
        // hidden and results are shown.
        yield return new WaitForSeconds(0.5f);

        mask_.gameObject.SetActive(false);

        if (istrintableTen_)
        {
            var industry = CMM.current.ui.show<TurntableCardTenPanel>();

            // The ten-draw panel opens even when itemGroup_ is null. The draw-card board is
            // stacked on top only when GetCardsLenght returns true for the group, and it is given
            // the panel reference.
            if(itemGroup_ != null)
                industry.loadData(itemGroup_);

            if (itemGroup_ != null &&  GM.current.playerClub.GetCardsLenght(itemGroup_))
            {
                var board = CMM.current.ui.showScale<DrawCardBoard>();
                board.drawTenTimes(itemGroup_, null);
                board.turntableCardTenPanel_ = industry;
            }
        }
        else
        {
            isUpdate = true;//开始轮回
            // Builds a card entity from the first item's id to read its ability tier and name.
            var industry = CCEntityFactory.create<Card>(itemGroup_.firstGroupItem.id);

            FIFAAbilityEnum fifaAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(industry);
            
            // Only the God, Diamond and Legend tiers post an announcement, each with its own label
            // and colour. Lower tiers post nothing.
            if (fifaAbility == FIFAAbilityEnum.GodCard)
                addCardSoulStoneHorse("神级", "red", industry.name, itemGroup_.firstGroupItem.type);

            else if (fifaAbility == FIFAAbilityEnum.DiamondCard)
                addCardSoulStoneHorse("世界级", "#ff6000", industry.name, itemGroup_.firstGroupItem.type);
            
            else if (fifaAbility == FIFAAbilityEnum.Legend)
                addCardSoulStoneHorse("传说级", "yellow", industry.name, itemGroup_.firstGroupItem.type);
            

            // This if has no braces, so it owns the inner if/else, and the following else-if pairs
            // with it. Top-tier cards wait on the draw-card board; other results get the confirm
            // board with the turntable sound. Types not listed show nothing.
            if (itemGroup_.firstGroupItem.type == ClassType.Card)
                if (fifaAbility == FIFAAbilityEnum.DiamondCard ||
                    fifaAbility == FIFAAbilityEnum.GodCard ||
                    fifaAbility == FIFAAbilityEnum.Legend)
                {
                    var board = CMM.current.ui.showScale<DrawCardBoard>();
                    yield return StartCoroutine(board.loadData(industry, true));
                }
                else
                {
                    var info = CMM.current.ui.show<CommonConfirmBoard>();
                    StartCoroutine(info.loadData(itemGroup_));
                    info.SetTurntable(this,"Audio/goldenAwardsTwoSame");
                }
            else if (itemGroup_.firstGroupItem.type == ClassType.CardToCardSoulStone)
            {
                // For a card converted to soul stones, the card is taken from the club's own cards
                // rather than the new entity, and the stone count is passed to the board.
                industry = CCAsyncNetEntityExtend.findById<Card>(GM.current.playerClub.cards, itemGroup_.firstGroupItem.id);

                if (fifaAbility == FIFAAbilityEnum.DiamondCard ||
                    fifaAbility == FIFAAbilityEnum.GodCard ||
                    fifaAbility == FIFAAbilityEnum.Legend)
                {
                    var board = CMM.current.ui.showScale<DrawCardBoard>();
                    yield return StartCoroutine(board.loadData(industry, true, true, industry.name, itemGroup_.firstGroupItem.number));
                }
                else
                {
                    var info = CMM.current.ui.show<CommonConfirmBoard>();
                    StartCoroutine(info.loadData(itemGroup_));
                    info.SetTurntable(this, "Audio/goldenAwardsTwoSame");
                }
            }
            else if (itemGroup_.firstGroupItem.type == ClassType.CardSoulStone ||
                     itemGroup_.firstGroupItem.type== ClassType.FetterLevelUpDebris)
            {
                var info = CMM.current.ui.show<CommonConfirmBoard>();
                StartCoroutine(info.loadData(itemGroup_));
                info.SetTurntable(this, "Audio/goldenAwardsTwoSame");
            }
                
        }
    }

    void addCardSoulStoneHorse(string FIFAAbilityLevel, string color, string cardName, ClassType type)
    {
        StartCoroutine(addIECardSoulStoneHorse(FIFAAbilityLevel, color, cardName, type));
    }

    IEnumerator addIECardSoulStoneHorse(string FIFAAbilityLevel, string color, string cardName, ClassType type)
    {
        string message = "";
        // The message template is picked by reward type. Types other than Card,
        // CardToCardSoulStone and FetterLevelUpDebris fall to the contract-fragment text.
        if (type == ClassType.Card || type == ClassType.CardToCardSoulStone)
        {
            // Only the 世界级 label uses the template that includes the club name, with fixed #ffb100
            // colours, so the color argument is not used there.
            if (FIFAAbilityLevel.Equals("世界级"))
            {
                message = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{0}</color>俱乐部从<color=#ff7200>转盘球探</color>获得<color={1}>{2}</color>球星<color={3}>{4}</color>合约，球队实力大增。"), GM.current.playerClub.name,"#ffb100",FIFAAbilityLevel, "#ffb100", cardName);
            }
            else
            {
                message = string.Format(l.localize("俱乐部从<color=#ff7200>转盘球探</color>获得<color={0}>{1}</color>球星合约<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName );
            }
        }
        else if (type == ClassType.FetterLevelUpDebris)
        {
            message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>默契卡<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);
        }
        else
        {
            message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星合约碎片<color={2}>{3}</color>，球队实力大增。"), color, FIFAAbilityLevel, color, cardName);
        }

        // The channel id is the area id, "=", then the channel value. The same message goes to the
        // big-horn channel first and, 0.1 seconds later, to the world channel.
        string channelId = GM.current.playerClub.getAreaId() + "=" + ChatChannel.BigHorn;


        GM.current.im.addChat(new ChatData(){
            message = message,
            userNickName = GM.current.playerClub.name,
            channel =  ChatChannel.BigHorn,
            channelId = channelId
        },false);

        yield return new WaitForSeconds(0.1f);
        channelId = GM.current.playerClub.getAreaId() + "=" + ChatChannel.Wolrd;
        GM.current.im.addChat(new ChatData(){
            message = message,
            userNickName = GM.current.playerClub.name,
            channel = ChatChannel.Wolrd,
            channelId = channelId
        },false);
    }

    void UpdateClick()
    {    
        // The refresh request is sent only from the confirm callback. The prompt shows the
        // refreshCurrency value stored by the last loadOrdinary.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format("确定消耗{0} <sprite=Currency/Currency5 size=25/> 刷新转盘？", refreshCurrency)).OnConfirm = () =>
        {
            StartCoroutine(IEUpdateClick());
        };
    }

    //刷新转盘
    IEnumerator IEUpdateClick()
    {
        var industry = new getCardTurntableUpDate();
        yield return StartCoroutine(industry.sync());

        if (industry.hasServerError)
        {
            yield break;
        }

        industry.syncToMemory();

        // Runs only after a successful refresh request.
        UpdateData();
    }

    //刷新界面
    public void UpdateData()
    {
        // Disables every award component and clears isUpdate before calling OnUpdata.
        for (int i = 0; i < awards_.Length; i++)
        {
            awards_[i].enabled = false;
        }
        isUpdate = false;

        OnUpdata();
    }
}
