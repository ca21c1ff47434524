/*
 * Drives one shop entry for a player card. loadData fills the card's visuals, price and position
 * text from a PRIVORACard and from the owning board's current lineup, and the buttons wired in
 * Start open the detail, star or tactics boards, or start a purchase. The price colour and
 * position colour set at load are reused later: FreshUI recolours the price, and buyClick asks for
 * confirmation when the position text is grey. Purchases run as coroutines guarded by the board's
 * isClick flag. Qualified players buy through the server wrapper and the board is reloaded;
 * unqualified players can buy two fixed card ids locally from the board's noviceData, which also
 * advances guide steps. The board reference stored by loadData is used by getAbilityValue, hasPos,
 * the click handlers and the fetter refresh, so loadData must run before any of them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/**
 * 球员购买单元
 */

public class PRIVORABuyCardItem : MonoBehaviour
{
    [SerializeField]
    protected Image cardBgImg_;//卡牌背景

    [SerializeField]
    protected Image cardItemImg_;//卡牌卡框

    [SerializeField]
    protected Text name_;//姓名

    [SerializeField]
    protected Image avatarImg_;//头像

    [SerializeField]
    protected Text position_;//位置

    [SerializeField]
    protected Image countryImage_;//国家图片

    [SerializeField]
    protected Image FIFAAbility_;//FIFA指数

    [SerializeField]
    protected Image starState_;//星状态挡板

    /// <summary>
    /// Indexed by card state minus one, so state 1 uses element 0; the array needs at least as many
    /// sprites as the highest state value.
    /// </summary>
    [SerializeField]
    protected Sprite[] stateIcons_;//不同星状态的图片

    [SerializeField]
    protected Button starCardButton_;//星级展示按钮

    [SerializeField]
    protected Button buyBtn_;//购买按钮

    [SerializeField]
    protected Text number_;//价格

    [SerializeField]
    protected Button cardBtn_;//卡牌按钮

    [SerializeField]
    protected Text skillTxt_;//技能名字

    [SerializeField]
    protected Image skillBSImg_;//攻防方向图片

    [SerializeField]
    protected Image recommendImg_;//战术球员推荐图片

    [SerializeField]
    protected Image stateBuffImage_;//状态光效图片

    [SerializeField]
    protected RectTransform fetterTransform;

    [SerializeField]
    protected RectTransform cardFetterTransform;

    [SerializeField]
    protected Button tacticBtn_;//策略卡牌筛选按钮

    [SerializeField]
    protected Button selectBtn_;//选中按钮

    [SerializeField]
    protected Image selectImg_;//选中黄色

    [SerializeField]
    protected Image selectBgImg_;//选中黑色

    protected bool isSelect;

    protected int index_;

    protected PRIVORAGuideTipType guideTip_;

    private PRIVORABuyCardItemBoard PRIVORABuyCardItemBoard_;

    private PRIVORACard buyCardInfo_;//卡牌信息

    /// <summary>
    /// Cached by loadData and used to pick the colour sprites; canRecommend compares it directly
    /// against the same-named field on lineup PRIVORACardItem objects.
    /// </summary>
    private int showFIFAAbility;

    private void Start()
    {
        // Handlers read the card and board stored by loadData, so clicks before loadData has run
        // would find them unset.
        buyBtn_.onClick.AddListener(buyClick);
        cardBtn_.onClick.AddListener(cardClick);
        starCardButton_.onClick.AddListener(starCardButton_click);
        tacticBtn_.onClick.AddListener(OnTacticsClick);
    }

    /// <summary>
    /// isBuy hides the buy button when true; UpdateFetter later reads that button's visibility and
    /// passes it to each fetter item.
    /// </summary>
    public void loadData(PRIVORACard privoRaCard, bool isBuy, PRIVORABuyCardItemBoard PRIVORABuyCardItemBoard)
    {
        buyCardInfo_ = privoRaCard;
        selectImg_.gameObject.SetActive(false);
        selectBgImg_.gameObject.SetActive(false);
        PRIVORABuyCardItemBoard_ = PRIVORABuyCardItemBoard;
        number_.text = buyCardInfo_.cardPrice.ToString();
        // White when affordable, red otherwise; for example, a price of 5 with 4 currency shows
        // red. FreshUI repeats this rule.
        number_.color = buyCardInfo_.cardPrice <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency ? Color.white : Color.red;
        avatarImg_.sprite = CMM.current.ui.createSprite<PRIVORACardNew>(privoRaCard.resId);
        name_.text = privoRaCard.name;
        // The formation of the board's current lineup drives both the position colour and the
        // recommendation check below.
        var formation = PRIVORABuyCardItemBoard.privoRaLineupBoard.getLineupData().formation;
        string pos = DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition1);
        // A second or third position of 0 is treated as absent, so positions 1,0,0 give one name,
        // while 1,0,3 give two names joined by a slash.
        if (privoRaCard.footballerPosition2 != 0)
        {
            pos += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition2);
        }
        if (privoRaCard.footballerPosition3 != 0)
        {
            pos += "/" + DFCGM.current.PRIVORAPlayerClub.getCardPosChName(privoRaCard.footballerPosition3);
        }
        position_.text = pos;
        // Grey marks a card with none of its positions in the formation; buyClick tests for
        // exactly this colour to decide whether to ask for confirmation.
        position_.color = havePos(formation, privoRaCard) ? Color.white : Color.grey;
        countryImage_.sprite = CMM.current.ui.createSprite<PRIVORACardCountry>(privoRaCard.countryId);
        showFIFAAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(privoRaCard);
        cardBgImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility);
        // One ability value picks three sprites from the same table: the background at the value
        // itself, the frame at plus 100 and the glow at plus 200, for example 80, 180 and 280.
        cardItemImg_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility + 100);
        stateBuffImage_.sprite = CMM.current.ui.createSprite<PRIVORANewCardColor>(showFIFAAbility + 200);
        buyBtn_.gameObject.SetActive(!isBuy);
        PRIVORACardSkill privoRaCardSkill = PRIVORAEntityFactory.create<PRIVORACardSkill>(privoRaCard.skillId1);
        skillTxt_.text = privoRaCardSkill.name;
        skillBSImg_.gameObject.SetActive(false);
        // State 0 hides the star overlay; any positive state shows it with the matching sprite.
        starState_.gameObject.SetActive(privoRaCard.state > 0);
        if (privoRaCard.state > 0)
        {
            starState_.sprite = stateIcons_[privoRaCard.state - 1];
        }
        if (haveRecommendPos(formation, privoRaCard, PRIVORABuyCardItemBoard.privoRaLineupBoard.lineupArea))
        {
            recommendImg_.gameObject.SetActive(true);
        }
        // Card fetters are drawn only when fetters are open; match fetters also need the server's
        // realFetterIds.
        UpdateCardFetter(privoRaCard.fetters);
        UpdateFetter(privoRaCard.fetters, DFCGM.current.PRIVORAPlayerClub.matchAttrs);
    }

    public PRIVORACard getCard() 
    {
        return buyCardInfo_;
    }

    public void setGuideTip(PRIVORAGuideTipType guideTip) 
    {
        guideTip_ = guideTip;
    }

    public PRIVORAGuideTipType getGuideTip() 
    {
        return guideTip_;
    }

    //判断球员当前的阵容下所有位置中是否有此位置。
    public bool havePos(PRIVORAFormation formation, PRIVORACard card)
    {
        // Linear scan over the formation slots that returns on the first slot whose cardPosition
        // equals any of the card's three positions.
        for (int i = 0; i < formation.positions.Length; ++i)
        {
            PRIVORAFormationPosInfo positionInfo = formation.positions[i];
            if (card.footballerPosition1 == positionInfo.cardPosition || card.footballerPosition2 == positionInfo.cardPosition || card.footballerPosition3 == positionInfo.cardPosition)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when some slot matches one of the card's positions, the lineup card at that slot
    /// has lower formation ability than this card, and the slot's cardIds list contains this card's
    /// id. A null lineupArea, a child without PRIVORACardItem, or empty cardIds make that slot not
    /// count.
    /// </summary>
    public bool haveRecommendPos(PRIVORAFormation formation, PRIVORACard card, PRIVORALineupArea lineupArea)
    {
        bool haveRecommend = false;
        if (formation.positions.Length > 0)
        {
            for (int i = 0; i < formation.positions.Length; ++i)
            {
                PRIVORAFormationPosInfo positionInfo = formation.positions[i];
                if (card.footballerPosition1 == positionInfo.cardPosition || card.footballerPosition2 == positionInfo.cardPosition || card.footballerPosition3 == positionInfo.cardPosition)
                {
                    if (lineupArea != null)
                    {
                        // getAbilityValue goes through the stored board's lineup, so it depends on
                        // loadData having stored the board.
                        var curCardAblity = getAbilityValue();
                        // Child i of lineupArea is read for formation slot i, so the children must
                        // be ordered like formation.positions.
                        PRIVORACardItem cardItem = lineupArea.transform.GetChild(i).GetComponent<PRIVORACardItem>();
                        if (cardItem != null)
                        {
                            int lineupCardItemAbility = cardItem.getAbilityValue();
                            if (curCardAblity > lineupCardItemAbility)
                            {
                                if (positionInfo.cardIds != null && positionInfo.cardIds.Length > 0)
                                {
                                    for (int j = 0; j < positionInfo.cardIds.Length; j++)
                                    {
                                        if (card.id == positionInfo.cardIds[j])
                                        {
                                            haveRecommend = true;
                                            break;
                                        }
                                    }
                                }
                            }                            
                        }
                    }
                }
                if (haveRecommend)
                    break;
            }
        }
        return haveRecommend;
    }

    /// <summary>
    /// Checks one given position against the slots. Unlike haveRecommendPos it compares the cached
    /// showFIFAAbility values and ignores cardIds; lineupArea must be non-null here.
    /// </summary>
    public bool canRecommend(PRIVORAFormation formation, PRIVORACardPostion footballerPostion, PRIVORALineupArea lineupArea)
    {
        for (int i = 0; i < formation.positions.Length; ++i)
        {
            PRIVORAFormationPosInfo positionInfo = formation.positions[i];
            if (footballerPostion == positionInfo.cardPosition)
            {
                PRIVORACardItem cardItem = lineupArea.transform.GetChild(i).GetComponent<PRIVORACardItem>();
                if (cardItem != null && this.showFIFAAbility > cardItem.showFIFAAbility)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //判断球员当前的阵容下所有位置中是否有此位置。
    public bool hasPos()
    {
        // Returns false instead of throwing when loadData has not supplied a board or card.
        return PRIVORABuyCardItemBoard_ != null && buyCardInfo_ != null && havePos(PRIVORABuyCardItemBoard_.privoRaLineupBoard.getLineupData().formation, buyCardInfo_); ;
    }

    //点击球衣弹出球员界面
    public virtual void cardClick() 
    {
        // The card, tactics and star handlers all stop when the club is not qualified; buyClick
        // handles that case separately.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            return;
        }
        // The tip is parented under the lineup board and receives the card, its formation-based
        // ability and whether fetters are open.
        var privoRaLineupCardTip = CMM.current.ui.showPRIVORAScale<PRIVORALineupCardTip>("Prefabs/UI/Lineup/", PRIVORABuyCardItemBoard_.privoRaLineupBoard.transform);
        privoRaLineupCardTip.privoRaLineupBoard = PRIVORABuyCardItemBoard_.privoRaLineupBoard;
        privoRaLineupCardTip.loadData(buyCardInfo_,getAbilityValue(), DFCGM.current.PRIVORAPlayerClub.fetterOpen);
    }

    //策略推荐点击
    private void OnTacticsClick()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORATacticsCardRecommendBoard>("Prefabs/UI/Lineup/", PRIVORABuyCardItemBoard_.privoRaLineupBoard.transform).LoadData(PRIVORABuyCardItemBoard_.privoRaLineupBoard.getLineupData().newTacticsAttackId);
    }

    public int getAbilityValue()
    {
        // The value depends on the current formation, so it can change when the formation changes,
        // without the card being reloaded.
        return buyCardInfo_.getAbilityValueByFormation(PRIVORABuyCardItemBoard_.privoRaLineupBoard.getLineupData().formation);
    }

    public void starCardButton_click() 
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAStarCardBorad>("Prefabs/UI/Lineup/");
    }

    public void UpdateCardFetter(PRIVORACardFetter[] fetters)
    {
        // With fetters closed the container is left as it is; otherwise it is cleared first, so a
        // reload does not duplicate items.
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen)
        {
            return;
        }
        cardFetterTransform.PRIVORARemoveAllChildren();
        if (fetters == null || fetters.Length == 0)
        {
            return;
        }

        for (int index = 0, length = fetters.Length; index < length; index++)
        {
            var cardFetter = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
            cardFetter.LoadData(fetters[index], transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
        }
    }

    /// <summary>
    /// Re-reads the stored card's fetters and the club's current matchAttrs; it needs loadData to
    /// have run.
    /// </summary>
    public void UpdateFetter()
    {
        UpdateFetter(buyCardInfo_.fetters, DFCGM.current.PRIVORAPlayerClub.matchAttrs);
    }

    private void UpdateFetter(PRIVORACardFetter[] fetters, PRIVORARandomAttrs privoRaRandomAttrs)
    {
        // The container is cleared first, then stays empty unless both the card fetters and the
        // server's realFetterIds exist.
        fetterTransform.PRIVORARemoveAllChildren();
        if (fetters == null || fetters.Length == 0)
        {
            return;
        }

        if (privoRaRandomAttrs == null || privoRaRandomAttrs.realFetterIds == null || privoRaRandomAttrs.realFetterIds.Length == 0)
        {
            return;
        }
        
        for (int index = 0, length = fetters.Length; index < length; index++)
        {
            // Each card fetter is paired with the server fetter of the same id. Items anchor to
            // the board transform at offset (130, 30), and the last argument is whether the buy
            // button is still visible.
            var serverCardFetter = privoRaRandomAttrs.GetServerCardFetter(fetters[index].id);
            var cardFetter = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", fetterTransform);
            cardFetter.LoadData(serverCardFetter, fetters[index], PRIVORABuyCardItemBoard_.transform, new Vector2(130, 30), buyBtn_.gameObject.activeSelf);
        }
        
    }

    #region Common Method
    //刷新UI
    public void FreshUI() 
    {
        // Same rule as in loadData; call it after the currency changes so other items recolour
        // their prices.
        number_.color = buyCardInfo_.cardPrice <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency ? Color.white : Color.red;
    }
    #endregion

    #region Server

    //购买
    private void buyClick() 
    {
        // Unqualified players may only buy the cards with ids 456 or 344, through the local
        // buyCard path; any other id is ignored silently.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            if (buyCardInfo_.id != 456 && buyCardInfo_.id != 344)
            {
                return;
            }
            CMM.current.playSoundEffect("Audio/Qualify/buy");
            StartCoroutine(buyCard());
            return;
        }
        else
        {
            //本地钱不够本地判断
            if (buyCardInfo_.cardPrice > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
            {
                CMM.current.playSoundEffect("Audio/Qualify/error");
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"), 1.5f);
                return;
            }

            // The purchase must leave the prep cards at or below maxBenchCardCount; for example, 7
            // cards with a maximum of 7 refuses the purchase.
            if (PRIVORABuyCardItemBoard_.privoRaLineupBoard.getAllPrepCardsNumber() + 1 > DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount)
            {
                CMM.current.playSoundEffect("Audio/Qualify/error");
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("替补席已满，请卖出球员！"), 1.5f);
                return;
            }

            // Relies on the grey colour set in loadData to mean the card has no slot in the
            // formation.
            if (position_.color == Color.grey)
            {
				CMM.current.playSoundEffect("Audio/hitButton");
				PRIVORAControllableConfirmBoard board = CMM.current.ui.showPRIVORAScale<PRIVORAControllableConfirmBoard>("Prefabs/Common/",
					DFCI.DFClocalize("此球员在场上没有适合位置\n是否购买？"), "");
				// The confirm board is moved under uiStay while keeping its local layout, because
				// worldPositionStays is false.
				board.transform.SetParent(CMM.current.uiStay.transform,false);

				// The purchase starts only on confirm; the board is passed in so the coroutine can
				// close it.
				board.OnConfirm = () =>
				{
					CMM.current.playSoundEffect("Audio/Qualify/buy");
					StartCoroutine(IEbuyCard(board));
				};
			}
            else {
                CMM.current.playSoundEffect("Audio/Qualify/buy");
                StartCoroutine(IEbuyCard());
            }
        }
    }

    //购买Effect
	IEnumerator IEbuyCard(PRIVORAControllableConfirmBoard board = null)
	{
		// isClick lives on the shared board, so while one purchase runs, taps on any item of the
		// same board are ignored.
		if (PRIVORABuyCardItemBoard_.isClick)
			yield break;
		PRIVORABuyCardItemBoard_.isClick = true;

		// The server wrapper takes an array of ids; here it holds just this card.
		int[] tempIds =new int[1];
		tempIds[0] = buyCardInfo_.id;

		yield return StartCoroutine(DFCGM.current.IEDFCbuyCardstWrapper(tempIds));

		// On error the confirm board is closed and the flag cleared, while the buy button stays
		// visible so the player can try again.
		if (DFCGM.current.isIEDFCbuyCardstWrapperError)
		{
			//如果是强制性购买的，放弃本次购买操作。
			//新手引导的时候这个确定不会出发
			if (board != null)
				UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);
			PRIVORABuyCardItemBoard_.isClick = false;
			yield break;
		}

		if (board != null)
			UIDFCExtend.PRIVORAClose(board.gameObject.transform, true);

		// After success the buy button is hidden, this item's guide tip is removed and the board
		// reloads its card list.
		buyBtn_.gameObject.SetActive(false);
		DFCGM.current.PRIVORAPlayerClub.rmoveGuideTip(this);

		PRIVORABuyCardItemBoard_.loadCardInfo();
	}

    //购买Effect
    IEnumerator buyCard() 
    {
        if (PRIVORABuyCardItemBoard_.isClick)
            yield break;
        PRIVORABuyCardItemBoard_.isClick = true;

        List<PRIVORACard> buyCards;
        // The card comes from the board's noviceData entry with this id. It is appended to a copy
        // of the club's cards and the lineup board is reloaded with the new list; no server
        // purchase call is made on this path.
        buyCards = DFCGM.current.PRIVORAPlayerClub.cards.ToList();

        DFCbuyCardInfo buyCardInfo = PRIVORABuyCardItemBoard_.noviceData.buyCards.FirstOrDefault(a => a.card.id == buyCardInfo_.id);
        buyCards.Add(buyCardInfo.card);
        DFCGM.current.PRIVORAPlayerClub.cards = buyCards.ToArray();
        PRIVORABuyCardItemBoard_.privoRaLineupBoard.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, PRIVORABuyCardItemBoard_.privoRaLineupBoard.getLineupMatchType());

        // Currency is deducted locally, before any guide sync.
        DFCGM.current.PRIVORAPlayerClub.myMatchCurrency -= buyCardInfo.card.cardPrice;
        // If step 304 is not passed, it is closed and steps 300–304 are synced. Otherwise, when
        // 506 is passed and 700 is not, 600, 601, 602 and 700 are synced. A sync error clears
        // isClick and stops here, after the card has been added and the currency deducted.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(304))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(304);
            var privoRaGuideNotForceWrapper1 = new PRIVORAGuideNotForceWrapper();
            privoRaGuideNotForceWrapper1.guideIds = "300,301,302,303,304";
            yield return StartCoroutine(privoRaGuideNotForceWrapper1.sync());

            if (privoRaGuideNotForceWrapper1.hasServerError)
            {
                PRIVORABuyCardItemBoard_.isClick = false;
                yield break;
            }

            // Server state is copied into memory only after a sync without errors.
            privoRaGuideNotForceWrapper1.syncToMemory();

            DFCGM.current.SendGuideTaskId(304);
        }
        else if (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && !DFCGM.current.PRIVORAPlayerClub.passGuide(700))
        {
            var privoRaGuideNotForceWrapper3 = new PRIVORAGuideNotForceWrapper();
            privoRaGuideNotForceWrapper3.guideIds = "600,601,602,700";
            yield return StartCoroutine(privoRaGuideNotForceWrapper3.sync());

            if (privoRaGuideNotForceWrapper3.hasServerError)
            {
                PRIVORABuyCardItemBoard_.isClick = false;
                yield break;
            }

            privoRaGuideNotForceWrapper3.syncToMemory();

            DFCGM.current.SendGuideTaskId(700);
        }
        UIDFCExtend.PRIVORAClose(PRIVORABuyCardItemBoard_.PRIVORAGuideBuyCard_.transform, true);

        // Shows community speak 400 if that step is not passed, otherwise 800 once 700 is passed
        // and 800 is not.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(400))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(400);
        }
        else if (DFCGM.current.PRIVORAPlayerClub.passGuide(700) && !DFCGM.current.PRIVORAPlayerClub.passGuide(800))
        {
            CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(800);
        }

        // The flag is cleared before the whole buy board is closed.
        PRIVORABuyCardItemBoard_.isClick = false;
        UIDFCExtend.PRIVORAClose(PRIVORABuyCardItemBoard_.transform, true);
    }
    #endregion
}
