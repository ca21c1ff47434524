/*
 * Shows a popup with the details of one lineup item: an armor, skill book or prop, plus the card
 * it is attached to. From there it offers uninstall, use, replace and upgrade. The caller calls
 * loadPRIVORAData and then loadData, and Start wires the buttons. Uninstall and use run as
 * coroutines that call the server through wrapper objects. After that they update the club in
 * memory, refresh the lineup board and close the popup. The isClick and isChangeClick flags block
 * repeat taps while a coroutine runs. A prop with propType 10 shows a contract card with its
 * price, and using it goes through changeCardClick and IEchange instead of IEuse.
 */
using IFix;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 属性详细面板
/// </summary>
public class PRIVORAItemsDetailsPop : MonoBehaviour
{
    //道具品质图片
    [UnityEngine.SerializeField]
    protected Image itemQualityImg;

    //道具名称图片
    [UnityEngine.SerializeField]
    protected Text itemNameTxt;

    //道具图片
    [UnityEngine.SerializeField]
    protected Image itemAvatarImg;

    //道具物体
    [UnityEngine.SerializeField]
    protected GameObject porp;

    //卡牌品质图片
    [UnityEngine.SerializeField]
    protected Image cardQualityImg;

    //卡牌名称图片
    [UnityEngine.SerializeField]
    protected Text cardNameTxt;

    //卡牌图片
    [UnityEngine.SerializeField]
    protected Image cardAvatarImg;

    //卡牌物体
    [UnityEngine.SerializeField]
    protected GameObject cardObj;

    //卸下按钮
    [UnityEngine.SerializeField]
    protected Button uninstallBtn;

    //升级按
    [UnityEngine.SerializeField]
    protected Button levelUpBtn;

    //使用按钮
    [UnityEngine.SerializeField]
    protected Button useBtn;

    //替换按钮
    [UnityEngine.SerializeField]
    protected Button changeBtn;

    //备注
    [UnityEngine.SerializeField]
    protected Text itemMemoTxt;

    //关闭按钮
    [UnityEngine.SerializeField]
    protected Button closeBtn;

    /// <summary>
    /// Parent for the fetter items that UpdateCardFetter creates. Its children are cleared before
    /// each rebuild.
    /// </summary>
    [SerializeField]
    protected RectTransform cardFetterTransform;

    //球员合同价钱
    [SerializeField]
    protected Text cost_;

    /// <summary>
    /// Set by loadData. Every click handler reads it, so loadData must run before any button is
    /// pressed.
    /// </summary>
    private PRIVORALineupItem lineupItem_;
    /// <summary>
    /// When null, loadData hides the replace button. The uninstall, use, replace, upgrade and
    /// contract paths all call members on it.
    /// </summary>
    private PRIVORALineupBoard privoRaLineupBoard_;
    private PRIVORALineupCardTip privoRaLineupCardTip_;
    /// <summary>
    /// When true, loadData hides all four action buttons, whatever the item type.
    /// </summary>
    public bool isRankLineup_ = false;
    /// <summary>
    /// Upgrade row matched by item id in loadData, then handed to the upgrade panel by
    /// levelUpClick.
    /// </summary>
    PRIVORACoreGameArmorUpgrade coreGameArmorUpgrade_;

    /// <summary>
    /// Guide popup, opened in Start only while the club has not qualified. changeClick closes it.
    /// </summary>
    private PRIVORAGuideQualify_807 _privoraGuideQualify807 = null;

    /// <summary>
    /// Busy flag for uninstall and use. It is cleared when the coroutine ends or the server returns
    /// an error.
    /// </summary>
    private bool isClick;
    /// <summary>
    /// Separate busy flag for the contract-card path, so useClick can clear isClick at once after
    /// handing off.
    /// </summary>
    private bool isChangeClick;

    // Use this for initialization
    void Start()
    {
        // The guide is parented to the stay layer, not to this popup, so it can outlive this
        // panel.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
            _privoraGuideQualify807 = CMM.current.ui
                .show<PRIVORAGuideQualify_807>("Prefabs/UI/Guide/",
                    CMM.current.uiStay.transform);
        // Listeners are added only once, in Start. Button states are set later by loadData.
        uninstallBtn.onClick.AddListener(uninstallClick);
        closeBtn.onClick.AddListener(closeClick);
        useBtn.onClick.AddListener(useClick);
        changeBtn.onClick.AddListener(changeClick);
        levelUpBtn.onClick.AddListener(levelUpClick);
    }

    /// <summary>
    /// This must be called before loadData, because loadData reads isRankLineup_ and
    /// privoRaLineupBoard_.
    /// </summary>
    public void loadPRIVORAData(PRIVORALineupBoard privoRaLineupBoard, PRIVORALineupCardTip privoRaLineupCardTip = null,
        bool isRankLineup = false)
    {
        this.privoRaLineupBoard_ = privoRaLineupBoard;
        this.privoRaLineupCardTip_ = privoRaLineupCardTip;
        isRankLineup_ = isRankLineup;
    }

    /// <summary>
    /// Button visibility is decided in stages. First by item type, then by whether a card is
    /// attached. Later rank-lineup and null-board checks can only hide buttons, never show them.
    /// </summary>
    public void loadData(PRIVORALineupItem lineupItem)
    {
        PRIVORAClassType type = lineupItem.itemType;
        int id = lineupItem.itemId;
        this.lineupItem_ = lineupItem;

        // Only these three types fill the item panel. For any other type the item fields keep what
        // the prefab or an earlier call left there.
        if (type == PRIVORAClassType.PRIVORACoreGameArmor || type == PRIVORAClassType.PRIVORACoreGameSkillBook ||
            type == PRIVORAClassType.PRIVORACoreGameProp)
        {
            var item = PRIVORAEntityFactory.create(type, id) as PRIVORAItem;
            itemQualityImg.gameObject.SetActive(true);
            itemQualityImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            itemAvatarImg.sprite = CMM.current.ui.createSprite(type, item.resId);
            itemNameTxt.text = item.name;
            itemMemoTxt.text = item.memo;
        }

        // Example: an armor with armorType 5 gets the replace button here, while armorType 11 does
        // not. The checks below may still hide it.
        changeBtn.gameObject.SetActive(type == PRIVORAClassType.PRIVORACoreGameArmor && lineupItem.armorType != 11);
        // Use is offered only for props whose isActive is not 3. The contract price row below uses
        // the same condition.
        useBtn.gameObject.SetActive(type == PRIVORAClassType.PRIVORACoreGameProp && lineupItem.isActive != 3);

        if (DFCGM.current.PRIVORAPlayerClub.matchType ==  PRIVORAGameMatchType.Practice)
        {
            // In practice matches upgrading is never offered, and the upgrade row is not looked
            // up.
            levelUpBtn.gameObject.SetActive(false);
        }
        else
        {
            // Linear search over every upgrade row, for one whose id equals the item id.
            coreGameArmorUpgrade_ = PRIVORAEntityFactory.createBySource<PRIVORACoreGameArmorUpgrade>().FirstOrDefault(a =>
                a.id == lineupItem.itemId);
            // Upgrade is offered only for armor that has a PRIVORACoreGameArmorUpgrade row with the
            // same id.
            levelUpBtn.gameObject.SetActive(type == PRIVORAClassType.PRIVORACoreGameArmor && coreGameArmorUpgrade_ != null);
        }

        // A cardId above 0 means the item is attached to a card, so the card panel is filled.
        if (lineupItem.cardId > 0)
        {
            cardObj.SetActive(true);
            var card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == lineupItem.cardId);
            cardAvatarImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
            // The card's FIFA ability value is used as the index into the NewItemColor sprites for
            // the card frame.
            int fifaAbility = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, false);
            cardQualityImg.gameObject.SetActive(true);
            cardQualityImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, fifaAbility);
            cardNameTxt.text = card.name;
            // Only armor and skill books can be taken off a card. A prop attached to a card gets
            // no uninstall button.
            uninstallBtn.gameObject.SetActive(type == PRIVORAClassType.PRIVORACoreGameArmor ||
                                              type == PRIVORAClassType.PRIVORACoreGameSkillBook);
        }
        else
        {
            cardObj.SetActive(false);
            uninstallBtn.gameObject.SetActive(false);
        }

        //段位赛不可以替换卸载
        if (isRankLineup_)
        {
            uninstallBtn.gameObject.SetActive(false);
            useBtn.gameObject.SetActive(false);
            changeBtn.gameObject.SetActive(false);
            levelUpBtn.gameObject.SetActive(false);
        }

        //荣誉详细不可以替换
        if (privoRaLineupBoard_ == null)
        {
            changeBtn.gameObject.SetActive(false);
        }

        // Contract prop: the item panel is overwritten with the transfer card's picture and
        // fetters, and with the prop's own quality, name and memo.
        if (lineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameProp && lineupItem_.propType == 10)
        {
            var coreGames = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(lineupItem_.itemId);
            if (coreGames != null)
            {
                var card = PRIVORAEntityFactory.create<PRIVORACard>(coreGames.transferCard);
                if (card != null)
                {
                    UpdateCardFetter(card.fetters); //更新羁绊
                }

                porp.SetActive(true);
                itemAvatarImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                itemQualityImg.gameObject.SetActive(true);
                itemQualityImg.sprite =
                    CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, coreGames.qualityId);
                itemNameTxt.text = coreGames.name;
                itemMemoTxt.text = coreGames.memo;
            }

            // The price row is shown for contract props that can still be used, the same rule as
            // the use button.
            cost_.transform.parent.gameObject.SetActive(type == PRIVORAClassType.PRIVORACoreGameProp && lineupItem.isActive != 3);
            var addcard = PRIVORAEntityFactory.createBySource<QualifyAddCard>().FirstOrDefault(a => a.cardId == coreGames.transferCard);
            if (addcard != null)
            {
                cost_.text = addcard.hetongPrice.ToString();
                // White when affordable, red otherwise. Example: price 30 with 25 match currency
                // gives red, while price 25 gives white.
                cost_.color = addcard.hetongPrice <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency
                    ? cost_.color = Color.white
                    : Color.red;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the fetter list, one PRIVORALineUpFetterItem per entry. If the fetter system is
    /// closed it returns before clearing, so existing children stay. A null or empty array leaves
    /// the list empty.
    /// </summary>
    public void UpdateCardFetter(PRIVORACardFetter[] fetters)
    {
        if (!DFCGM.current.PRIVORAPlayerClub.fetterOpen) return;

        cardFetterTransform.PRIVORARemoveAllChildren();
        
        if(fetters == null || fetters.Length == 0)return;

        for (int i = 0, size = fetters.Length; i < size; i++)
        {
            var lineupItem = CMM.current.ui.show<PRIVORALineUpFetterItem>("Prefabs/UI/Lineup/", cardFetterTransform);
            lineupItem.LoadData(fetters[i], this.transform, Vector2.zero, DFCGM.current.PRIVORAPlayerClub.fetterOpen, false);
        }
    }

    /// <summary>
    /// The flag is set before the coroutine starts, so a second tap is ignored until IEuninstall
    /// clears it.
    /// </summary>
    private void uninstallClick()
    {
        if (isClick)
            return;
        isClick = true;
        StartCoroutine(IEuninstall());
    }

    /// <summary>
    /// When the club syncs to the server, the request runs first. On a server error only the flag
    /// is reset and nothing local changes.
    /// </summary>
    IEnumerator IEuninstall()
    {
        CMM.current.playSoundEffect("Audio/Qualify/off");
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            PRIVORAUninstallArmorWrapper function = new PRIVORAUninstallArmorWrapper();
            function.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            function.cardId = lineupItem_.cardId;
            function.armorId = lineupItem_.id;
            yield return StartCoroutine(function.sync());
            if (function.hasServerError)
            {
                isClick = false;
                yield break;
            }
            function.syncToMemory();
        }

        // Id and cardId are copied before uninstallArmor runs, because the lookups below need them
        // after the club has changed.
        int lineupitemid = lineupItem_.id;
        int cardId = lineupItem_.cardId;
        var isfetter = false;

        // Only armor with a fetterId above 0 marks the fetter display for a refresh after removal.
        if (lineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameArmor)
        {
            var item = PRIVORAEntityFactory.create(lineupItem_.itemType, lineupItem_.itemId) as PRIVORACoreGameArmor;
            if (item != null)
            {
                if (item.fetterId > 0)
                    isfetter = true;
            }
        }

        var myClub = DFCGM.current.PRIVORAPlayerClub;
        myClub.uninstallArmor(lineupItem_);

        if (privoRaLineupCardTip_ != null)
        {
            // Clears the card on the club's own lineup entry with the same id. The tip then shows
            // the card again, or closes if the club no longer has that card.
            myClub.privoRaLineupItems.FirstOrDefault(a => a.id == lineupitemid).cardId = 0;
            var card = myClub.cards.FirstOrDefault(a => a.id == cardId);
            if (card != null)
            {
                privoRaLineupCardTip_.updateData(card);
            }
            else
            {
                privoRaLineupCardTip_.transform.PRIVORAClose(true);
            }
        }


        if (isfetter)
        {
            privoRaLineupBoard_.refreshFetter();
        }

        // Refreshes the formation area and the items board, then clears the flag and closes this
        // popup.
        privoRaLineupBoard_.tacticAndFormationArea.OnCardPositionChanged(10);
        privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);
        isClick = false;
        transform.PRIVORAClose(false);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    void useClick()
    {
        if (isClick)
            return;
        isClick = true;
        //次数已用完: 个人属性提升使用次数-开始
        if (lineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameProp && !DFCGM.current.PRIVORAPlayerClub.isSureUseProp())
        {
            CMM.current.playSoundEffect("Audio/Qualify/error");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("道具使用次数上限"), 1.5f);
            isClick = false;
            return;
        }
        //-结束

        if (lineupItem_.itemType == PRIVORAClassType.PRIVORACoreGameProp && lineupItem_.propType == 10)
        {
            changeCardClick();
            isClick = false;
            return;
        }

        StartCoroutine(IEuse());
    }

    /// <summary>
    /// Unlike IEuninstall, this always calls the server. On an error it only resets the flag and
    /// leaves the popup open.
    /// </summary>
    IEnumerator IEuse()
    {
        CMM.current.playSoundEffect("Audio/Qualify/buy");
        var function = new PRIVORAUsePropWrapper();
        function.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        function.itemId = lineupItem_.itemId;
        yield return StartCoroutine(function.sync());
        if (function.hasServerError)
        {
            isClick = false;
            yield break;
        }

        function.syncToMemory();

        // Marks the club's squad as changed after a prop has been used.
        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;

        //更新个人属性才显示
        if (lineupItem_.propType == 1)
        {
            // For attribute props (propType 1), the buff board is reloaded and animated. A message
            // shows the attribute name and the raised value read from the server's nowMatchAttrs.
            privoRaLineupBoard_.privoRaLineupBuffBoard_.loadMatchAttrsAvtive();
            privoRaLineupBoard_.privoRaLineupBuffBoard_.playMatchAttrsEffect();
            string propertyType = DFCGM.current.PRIVORAPlayerClub.getAttributeName(function.nowMatchAttrs);
            string message = string.Format(DFCI.DFClocalize("全体球员{0}属性提升了{1}%"),
                DFCGM.current.PRIVORAPlayerClub.getAttributeNameChinese(propertyType),
                function.nowMatchAttrs.getValue<float>(propertyType));
            CMM.current.ui.showSingletonMessage(message, 1.5f);
        }

        // Same refresh and close sequence as uninstall, with a different argument for the
        // formation area.
        privoRaLineupBoard_.tacticAndFormationArea.OnCardPositionChanged(11);
        privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);
        isClick = false;
        transform.PRIVORAClose(false);
    }

    public void closeClick()
    {
        transform.PRIVORAClose(true);
    }

    /// <summary>
    /// Closes the guide, opens the replace panel under the lineup board, and hands it the board,
    /// tip and item. It then closes this popup.
    /// </summary>
    void changeClick()
    {
        if (_privoraGuideQualify807 != null)
        {
            _privoraGuideQualify807.transform.PRIVORAClose(false);
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORAItemsChange privoRaItemsChange =
            CMM.current.ui.showPRIVORAScale<PRIVORAItemsChange>("Prefabs/UI/Lineup/",
                privoRaLineupBoard_.transform);
        privoRaItemsChange.setPRIVORALineupBoard(privoRaLineupBoard_);
        privoRaItemsChange.setPRIVORALineupCardTip(privoRaLineupCardTip_);
        privoRaItemsChange.loadData(lineupItem_);
        closeClick();
    }
    
    /// <summary>
    /// Opens the upgrade panel with the upgrade row found in loadData, then closes this popup.
    /// </summary>
    void levelUpClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORAItemsLevelUp privoRaItemsLevelUp =
            CMM.current.ui.showPRIVORAScale<PRIVORAItemsLevelUp>("Prefabs/UI/Lineup/",
                privoRaLineupBoard_.transform);
        privoRaItemsLevelUp.setPRIVORALineupBoard(privoRaLineupBoard_);
        privoRaItemsLevelUp.setPRIVORALineupCardTip(privoRaLineupCardTip_);
        privoRaItemsLevelUp.loadData(lineupItem_, coreGameArmorUpgrade_);
        closeClick();
    }
    
    /// <summary>
    /// Checks run in order: the card is on a break, the club already has the card, then not enough
    /// currency. Each failure shows a message, resets isChangeClick and returns before the
    /// coroutine starts.
    /// </summary>
    void changeCardClick()
    {
        if (isChangeClick)
            return;
        isChangeClick = true;

        CMM.current.playSoundEffect("Audio/hitButton");

        //已休赛合同球员不可替换
        var coreGames = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(lineupItem_.itemId);
        if (coreGames != null && DFCGM.current.PRIVORAPlayerClub.bannedCardIds.Contains(coreGames.transferCard))
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("该合同球员已休赛，本场比赛不能使用！"), 1.5f);
            isChangeClick = false;
            return;
        }

        // Owning the same card blocks use. In a double-row match it blocks only when that card is
        // locked to this club.
        var havecards = privoRaLineupBoard_.GetHaveCards();
        var card = havecards.FirstOrDefault(a => a.id == coreGames.transferCard);
        if (card != null)
        {
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
            {
                if (card.lockClubId == DFCGM.current.PRIVORAPlayerClub.id)
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已拥有相同球员，不可使用！"), 1.5f);
                    isChangeClick = false;
                    return;
                }
            }
            else
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已拥有相同球员，不可使用！"), 1.5f);
                isChangeClick = false;
                return;
            }
        }

        var addcard =
            PRIVORAEntityFactory.createBySource<QualifyAddCard>().FirstOrDefault(a => a.cardId == coreGames.transferCard);
        // If the card has no price row, the currency check is skipped.
        if (addcard != null && addcard.hetongPrice > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
        {
            CMM.current.playSoundEffect("Audio/Qualify/error");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"), 1.5f);
            isChangeClick = false;
            return;
        }

        StartCoroutine(IEchange(coreGames));
    }

    /// <summary>
    /// On a server error the popup closes, unlike IEuse. On success the board is reloaded with the
    /// current lineup and the club's cards, then the items and fetters are refreshed.
    /// </summary>
    IEnumerator IEchange(PRIVORACoreGameProp coreGames)
    {
        CMM.current.playSoundEffect("Audio/Qualify/buy");

        var function = new PRIVORAUsePropWrapper();
        function.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        function.itemId = lineupItem_.itemId;
        yield return StartCoroutine(function.sync());

        if (function.hasServerError)
        {
            closeClick();
            isChangeClick = false;
            yield break;
        }

        function.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;

        var lineup = privoRaLineupBoard_.getLineupData();
        privoRaLineupBoard_.loadData(lineup, DFCGM.current.PRIVORAPlayerClub.cards, privoRaLineupBoard_.getLineupMatchType());

        privoRaLineupBoard_.PRIVORALineupItemsBoard_.updateData(-99, false);

        //刷新羁绊
        privoRaLineupBoard_.UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);

        isChangeClick = false;
        closeClick();
    }
}
