/*
 * A Unity panel that shows the result of a ten-item draw and handles what the player does next.
 * loadData starts IELoadData, which fills the grid one item per frame and sorts the drawn cards
 * into the list fields. addCardInfo then posts chat announcements for the high-tier cards in each
 * list and clears that list. The buttons start coroutines that share these lists, the discounted
 * cost in tempCostNumber and the b_isClicked / b_isreDrawClicked guards: draw again, redraw,
 * rebuild the club, re-select the captain, share, or close. Closing may post the held-back
 * announcements and opens the sign board for newly signed cards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gets its data only through loadData, which can be called again on the same instance to replace
/// the shown draw.
/// </summary>
public class DrawTenPanel : CCMaskBehaviour
{
    [SerializeField]
    private RectTransform gridObject_;

    [SerializeField]
    private Button close_;

    [SerializeField]
    private Button oneMore_;

    [SerializeField]
    private RectTransform normalTrans_;

    [SerializeField]
    private RectTransform reclubTrans_;

    [SerializeField]
    private Button reClubButton_;

    [SerializeField]
    private Button closeBtn_;

    [SerializeField]
    private Button closeVipBtn_;

    [SerializeField]
    private Text spend_;

    [SerializeField]
    private RectTransform reDrawTrans_;

    [SerializeField]
    private Button reDrawBtn_;

    [SerializeField]
    private Button reDrawCloseBtn_;

    [SerializeField]
    private Text lastDrawNum_;

    [SerializeField]
    protected Image logoImage_;

    [SerializeField]
    protected Button shareButton_;

    private ItemGroup itemGroup_;

    private DrawCard drawCard_;

    /// <summary>
    /// This same component, fetched in Start; the draw-again and redraw coroutines call loadData
    /// through it to refill the panel with the new result.
    /// </summary>
    private DrawTenPanel drawTenPanel_;

    /// <summary>
    /// Starts at 1000 but is replaced by drawCard.giveMoney on every load. It is the coin amount
    /// quoted in the draw-again prompt.
    /// </summary>
    private int extraMoneyBase_ = 1000;

    /// <summary>
    /// Cost of one more draw after any discount, set at the end of IELoadData; again and
    /// oneMoreClick compare it with the player's scout tickets and diamonds.
    /// </summary>
    private int tempCostNumber;

    /// <summary>
    /// Drawn cards whose id matches a SignBaller cardId; closeClick shows them on
    /// SignNewBallerBoard, and a new draw clears it first.
    /// </summary>
    private List<Card> signCardList = new List<Card>();

    private List<Card> cardToCardSoulStoneList = new List<Card>();

    /// <summary>
    /// Subset of signCardList whose ability is Legend, DiamondCard or GodCard; announced by
    /// addCardInfo, which then clears it.
    /// </summary>
    private List<Card> signCardNoSignBoardList = new List<Card>();

    /// <summary>
    /// Every non-null drawn item, whatever its type; announced and cleared only for FetterLevelUp
    /// draws.
    /// </summary>
    private List<Card> allCardList = new List<Card>();

    private List<Card> cardSoulStoneList = new List<Card>();

    private bool busy;
    private float detal;

    /// <summary>
    /// True until the first load, which then waits one frame before touching the grid.
    /// </summary>
    private bool isItem = true;
    /// <summary>
    /// Guard so a second confirm cannot start a redraw while one is in progress.
    /// </summary>
    private bool b_isreDrawClicked;
    /// <summary>
    /// Same guard for the draw-again request.
    /// </summary>
    private bool b_isClicked;

    private void Start()
    {
        drawTenPanel_ = gameObject.GetComponent<DrawTenPanel>();
        close_.onClick.AddListener(closeClick);
        oneMore_.onClick.AddListener(again);
        reClubButton_.onClick.AddListener(reClub);
        closeBtn_.onClick.AddListener(closeClick);
        closeVipBtn_.onClick.AddListener(closeClick);
        reDrawBtn_.onClick.AddListener(reSelectCaption);
        reDrawCloseBtn_.onClick.AddListener(closeClick);
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(value: false);
        shareButton_.gameObject.SetActive(value: false);
        reclubTrans_.gameObject.SetActive(value: false);
        normalTrans_.gameObject.SetActive(value: true);
        
        // While guide step 6201 is pending and 6203 is not, only the redraw section is shown, with
        // both the normal and the rebuild-club sections hidden.
        if (GM.current.playerClub.needGuide(6201) && !GM.current.playerClub.needGuide(6203))
        {
            normalTrans_.gameObject.SetActive(value: false);
            reclubTrans_.gameObject.SetActive(value: false);
            reDrawTrans_.gameObject.SetActive(value: true);
            lastDrawNum_.gameObject.SetActive(value: false);
        }
    }
    
    public void loadData(ItemGroup itemGroup, DrawCard drawCard)
    {
        drawCard_ = drawCard;
        itemGroup_ = itemGroup;
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(value: true);
        StartCoroutine(IELoadData(itemGroup_, drawCard_));
    }

    public IEnumerator IELoadData(ItemGroup itemGroup, DrawCard drawCard)
    {
        // Only the first load waits for the end of a frame; later loads rebuild the grid at once.
        if (isItem) {
            isItem = false;
            yield return new WaitForEndOfFrame();
        }

        // Clears the previous draw's grid items so a second loadData does not stack results.
        UIExtend.CCRemoveAllChildren(gridObject_);
        drawCard_ = drawCard;
        extraMoneyBase_ = drawCard.giveMoney;
        // The current SignBaller entries; a drawn Card counts as newly signed when its id equals
        // one of their cardIds.
        SignBaller[] currentSignBaller = CCEntityFactory.createBySource<SignBaller>();
        for (int i = 0; i < itemGroup.groupItems.Length; i++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[i];
            // Null slots are skipped entirely: no card, no grid item, no frame wait.
            if (itemGroupItem == null)
            {
                continue;
            }

            // A Card is built for every item type so that all items can be added to allCardList
            // and passed to the grid item.
            var card = CCEntityFactory.create<Card>(itemGroupItem.id);
            allCardList.Add(card);
            if (itemGroup.groupItems[i].type == ClassType.Card)
            {
                int j = 0;
                for (int length = currentSignBaller.Length; j < length; j++)
                {
                    if (card.id == currentSignBaller[j].cardId)
                    {
                        signCardList.Add(card);
                        var abilityEnum = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card, false);
                        if (abilityEnum is FIFAAbilityEnum.Legend or FIFAAbilityEnum.DiamondCard or FIFAAbilityEnum.GodCard)
                        {
                            signCardNoSignBoardList.Add(card);
                        }
                        // Stops at the first matching SignBaller, so a card is added at most once
                        // per drawn item.
                        break;
                    }
                }
            }else if (itemGroup.groupItems[i].type == ClassType.CardToCardSoulStone)
            {
                cardToCardSoulStoneList.Add(card);
            } else if (itemGroup.groupItems[i].type == ClassType.CardSoulStone)
            {
                cardSoulStoneList.Add(card);
            }
            
            // One DrawCardItem per non-null item; the wait that follows makes the items appear one
            // frame apart.
            CMM.current.ui.show<DrawCardItem>(gridObject_).loadData(card, drawCard, itemGroup.groupItems[i].type);
            yield return new WaitForEndOfFrame();
        }

        // Discount is a percentage with integer division. For example cost 299 at 80 gives
        // 299*80/100 = 239, with the fraction dropped; without a discount the full cost is used.
        tempCostNumber = (GM.current.playerClub.isDiscountendDraw(drawCard_.id) ? (drawCard_.costNumber * GM.current.playerClub.DiscountValue(drawCard_.id) / 100) : drawCard_.costNumber);
        spend_.text = "x" + tempCostNumber;
        // FetterLevelUp draws announce every drawn card. Otherwise the three lists are announced
        // now only if guide 6201 is done or 6103 is still pending. In the remaining case
        // closeClick announces signCardNoSignBoardList, because its condition is exactly the
        // opposite one.
        if (drawCard_ != null && drawCard_.type == DrawCardType.FetterLevelUp)
        {
            StartCoroutine(addCardInfo(allCardList, AddDrawCardType.FetterLevelUpHorse));
        }
        else if (!GM.current.playerClub.needGuide(6201) || GM.current.playerClub.needGuide(6103))
        {
            // The three coroutines run side by side, each posting at most one message per frame
            // for its own list.
            StartCoroutine(addCardInfo(signCardNoSignBoardList, AddDrawCardType.DrawCardHorse));
            StartCoroutine(addCardInfo(cardToCardSoulStoneList, AddDrawCardType.CardToCardSoulStoneHorse));
            StartCoroutine(addCardInfo(cardSoulStoneList, AddDrawCardType.CardSoulStoneHorse));
        }
    }
    
    private void addCard(string FIFAAbilityLevel, string color, string cardName, AddDrawCardType type)
    {
        // Stays empty if type matches none of the cases below, and the empty message is still
        // posted.
        string message = "";
        switch (type)
        {
            case AddDrawCardType.FetterLevelUpHorse:
                message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>默契卡<color={2}>{3}</color>。"), color,
                    FIFAAbilityLevel, color, cardName);
                break;
            case AddDrawCardType.CardSoulStoneHorse:
                message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星合约碎片<color={2}>{3}</color>。"), color,
                    FIFAAbilityLevel, color, cardName);
                break;
            case AddDrawCardType.CardToCardSoulStoneHorse:
                // Only the 世界级 level gets this longer form. It uses a fixed #ffb100 colour in
                // place of the passed one and adds the club name as {4} and the scout name as {5}.
                if (FIFAAbilityLevel.Equals("世界级"))
                {
                    var scoutName = "普通球探";
                    // The scout name depends only on whether the draw is a FixTime draw.
                    if (drawCard_.type == DrawCardType.FixTime)
                        scoutName = "位置球探";
                    message = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{4}</color>俱乐部从<color=#ff7200>{5}</color>获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，升星在即。"),
                        "#ffb100",  FIFAAbilityLevel, "#ffb100", cardName, GM.current.playerClub.name, scoutName);
                }
                else
                {
                    message = string.Format(l.localize("俱乐部获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，升星在即。"), color,
                        FIFAAbilityLevel, color, cardName);
                }
                break;
            case AddDrawCardType.DrawCardHorse:
                if (FIFAAbilityLevel.Equals("世界级"))
                {
                    var scoutName = "普通球探";
                    if (drawCard_.type == DrawCardType.FixTime)
                        scoutName = "位置球探";
                    message = string.Format(l.localize("<color=#ff7200>恭喜:</color><color=#ff7200>{4}</color>俱乐部从<color=#ff7200>{5}</color>获得<color={0}>{1}</color>球星<color={2}>{3}</color>合约，球队实力大增。"),
                        "#ffb100",  FIFAAbilityLevel, "#ffb100", cardName, GM.current.playerClub.name, scoutName);
                }
                else
                {
                    message = string.Format(l.localize("俱乐部签约了<color={0}>{1}</color>球星<color={2}>{3}</color>，球队实力大增。"), color,
                        FIFAAbilityLevel, color, cardName);
                }

                break;
        }

        // The same message goes to two channels, BigHorn and Wolrd, each with a channel id built
        // as "areaId=channel". The false argument is passed to both calls.
        var channelId = $"{GM.current.playerClub.getAreaId()}={ChatChannel.BigHorn}";
        GM.current.im.addChat(new ChatData
        {
            message = message, userNickName = GM.current.playerClub.name, channel = ChatChannel.BigHorn,
            channelId = channelId
        }, false);
        var channelId2 = $"{GM.current.playerClub.getAreaId()}={ChatChannel.Wolrd}";
        GM.current.im.addChat(new ChatData
        {
            message = message, userNickName = GM.current.playerClub.name, channel = ChatChannel.Wolrd,
            channelId = channelId2
        }, false);
    }

    /// <summary>
    /// Posts one announcement for each GodCard, DiamondCard or Legend card in the list, waiting a
    /// frame after every card. Cards of any other ability post nothing but still take a frame.
    /// </summary>
    private IEnumerator addCardInfo(List<Card> CardList, AddDrawCardType type)
    {
        // Iterates a copy, so the list can be changed by other coroutines during the frame waits
        // without breaking the loop.
        foreach (var card in CardList.ToArray())
        {
            var fifaAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card, false);
            if (fifaAbility == FIFAAbilityEnum.GodCard)
            {
                addCard("神级", "red", card.name, type);
            }
            else if (fifaAbility == FIFAAbilityEnum.DiamondCard)
            {
                addCard("世界级", "#ff6000", card.name, type);
            }
            else if (fifaAbility == FIFAAbilityEnum.Legend)
            {
                addCard("传说级", "yellow", card.name, type);
            }

            yield return new WaitForEndOfFrame();
        }

        // The list to clear is chosen by type rather than by the CardList argument, which matches
        // the pairings used at the call sites. Clearing stops a later call from announcing the
        // same cards twice.
        switch (type)
        {
            case AddDrawCardType.FetterLevelUpHorse:
                allCardList.Clear();
                break;
            case AddDrawCardType.CardSoulStoneHorse:
                cardSoulStoneList.Clear();
                break;
            case AddDrawCardType.CardToCardSoulStoneHorse:
                cardToCardSoulStoneList.Clear();
                break;
            case AddDrawCardType.DrawCardHorse:
                signCardNoSignBoardList.Clear();
                break;
        }
    }

    private void closeClick()
    {
        // Posts the announcement that IELoadData held back during this guide state.
        if (GM.current.playerClub.needGuide(6201) && !GM.current.playerClub.needGuide(6103))
        {
            StartCoroutine(addCardInfo(signCardNoSignBoardList, AddDrawCardType.DrawCardHorse));
        }

        // Background-music preference is stored per channel, area and account. A flag of 0 turns
        // the music on, any other value turns it off, and with no saved data it is turned on.
        var key = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}_SysDiskData";
        var diskData = DiskDataFactory.createFromDisk<SysDiskData>(key);
        if (diskData != null)
        {
            if (diskData.flagOfBackgroudMusic == 0)
            {
                CMM.current.backgroudMusic.enabled = true;
            }
            else
            {
                CMM.current.backgroudMusic.enabled = false;
            }
        }
        else
        {
            CMM.current.backgroudMusic.enabled = true;
        }

        // The sign board opens only when at least one drawn card matched a SignBaller.
        if (signCardList.ToArray().Length != 0)
        {
            CMM.current.ui.show<SignNewBallerBoard>().loadData(signCardList.ToArray());
        }

        GM.current.playerClub.closeGuide(6202);
        UIExtend.CCClose(transform, true);
    }

    private void reSelectCaption()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            string.Format(l.localize("您是否需要重新选队长并更换<color=#FF0000>首抽球员</color>？")), "").OnConfirm =
            delegate { StartCoroutine(reSelectCaptionClick()); };
    }

    /// <summary>
    /// Drops from the club's cards every card whose id appears in addCards or selectCaptionCard.
    /// For example cards {1,2,3} with addCards {2} and selectCaptionCard {3} leave {1}. It then
    /// removes items whose id is in addItems and resets the listed guide steps on the server before
    /// switching to captain selection.
    /// </summary>
    private IEnumerator reSelectCaptionClick()
    {
        var cards = new List<Card>();
        for (int i = 0, length = GM.current.playerClub.cards.Length; i < length; i++)
        {
            var card = GM.current.playerClub.cards[i];
            bool containAddCard = true;
            // Each null array is skipped, so with both null no card is removed.
            if (GM.current.playerClub.addCards != null)
            {
                for (int j = 0, addLength = GM.current.playerClub.addCards.Length; j < addLength; j++)
                {
                    Card addCard = GM.current.playerClub.addCards[j];
                    if (card.id == addCard.id)
                    {
                        containAddCard = false;
                    }
                }
            }

            if (containAddCard)
            {
                if (GM.current.playerClub.selectCaptionCard != null)
                {
                    for (int j = 0, selLength = GM.current.playerClub.selectCaptionCard.Length; j < selLength; j++)
                    {
                        var selCard = GM.current.playerClub.selectCaptionCard[j];
                        if (card.id == selCard.id)
                        {
                            containAddCard = false;
                        }
                    }
                }
            }

            if (containAddCard)
            {
                cards.Add(card);
            }
        }

        // The local card list is replaced before the server call, so it stays trimmed even if the
        // guide reset below fails.
        GM.current.playerClub.cards = cards.ToArray();

        // Items are filtered only when both arrays exist; otherwise the item list is left as is.
        if (GM.current.playerClub.items != null && null != GM.current.playerClub.addItems)
        {
            List<Item> items = new List<Item>();
            for (int i = 0, length = GM.current.playerClub.items.Length; i < length; i++)
            {
                bool containAddItem = true;
                var item = GM.current.playerClub.items[i];
                for (int j = 0, addLength = GM.current.playerClub.addItems.Length; j < addLength; j++)
                {
                    Item addItem = GM.current.playerClub.addItems[j];
                    if (item.id == addItem.id)
                    {
                        containAddItem = false;
                    }
                }

                if (containAddItem)
                {
                    items.Add(item);
                }
            }

            GM.current.playerClub.items = items.ToArray();
        }

        GM.current.SendGuideTaskId("钻石抽重建");
        var wrapper = new GFDataCenter.resetGuideStateWrapper();
        wrapper.guideIdArray = "6100,6101,6200,6201,6202,6203,6204";
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops without writing the guide state to memory and
        // without changing scene.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        StartCoroutine(ToSelectCaption());
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Flags the club as re-selecting, shows the loading board, then loads the Community scene
    /// after 0.7 seconds.
    /// </summary>
    protected IEnumerator ToSelectCaption()
    {
        GM.current.playerClub.isReSelect = true;
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    private void reClub()
    {
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            string.Format(l.localize("重新创建俱乐部将从创建俱乐部名开始，并更换<color=#FF0000>首抽球员</color>。您是否需要重建俱乐部更换<color=#FF0000>首抽球员</color>？")), "").OnConfirm =
            delegate { StartCoroutine(reClubClick()); };
    }

    private IEnumerator reClubClick()
    {
        GM.current.SendGuideTaskId("钻石抽重建");
        // Both buttons stay disabled while the request runs and are re-enabled only if it fails;
        // on success they stay disabled.
        closeBtn_.interactable = false;
        reClubButton_.interactable = false;

        var wrapper = new againSetClubInfoWrapper();
        wrapper.guideIds =
            "1,21,22,71,72,73,88,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123,140,141,142,143,144,145";

        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            closeBtn_.interactable = true;
            reClubButton_.interactable = true;
            yield break;
        }

        wrapper.syncToMemory();
        // Applied after the server result has been written to memory.
        GM.current.playerClub.enterGame = false;

        var cacheKey = $"{CMM.current.gameConfig.channelId}_{CMM.current.user.areaId}_{CMM.current.user.accountId}";
        // Match settings live under the same per-account prefix with a _MatchDiskData suffix; a
        // fresh object is used when nothing is saved.
        MatchDiskData matchDiskData =
            DiskDataFactory.createFromDisk<MatchDiskData>(cacheKey + "_" + "MatchDiskData");
        if (matchDiskData == null)
        {
            matchDiskData = new MatchDiskData();
        }

        matchDiskData.flagOfAutoPlay = 2;

        //杀掉IM
        GM.current.im.reset();
        // The settings with flagOfAutoPlay set to 2 are written back under the same key prefix
        // they were read from.
        matchDiskData.saveResponse(cacheKey);

        StartCoroutine(OnEnterGameClick());

        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator OnEnterGameClick()
    {
        yield return new WaitForEndOfFrame();
    }

    private void reDraw()
    {
        // With no redraws left, a 1.5-second message is shown and no confirm dialog opens.
        if (GM.current.playerClub.guideDrawCardCount <= 0)
        {
            CMM.current.ui.showSingletonMessage(l.localize("您的重抽次数已用完"), 1.5f);
            return;
        }

        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/",
            string.Format(l.localize("您是否需要重新抽取<color=#FF0000>首抽球员</color>？")), "").OnConfirm =
            delegate { StartCoroutine(reDrawClick()); };
    }

    private IEnumerator reDrawClick()
    {
        // Returns at once if a redraw is already running; the flag is reset on server error and at
        // the end.
        if (b_isreDrawClicked == true)
        {
            yield break;
        }

        b_isreDrawClicked = true;
        GM.current.SendGuideTaskId("钻石抽重建");
        signCardList.Clear();
        if (GM.current.playerClub.addCards != null)
        {
            var cardsList = new List<Card>();
            for (int i = 0, length = GM.current.playerClub.cards.Length; i < length; i++)
            {
                var card = GM.current.playerClub.cards[i];
                // Contains here uses the default equality of Card rather than the id comparison
                // used for items and in reSelectCaptionClick.
                if (!GM.current.playerClub.addCards.Contains(card))
                {
                    cardsList.Add(card);
                }
            }

            GM.current.playerClub.cards = cardsList.ToArray();
        }

        if (GM.current.playerClub.items != null && GM.current.playerClub.addItems != null)
        {
            List<Item> items = new List<Item>();
            for (int i = 0, length = GM.current.playerClub.items.Length; i < length; i++)
            {
                var contains = true;
                var item = GM.current.playerClub.items[i];
                for (int j = 0, addLength = GM.current.playerClub.addItems.Length; j < addLength; j++)
                {
                    var addItem = GM.current.playerClub.addItems[j];
                    if (item.id == addItem.id)
                    {
                        contains = false;
                    }
                }

                if (contains)
                {
                    items.Add(item);
                }
            }

            GM.current.playerClub.items = items.ToArray();
        }

        var wrapper = new DrawCardsWrapper();
        wrapper.drawCardId = drawCard_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            b_isreDrawClicked = false;
            yield break;
        }

        wrapper.syncToMemory();

        // Refills this panel with the new result; a null itemGroup leaves the old draw on screen.
        if (wrapper.itemGroup != null)
        {
            drawTenPanel_.loadData(wrapper.itemGroup, drawCard_);
        }

        // The DrawCardBoard opens only when GetCardsLenght finds a high-tier card or card contract
        // and the first item is not FetterLevelUpDebris. The board is handed this panel as
        // drawTenPanel_.
        if (wrapper.itemGroup != null && GetCardsLenght(wrapper.itemGroup) && wrapper.itemGroup.firstGroupItem.type != ClassType.FetterLevelUpDebris)
        {
            DrawCardBoard currentDrawCardBoard = CMM.current.ui.showScale<DrawCardBoard>();
            currentDrawCardBoard.loadData(drawCard_);
            currentDrawCardBoard.drawTenTimes(wrapper.itemGroup, drawCard_);
            currentDrawCardBoard.drawTenPanel_ = this;
        }

        b_isreDrawClicked = false;
        yield return new WaitForEndOfFrame();
    }

    private void again()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        string commomStr;
        string colorStr = "";
        // Chooses the noun for the prompt: FetterLevelUp and CardGroup draws have their own, and
        // every other draw type uses 球员.
        if (drawCard_.type == DrawCardType.FetterLevelUp)
        {
            colorStr = "默契卡";
        }
        else if (drawCard_.type == DrawCardType.CardGroup)
        {
            colorStr = "卡组合约碎片";
        }
        else
        {
            colorStr = "球员";
        }

        // With enough scout tickets the prompt quotes the ticket cost. Otherwise it quotes the
        // shortfall twice, as diamonds to pay and tickets received; for example a cost of 240 with
        // 100 tickets quotes 140 and 140.
        if (GM.current.playerClub.scoutTicket >= tempCostNumber)
        {
            commomStr = string.Format(
                l.localize("确定用{0} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n购买<color=red>{1}金币</color>(<color=#FF6400>同时获赠十个{2}</color>)吗?"),
                tempCostNumber, extraMoneyBase_, colorStr);
        }
        else
        {
            commomStr = string.Format(
                l.localize("球探卷不足\n是否确定用{0} <sprite=Currency/Currency5 size=25/> 兑换{1} <sprite=ConsumeItem/ConsumeItem701 size=25/>\n 购买<color=red>{2}金币</color>(<color=#FF6400>同时获赠十个{3}</color>)吗?"),
                tempCostNumber - GM.current.playerClub.scoutTicket, tempCostNumber - GM.current.playerClub.scoutTicket,
                extraMoneyBase_, colorStr);
        }

        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", commomStr, "").OnConfirm =
            delegate { StartCoroutine(oneMoreClick()); };
    }

    private IEnumerator oneMoreClick()
    {
        // Shortfall is tickets still needed after using all scout tickets. It is negative when
        // tickets exceed the cost, so the check passes; for example a cost of 240 with 100 tickets
        // and 120 diamonds fails because 140 > 120.
        if (tempCostNumber - GM.current.playerClub.scoutTicket > GM.current.playerClub.diamond) // 钻石不足
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            b_isClicked = false;
            yield break;
        }

        // The diamond check above runs before this guard, so a second tap with too few diamonds
        // still shows the recharge board.
        if (b_isClicked == true)
        {
            yield break;
        }

        b_isClicked = true;
        signCardList.Clear();
        DrawCardsWrapper wrapper = new DrawCardsWrapper();
        wrapper.drawCardId = drawCard_.id;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }

        wrapper.syncToMemory();
        // The cached ticket count is kept only while the scout ticket item still has a positive
        // number; otherwise it is forced to 0.
        GM.current.playerClub.scoutTicket = GM.current.playerClub.getScoutTicketItem().number > 0 ? GM.current.playerClub.scoutTicket : 0;
        if (wrapper.itemGroup != null)
        {
            drawTenPanel_.loadData(wrapper.itemGroup, drawCard_);
        }

        if (wrapper.itemGroup != null && GetCardsLenght(wrapper.itemGroup) && wrapper.itemGroup.firstGroupItem.type != ClassType.FetterLevelUpDebris)
        {
            DrawCardBoard currentDrawCardBoard = CMM.current.ui.showScale<DrawCardBoard>();
            currentDrawCardBoard.loadData(drawCard_);
            currentDrawCardBoard.drawTenTimes(wrapper.itemGroup, drawCard_);
            currentDrawCardBoard.drawTenPanel_ = this;
        }

        b_isClicked = false;
        wrapper = null;
        yield break;
    }

    /// <summary>
    /// Returns true at the first non-null item that is a Card or CardToCardSoulStone and whose card
    /// ability is Legend, DiamondCard or GodCard. An empty group or one with no such item gives
    /// false.
    /// </summary>
    private bool GetCardsLenght(ItemGroup itemGroup)
    {
        for (int i = 0, length = itemGroup.groupItems.Length; i < length; i++)
        {
            var itemGroupItem = itemGroup.groupItems[i];
            if (itemGroupItem != null)
            {
                // A Card is built from each item id only to ask its ability, even for item types
                // that are not counted.
                var card = CCEntityFactory.create<Card>(itemGroupItem.id);
                var fifaAbility = (FIFAAbilityEnum)GM.current.playerClub.getCardFIFAAbility(card,false);
                if (fifaAbility == FIFAAbilityEnum.Legend || fifaAbility == FIFAAbilityEnum.DiamondCard ||
                    fifaAbility == FIFAAbilityEnum.GodCard)
                {
                    if (itemGroup.groupItems[i].type == ClassType.Card ||
                        itemGroup.groupItems[i].type == ClassType.CardToCardSoulStone)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the logo and hides the share, close and draw-again buttons, so these controls are out
    /// of view while the panel is shown for sharing.
    /// </summary>
    private void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(value: true);
        }

        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(value: false);
        }

        if (close_.gameObject.activeSelf)
        {
            close_.gameObject.SetActive(value: false);
        }

        if (oneMore_.gameObject.activeSelf)
        {
            oneMore_.gameObject.SetActive(value: false);
        }
    }
    
    /// <summary>
    /// After 0.2 seconds it shows a 1.5-second notice and waits it out. It then brings back the
    /// share, close and draw-again buttons, hides the logo and opens the share-target board.
    /// </summary>
    private IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(value: true);
        }

        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(value: false);
        }

        if (!close_.gameObject.activeSelf)
        {
            close_.gameObject.SetActive(value: true);
        }

        if (!oneMore_.gameObject.activeSelf)
        {
            oneMore_.gameObject.SetActive(value: true);
        }
        
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
    
}
