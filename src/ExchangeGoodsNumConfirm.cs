/*
 * Shows a dialog for redeeming an exchange offer, where the player picks a redemption count and
 * sends the request. loadData(ExchangeInfo) is the entry point. It shows how much of the reward
 * the club holds, builds one cell per cost item, and sets maxNumber_ from holdings and the offer's
 * remaining count. The up, down and max handlers move sellNumber_ within that bound. OnOpen
 * submits sellNumber_ with the offer id, shows the granted items, reloads the parent board and
 * destroys this dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class ExchangeGoodsNumConfirm : CCMaskBehaviour {
    [SerializeField]
    private RectTransform needContent_;
    [SerializeField]
    protected Text openNumText_;
    [SerializeField]
    protected Text userHaveNumberText_;
    [SerializeField]
    protected Text itemNameText_;
    [SerializeField]
    protected Text receiveMoneyText_;
    [SerializeField]
    protected Button openButton_;
    [SerializeField]
    protected Button upButton_;
    [SerializeField]
    protected Button downButton_;
    [SerializeField]
    protected Button maxButton_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text count_;
    /// <summary>
    /// Club inventory entry matching the reward's type and id. It is assigned only when a match is
    /// found, so otherwise it keeps any earlier value.
    /// </summary>
    protected Item item_;
    /// <summary>
    /// Count the player will redeem. Up and down keep it between 1 and maxNumber_, but maxClick
    /// copies maxNumber_ directly, which can be 0.
    /// </summary>
    private int sellNumber_ = 1;
    /// <summary>
    /// Upper bound for sellNumber_, recomputed by loadData(ExchangeInfo) as the smaller of the
    /// affordable count and the offer's remaining count.
    /// </summary>
    private int maxNumber_;

    /// <summary>
    /// Kept so OnOpen can send this offer's id after the player picks a count.
    /// </summary>
    private ExchangeInfo exchangeInfo_;
    /// <summary>
    /// Listeners are added once per instance. The max button is hidden, but maxClick is still
    /// called by loadData.
    /// </summary>
    void Awake() {
        openButton_.onClick.AddListener(openClick);
        upButton_.onClick.AddListener(upClick);
        downButton_.onClick.AddListener(downClick);
        maxButton_.onClick.AddListener(maxClick);
        maxButton_.gameObject.SetActive(false);
    }

    /// <summary>
    /// The shown reward is the first entry of exchangeGroup, and the cost is every entry of
    /// itemGroup. exchangeGroup must hold at least one item, since index 0 is read without a check.
    /// </summary>
    public void loadData(ExchangeInfo exchangeInfo) {
        exchangeInfo_ = exchangeInfo;
        ClassType itemType = exchangeInfo.exchangeGroup.groupItems[0].type;
        int itemId = exchangeInfo.exchangeGroup.groupItems[0].id;

        Item[] item = GM.current.playerClub.items.Where((a) => { return a.type == itemType && a.id == itemId; }).ToArray();
        // The inventory count is shown first. For the currency types below it is replaced by the
        // matching club balance, and SocietyMoney shows 0 when the club has no society.
        if (item.Length != 0) {
            item_ = item[0];
            userHaveNumberText_.text = item_.number.ToString();
        } else {
            userHaveNumberText_.text = "0";
        }
        if (itemType == ClassType.Money) {
            userHaveNumberText_.text = GM.current.playerClub.money.ToString();
        } else if (itemType == ClassType.Diamond) {
            userHaveNumberText_.text = GM.current.playerClub.diamond.ToString();
        } else if (itemType == ClassType.TacticsMoney) {
            userHaveNumberText_.text = GM.current.playerClub.tacticsMoneyNumber.ToString();
        }
        else if (itemType == ClassType.Energy) {
            userHaveNumberText_.text = GM.current.playerClub.energy.ToString();
        }
        else if (itemType == ClassType.GoldenAwardsCount)
        {
            userHaveNumberText_.text = GM.current.playerClub.goldenAwardsNumber.ToString();
        }
        else if (itemType == ClassType.PopularityNumbers)
        {
            userHaveNumberText_.text = GM.current.playerClub.popularityNumbers.ToString();
        }
        else if (itemType == ClassType.LeagueCount)
        {
            userHaveNumberText_.text = GM.current.playerClub.leagueNumbers.ToString();
        }
        else if (itemType == ClassType.SocietyCount)
        {
            userHaveNumberText_.text = GM.current.playerClub.societyCount.ToString();
        }
        else if (itemType == ClassType.SocietyMoney) {
            userHaveNumberText_.text = GM.current.playerClub.society != null ? GM.current.playerClub.society.societyMoney.ToString() : "0";
        }

        int length = exchangeInfo.itemGroup.groupItems.Length;
        // Old cost cells are removed so that repeated loads do not stack rows.
        UIExtend.CCRemoveAllChildren(needContent_);
        // Each slot holds how many whole redemptions that cost item allows. Slots for costs the
        // player cannot cover stay 0.
        int[] userItemNumber=new int[length];
        for (int i = 0; i < length; i++) {
 
            DisplayItem needCell = CMM.current.ui.show(typeof(CupMatchRewardItemCell), needContent_) as DisplayItem;
            if (needCell != null) {
                needCell.loadData(exchangeInfo.itemGroup.groupItems[i]);
                needCell.ChangeTetColor( Color.white);
                // Diamonds are checked against the club balance and greyed out when short. Otherwise
                // their slot in userItemNumber is filled from the club balance.
                if(exchangeInfo.itemGroup.groupItems[i].type == ClassType.Diamond){
                    needCell.ChangeTxt(GM.current.playerClub.diamond);
                    if(GM.current.playerClub.diamond < exchangeInfo.itemGroup.groupItems[i].number){
                        needCell.ChangeTetColor(new Color(0.67f,0.67f,0.67f));
                } else {
                        // Integer division gives whole redemptions: 250 diamonds against a cost of
                        // 100 gives 2.
                        userItemNumber[i] = GM.current.playerClub.diamond / exchangeInfo.itemGroup.groupItems[i].number;
                }
                }else{
                    // Other costs read the held amount from the object the entity factory returns
                    // for the cost's type and id. A negative amount is displayed as 0.
                    Item ownedItem = CCEntityFactory.create(exchangeInfo.itemGroup.groupItems[i].type, exchangeInfo.itemGroup.groupItems[i].id) as Item;
                    needCell.ChangeTxt(ownedItem.number < 0 ? 0 : ownedItem.number);
                    if (ownedItem != null&&ownedItem.number>=exchangeInfo.itemGroup.groupItems[i].number)
                    {
                        // Holding 7 against a cost of 3 gives 2. Anything below the cost leaves
                        // the slot at 0 and greys the cell.
                        userItemNumber[i] = ownedItem.number / exchangeInfo.itemGroup.groupItems[i].number;
                    }
                    else{
                        needCell.ChangeTetColor(new Color(0.67f,0.67f,0.67f));
                }
            }
        }
        }
        // The value kept is the smallest entry. For slots {3, 5, 2} that gives 2. With no required
        // items the loop does not run and maxNumber_ keeps its earlier value.
        for (int i = 0; i < length; i++) {
            // i == 0 seeds the minimum with the first slot, so the previous maxNumber_ does not
            // leak in when at least one cost item exists.
            if (i == 0 || userItemNumber[i] < maxNumber_) {
                maxNumber_ = userItemNumber[i];
            }
        }
        sellNumber_ = 1;
        // Caps the bound by the offer's remaining redemptions. With a smallest slot of 2,
        // totalCount 5 and exchangedCount 4, the result is 1.
        maxNumber_ = maxNumber_ < exchangeInfo.totalCount - exchangeInfo.exchangedCount ? maxNumber_ : exchangeInfo.totalCount - exchangeInfo.exchangedCount;
        openNumText_.text = sellNumber_.ToString();
        // Fills the reward icon and name once the count bound is ready.
        loadData(exchangeInfo.exchangeGroup.groupItems[0]);
        // The count starts at the maximum rather than 1, because maxClick overwrites sellNumber_
        // and also plays the button sound. If any cost is short, the count becomes 0.
        maxClick();
    }

    /// <summary>
    /// Hides the quality frame first, so types whose branch does not re-enable it, such as Badge
    /// and Jersey, show no frame.
    /// </summary>
    private void loadData(ItemGroupItem itemGroupItem) {
        qualityAvatar_.gameObject.SetActive(false);
        loadData(itemGroupItem.type, itemGroupItem.id, itemGroupItem.number);
    }

    /// <summary>
    /// Every type check runs in turn rather than one branch being chosen, so later blocks overwrite
    /// earlier ones. Debris types match both the item block and the debris block, and the debris
    /// block's settings win.
    /// </summary>
    private void loadData( ClassType itemType, int itemId, int itemNumber) {
        
        if (itemType == ClassType.Card) {
            Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault((a) => { return a.id == itemId; });
            itemAvatar_.sprite = CMM.current.ui.createSprite( itemType, card.resId );
            debirsAvatar_.gameObject.SetActive(false);
            // The card's quality frame is picked from the club's FIFA ability value for that card
            // rather than from a quality id.
            int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, fifaAbility );
            itemNameText_.text = card.name;
        }

        if (itemType == ClassType.FetterLevelUpDebris)
        {
            Item levelUpDebris = CCEntityFactory.create(itemType, itemId) as Item;
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, levelUpDebris.resId);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, levelUpDebris.qualityId);
            itemNameText_.text = levelUpDebris.name;
        }
        if (itemType == ClassType.Armor || itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone || itemType == ClassType.ConsumeItem || itemType == ClassType.ConsumeItemDebris
           || itemType == ClassType.DesignScroll || itemType == ClassType.DesignScrollDebris || itemType == ClassType.FreeArmorDebris||itemType==ClassType.FreeArmorMaterial) {
            Item tmp = CCEntityFactory.create(itemType, itemId) as Item;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmp.qualityId);
            
            itemAvatar_.sprite = CMM.current.ui.createSprite( itemType, tmp.resId );
            itemNameText_.text = tmp.name;
        }
        // Debris types add the debris overlay on top of the item block's setup. Every other type
        // reaches the else branch, which hides the overlay before the later blocks run.
        if (itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone || itemType == ClassType.ConsumeItemDebris
           || itemType == ClassType.DesignScrollDebris || itemType == ClassType.FreeArmorDebris)
        {
            Item tmp = CCEntityFactory.create(itemType, itemId) as Item;
            debirsAvatar_.sprite = CMM.current.ui.createSprite( ClassType.DebrisColor, tmp.qualityId );
            debirsAvatar_.gameObject.SetActive(true);

            itemAvatar_.sprite = CMM.current.ui.createSprite( tmp.type, tmp.resId );
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, tmp.qualityId );
            // For this one soul stone id the overlay is hidden again, while the quality frame
            // stays shown.
            if (itemType == ClassType.CardSoulStone&&itemId == 99999)
            {
                debirsAvatar_.gameObject.SetActive(false);
            }
            itemNameText_.text = tmp.name;
        }else {
            debirsAvatar_.gameObject.SetActive(false);
        }

        // Currency-like types have no per-id entity. The icon comes from the type alone, and the
        // name comes from the ItemType row whose id equals the enum's integer value.
        if (itemType == ClassType.Money || itemType == ClassType.Diamond || itemType == ClassType.TacticsMoney
          || itemType == ClassType.ClubExp || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers
          || itemType == ClassType.LeagueCount || itemType == ClassType.SocietyCount || itemType == ClassType.ExpeditionMoney
            || itemType == ClassType.GoldenAwardsCount || itemType ==ClassType.VIPExp || itemType == ClassType.SocietySum 
            || itemType == ClassType.SocietyLeaguePoints || itemType == ClassType.SocietyReputationPoints || itemType == ClassType.SocietyMoney) {
            itemAvatar_.sprite = CMM.current.ui.createSprite( itemType );
            qualityAvatar_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            ItemType tmp = CCEntityFactory.createBySource<ItemType>().FirstOrDefault((a) => { return a.id == ( int )itemType; });
            itemNameText_.text = tmp.name;
        }

        if (itemType == ClassType.SecretaryCloth) {//秘书队服
            AssistantJersey tmp = CCEntityFactory.create<AssistantJersey>( itemId );
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, (int)ItemQuality.None );
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(tmp.badgeId);
            itemNameText_.text = tmp.name;
		}
        if (itemType == ClassType.SecretaryFashionCloth)
        {//秘书队服
            AssistantJerseyFashion tmp = CCEntityFactory.create<AssistantJerseyFashion>(itemId);
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmp.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(tmp.badgeId);
            itemNameText_.text = tmp.name;
        }

        if (itemType == ClassType.Badge)//队标
        {
            ClubTeamLogo tmp = CCEntityFactory.create<ClubTeamLogo>( itemId );
            itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)tmp.resType, tmp.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, (int)ItemQuality.None );
            debirsAvatar_.gameObject.SetActive(false);
            itemNameText_.text = tmp.name;
        }

        if (itemType == ClassType.Jersey)
        {//球衣
            CardJersey tmp = CCEntityFactory.create<CardJersey>( itemId );
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(tmp.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite( ClassType.ItemColor, (int)ItemQuality.None );
            debirsAvatar_.gameObject.SetActive(false);
            itemNameText_.text = tmp.name;
        }
        
    }

    /// <summary>
    /// Only refreshes the count label; the bound checks live in the click handlers.
    /// </summary>
    private void changeNumber() {
        openNumText_.text = sellNumber_.ToString();
    }

    protected void openClick() {
        StartCoroutine(OnOpen());
    }

    protected void upClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Uses >= so that a count already at or above the bound is left unchanged.
        if (sellNumber_ >= maxNumber_) {
            return;
        }
        sellNumber_++;
        changeNumber();
    }

    protected void downClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Keeps the count at 1 or above. Nothing changes when the count is already 1 or less.
        if (sellNumber_ <= 1) {
            return;
        }
        sellNumber_--;
        changeNumber();
    }

    protected void maxClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        sellNumber_ = maxNumber_;
        changeNumber();
    }

    private bool isClicked;
    /// <summary>
    /// Runs the redemption request once. isClicked is set before the server call, so further taps
    /// during the request start nothing.
    /// </summary>
    protected IEnumerator OnOpen() {
        if (isClicked) {
            yield break;
        }
        isClicked = true;
        ItemExchange itemExchange = new ItemExchange() { itemExchangeId = exchangeInfo_.id, count = sellNumber_ };
        // Waits for the server reply. On a server error the coroutine stops before local data is
        // changed.
        yield return StartCoroutine(itemExchange.sync());
        if (itemExchange.hasServerError) {
            yield break;
        }
        // Applies the server result to local state before the reward dialog is shown.
        itemExchange.syncToMemory();

        RechargeGiftItemConfirm rewardConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>(); 
        // Shows the granted items from the reply and waits until that dialog has loaded them.
        yield return StartCoroutine(rewardConfirm.onLoadData(itemExchange.itemGroup));

        // The board lookup walks up from this transform, so it must run before the dialog's object
        // is destroyed on the next line.
        UIExtend.CCFindInParents<ExchangeGoodsBoard>(transform).Onload();
        DestroyImmediate(transform.gameObject);
 
    }

}
