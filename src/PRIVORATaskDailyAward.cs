/*
 * Drives a seven-slot progress reward panel. It reads the item groups from the entity factory and
 * shows a slider and a current/target counter. For each slot it fills the icon, count and frames
 * from the first item of that slot's group, and sets the slot's state from the player's progress
 * and a parallel array of award records. Awake must run before load and before any click, because
 * they all index sevendayItemGroups, which Awake fills. Slot k always pairs with
 * sevendayItemGroups[k-1] and taskDailyAward[k-1], so both arrays need at least seven entries.
 */
using System;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// The seven slots are separate serialized fields, and each slot index appears in its field, its
/// click handler and its block in load, so changing the slot count touches all three.
/// </summary>
public class PRIVORATaskDailyAward : MonoBehaviour
{
    [SerializeField]
    private Slider slider_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem1_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem2_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem3_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem4_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem5_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem6_;
    [SerializeField]
    private PRIVORATask7DayAwardItem awardItem7_;
    [SerializeField]
    protected Text currentStarText_;

    /// <summary>
    /// Index k holds slot k+1's threshold (integration), the contexts used to build its displayed
    /// reward, and the itemGroup handed to tryGetAward; load treats the last element's threshold as
    /// the overall target.
    /// </summary>
    private PRIVORASevendayItemGroup[] sevendayItemGroups;

    void Awake()
    {
        // createBySource returns the whole PRIVORASevendayItemGroup table and nothing here filters
        // or sorts it, so the table's order decides which group goes with which slot.
        sevendayItemGroups = PRIVORAEntityFactory.createBySource<PRIVORASevendayItemGroup>();
    }

    void Start()
    {
        // GetComponentInChildren takes the first Button found under each slot; Start runs once per
        // component, so each button gets a single listener.
        awardItem1_.GetComponentInChildren<Button>().onClick.AddListener(click1);
        awardItem2_.GetComponentInChildren<Button>().onClick.AddListener(click2);
        awardItem3_.GetComponentInChildren<Button>().onClick.AddListener(click3);
        awardItem4_.GetComponentInChildren<Button>().onClick.AddListener(click4);
        awardItem5_.GetComponentInChildren<Button>().onClick.AddListener(click5);
        awardItem6_.GetComponentInChildren<Button>().onClick.AddListener(click6);
        awardItem7_.GetComponentInChildren<Button>().onClick.AddListener(click7);
    }

    /// <summary>
    /// Passes group 0's itemGroup and the 1-based slot number; this handler does not check the
    /// state that load set, so whether a claim is allowed is decided inside tryGetAward.
    /// </summary>
    private void click1()
    {
        if (awardItem1_.gameObject != null)
        {
            awardItem1_.tryGetAward(sevendayItemGroups[0].itemGroup, 1);
        }
    }

    /// <summary>
    /// Same pattern for slot 2, using group index 1; each later handler shifts both numbers by one.
    /// </summary>
    private void click2()
    {
        if (awardItem2_.gameObject != null)
        {
            awardItem2_.tryGetAward(sevendayItemGroups[1].itemGroup, 2);
        }
    }
    private void click3()
    {
        if (awardItem3_.gameObject != null)
        {
            awardItem3_.tryGetAward(sevendayItemGroups[2].itemGroup, 3);
        }
    }
    private void click4()
    {
        if (awardItem4_.gameObject != null)
        {
            awardItem4_.tryGetAward(sevendayItemGroups[3].itemGroup, 4);
        }
    }
    private void click5()
    {
        if (awardItem5_.gameObject != null)
        {
            awardItem5_.tryGetAward(sevendayItemGroups[4].itemGroup, 5);
        }
    }
    private void click6()
    {
        if (awardItem6_.gameObject != null)
        {
            awardItem6_.tryGetAward(sevendayItemGroups[5].itemGroup, 6);
        }
    }
    /// <summary>
    /// Last slot, group index 6; its threshold is also the panel's overall target.
    /// </summary>
    private void click7()
    {
        if (awardItem7_.gameObject != null)
        {
            awardItem7_.tryGetAward(sevendayItemGroups[6].itemGroup, 7);
        }
    }

    /// <summary>
    /// Refreshes the whole panel from cur, the player's current progress, and taskDailyAward, whose
    /// entries 0 to 6 hold the recorded state of slots 1 to 7; an array shorter than seven throws
    /// IndexOutOfRangeException partway through, after earlier slots are already updated.
    /// </summary>
    public void load(int cur, PRIVORAAsyncTaskDailyAward[] taskDailyAward)
    {
        // With cur 35 and a last threshold of 100 the counter reads 35/100, after the format
        // string goes through DFCI.DFClocalize.
        currentStarText_.text = String.Format(DFCI.DFClocalize("{0}/{1}"), cur, sevendayItemGroups[sevendayItemGroups.Length - 1].integration);
        slider_.maxValue = sevendayItemGroups[sevendayItemGroups.Length - 1].integration;
        // Slider.value is clamped to the slider's range, so a cur above the target shows a full
        // bar while the text still shows the raw cur.
        slider_.value = cur;
        // Each slot's reward is built from its group's contexts, and only firstGroupItem is
        // displayed even when the group holds more items.
        var itemGroup1 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[0].contexts);
        setItemInfo(itemGroup1.firstGroupItem, awardItem1_.img_, awardItem1_.gotCardText_, awardItem1_.qualityImg_, awardItem1_.debrisImg_);
        var itemGroup2 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[1].contexts);
        setItemInfo(itemGroup2.firstGroupItem, awardItem2_.img_, awardItem2_.gotCardText_, awardItem2_.qualityImg_, awardItem2_.debrisImg_);
        var itemGroup3 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[2].contexts);
        setItemInfo(itemGroup3.firstGroupItem, awardItem3_.img_, awardItem3_.gotCardText_, awardItem3_.qualityImg_, awardItem3_.debrisImg_);
        var itemGroup4 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[3].contexts);
        setItemInfo(itemGroup4.firstGroupItem, awardItem4_.img_, awardItem4_.gotCardText_, awardItem4_.qualityImg_, awardItem4_.debrisImg_);
        var itemGroup5 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[4].contexts);
        setItemInfo(itemGroup5.firstGroupItem, awardItem5_.img_, awardItem5_.gotCardText_, awardItem5_.qualityImg_, awardItem5_.debrisImg_);
        var itemGroup6 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[5].contexts);
        setItemInfo(itemGroup6.firstGroupItem, awardItem6_.img_, awardItem6_.gotCardText_, awardItem6_.qualityImg_, awardItem6_.debrisImg_);
        var itemGroup7 = PRIVORAEntityFactory.create<PRIVORAItemGroup>(sevendayItemGroups[6].contexts);
        setItemInfo(itemGroup7.firstGroupItem, awardItem7_.img_, awardItem7_.gotCardText_, awardItem7_.qualityImg_, awardItem7_.debrisImg_);

        // setCount receives the slot's threshold before the state is worked out; the same
        // three-way rule follows for every slot.
        awardItem1_.setCount(sevendayItemGroups[0].integration);
        // Waiting while cur is below the threshold, CanGet once it is reached, and Gotten only
        // when it is reached and the record also says Gotten. Example: threshold 30 and cur 35
        // with a record not Gotten gives CanGet; cur 25 gives Waiting even if the record says
        // Gotten.
        PRIVORASevendayTaskDailyState state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[0].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            // The record is read only after the threshold test passes, so a slot never shows
            // Gotten while cur is short of its threshold.
            if (taskDailyAward[0].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem1_.state = state;

        awardItem2_.setCount(sevendayItemGroups[1].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[1].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[1].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem2_.state = state;

        awardItem3_.setCount(sevendayItemGroups[2].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[2].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[2].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem3_.state = state;

        awardItem4_.setCount(sevendayItemGroups[3].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[3].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[3].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem4_.state = state;

        awardItem5_.setCount(sevendayItemGroups[4].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[4].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[4].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem5_.state = state;

        awardItem6_.setCount(sevendayItemGroups[5].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        if (cur >= sevendayItemGroups[5].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[5].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem6_.state = state;

        awardItem7_.setCount(sevendayItemGroups[6].integration);
        state = PRIVORASevendayTaskDailyState.Waiting;
        // This threshold is the same value used as the slider maximum, so slot 7 becomes CanGet
        // exactly when the bar is full.
        if (cur >= sevendayItemGroups[6].integration)
        {
            state = PRIVORASevendayTaskDailyState.CanGet;
            if (taskDailyAward[6].state == PRIVORASevendayTaskDailyState.Gotten)
            {
                state = PRIVORASevendayTaskDailyState.Gotten;
            }
        }
        awardItem7_.state = state;
    }


    /// <summary>
    /// Fills one slot's icon, caption, quality frame and debris overlay from a single item group
    /// entry. The caption starts as the count and both overlays start hidden, so types that set
    /// neither show only icon and count, while a few cases replace the caption with a name.
    /// </summary>
    private void setItemInfo(PRIVORAItemGroupItem itemGroupItem, Image img_, Text text_, Image qualityImg, Image debrisImg)
    {
        // The full card table is loaded on every call, though only the two soul stone cases read
        // it.
        var cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        // Stays 0 unless a soul stone case finds a matching card, and the sprite is then requested
        // with id 0.
        int cardId = 0;
        // A count of 50 reads x50.
        text_.text = "x" + itemGroupItem.number.ToString();
        qualityImg.gameObject.SetActive(false);
        debrisImg.gameObject.SetActive(false);
        switch (itemGroupItem.type)
        {
            // Currency-like types use one sprite per type, requested without an id.
            case PRIVORAClassType.ClubExp:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.ClubExp);
                    break;
                }
            case PRIVORAClassType.Money:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Money);
                    break;
                }
            case PRIVORAClassType.Diamond:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Diamond);

                    break;
                }
            case PRIVORAClassType.TacticsMoney:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.TacticsMoney);
                    break;
                }
            case PRIVORAClassType.QualifyScore:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.QualifyScore);
                    break;
                }
            case PRIVORAClassType.DoubleScore:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DoubleScore);
                    break;
                }
            case PRIVORAClassType.Energy:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Energy);
                    break;
                }
            case PRIVORAClassType.PopularityNumbers:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PopularityNumbers);
                    break;
                }
            case PRIVORAClassType.LeagueCount:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.LeagueCount);
                    break;
                }
            case PRIVORAClassType.HonorCup:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.HonorCup);
                    break;
                }
            case PRIVORAClassType.SocietyCount:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.SocietyCount);
                    break;
                }
            case PRIVORAClassType.ExpeditionMoney:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.ExpeditionMoney);
                    break;
                }
            case PRIVORAClassType.GoldenAwardsCount:
                {
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.GoldenAwardsCount);
                    break;
                }
            case PRIVORAClassType.PRIVORACardSoulStone:
                {
                    // The item record supplies the quality frame, while the icon comes from the
                    // matching card's resId rather than from the item.
                    var item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
                    for (int i = 0, iMax = cards.Length; i < iMax; i++)
                    {
                        // Picks the card whose id equals the entry's id and takes its resId as the
                        // sprite id.
                        cardId = cards.Where(a => a.id == itemGroupItem.id).FirstOrDefault().resId;
                    }
                    qualityImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.PRIVORACardSoulStone, cardId);
                    qualityImg.gameObject.SetActive(true);
                    // Soul stones show both the quality frame and the debris overlay.
                    debrisImg.gameObject.SetActive(true);
                    break;
                }
            // These types share one path: the icon comes from the item's own type and resId, and
            // both the frame and overlay sprites are chosen by its qualityId.
            case PRIVORAClassType.PRIVORADesignScrollDebris:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORAFreeArmorDebris:
            case PRIVORAClassType.PRIVORACoreGameProp:
            case PRIVORAClassType.PRIVORACoreGameSkillBook:
                {
                    var item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
                    img_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
                    qualityImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                    debrisImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
                    // Only the debris types listed here show the overlay, so PRIVORACoreGameProp
                    // and PRIVORACoreGameSkillBook end with it hidden while still showing the
                    // frame.
                    if (itemGroupItem.type == PRIVORAClassType.PRIVORAArmorDebris ||
                        itemGroupItem.type == PRIVORAClassType.PRIVORAConsumeItemDebris ||
                        itemGroupItem.type == PRIVORAClassType.PRIVORADesignScrollDebris ||
                        itemGroupItem.type == PRIVORAClassType.PRIVORAFreeArmorDebris)
                    {
                        debrisImg.gameObject.SetActive(true);
                    }
                    else
                    {
                        debrisImg.gameObject.SetActive(false);
                    }
                    qualityImg.gameObject.SetActive(true);
                    // The item name replaces the count caption, so these types show no count.
                    text_.text = item.name;
                    break;
                }
            case PRIVORAClassType.Badge:
                {
                    var clubLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
                    // The logo record chooses both the sprite category, through resType cast to
                    // PRIVORAClassType, and the sprite id.
                    img_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubLogo.resType, clubLogo.resId);
                    break;
                }
            case PRIVORAClassType.Jersey:
                {
                    var jersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
                    img_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(jersey.resId);
                    break;
                }
            case PRIVORAClassType.Card:
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
                    // Only this case re-activates the icon; the other cases leave its active state
                    // as they find it.
                    img_.gameObject.SetActive(true);
                    // The frame color comes from the player's club rating of this card via
                    // getCardFIFAAbility, not from a stored quality value.
                    var quality = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
                    qualityImg.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, quality);
                    qualityImg.gameObject.SetActive(true);
                    img_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                    break;
                }
            case PRIVORAClassType.CardToCardSoulStone:
                {
                    if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone)
                    {
                        // The entry's type is set to PRIVORACardSoulStone, so the sprite below is
                        // requested under the soul stone category.
                        itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
                    }
                    for (int i = 0, iMax = cards.Length; i < iMax; i++)
                    {
                        cardId = cards.Where(a => a.id == itemGroupItem.id).FirstOrDefault().resId;
                    }
                    // Unlike the PRIVORACardSoulStone case, neither the quality frame nor the
                    // debris overlay is turned on here.
                    img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, cardId);
                    break;
                }
            case PRIVORAClassType.SecretaryCloth:
                {
                    var fashion = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
                    // The icon comes from the fashion's badgeId, and its name replaces the count
                    // caption.
                    img_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(fashion.badgeId);
                    text_.text = fashion.name;
                    break;
                }
            default:
                {
                    // Any other type is looked up directly by its own type and the entry id.
                    img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
                    break;
                }
        }
    }
}
