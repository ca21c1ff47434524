/*
 * Shows the three full-star reward tiers of one career league and the player's star progress in
 * it. loadData hides the panel and starts loadDataAsync, which fetches the player's career reward
 * record from the server with MatchCareer.sync. It then fills each tier's icon, star threshold and
 * claim state, and sums the stars of the league's CareerSmall stages to set the progress slider.
 * Tapping a tier passes the league id, the tier number (1, 2 or 3) and the summed stars to that
 * item's tryGetAward. leagueId_ and starsGot_ are written only by the coroutine, so a tap before
 * loading finishes uses the previous or zero values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

public class CareerBigAward : MonoBehaviour
{
    [SerializeField]
    Slider slider_;
    [SerializeField]
    Text sliderText_;
    [SerializeField]
    CareerBigAwardItem awardItem9_;
    [SerializeField]
    CareerBigAwardItem awardItem18_;
    [SerializeField]
    CareerBigAwardItem awardItem30_;
    [SerializeField]
    protected Text currentStarText_;
    [SerializeField]
    protected Text maxStarText_;

    /// <summary>
    /// Set by loadDataAsync and read by the tap handlers when they call tryGetAward.
    /// </summary>
    int leagueId_;
    int starsGot_;

    void Awake()
    {
        this.awardItem9_.GetComponent<Button>().onClick.AddListener(award9Tapped);
        this.awardItem18_.GetComponent<Button>().onClick.AddListener(award18Tapped);
        this.awardItem30_.GetComponent<Button>().onClick.AddListener(award30Tapped);

        // The panel starts hidden and only becomes visible once server data has arrived.
        displaySelf(false);
    }

    public void loadData(int leagueId)
    {
        displaySelf(false);
        // The coroutine is hosted on the UI object because this GameObject has just been
        // deactivated, and Unity cannot start or keep coroutines on an inactive object.
        CMM.current.ui.StartCoroutine(loadDataAsync(leagueId));
    }

    void displaySelf(bool display)
    {
        gameObject.SetActive(display);
    }

    IEnumerator loadDataAsync(int leagueId)
    {
        leagueId_ = leagueId;
        displaySelf(false);

        MatchCareer aw = new MatchCareer();
        yield return CMM.current.ui.StartCoroutine(aw.sync());
        if (aw.hasServerError)
            yield break;

        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // stops work if the panel was destroyed during the server wait.
        if (this == null)
            yield break;

        displaySelf(true);

        // Each tier's reward group id is read from the league row under the key fullStarRewards1,
        // 2 or 3, matching the tier numbers used by the tap handlers.
        CareerBig b = CCEntityFactory.create<CareerBig>(leagueId);
        ItemGroup ig_1 = CCEntityFactory.create<ItemGroup>(b.getValue<int>("fullStarRewards1"));
        setItemInfo(ig_1.firstGroupItem, awardItem9_.img_, awardItem9_.gotCardText_, awardItem9_.qualityImg_, awardItem9_.debrisImg_);

        ItemGroup ig_2 = CCEntityFactory.create<ItemGroup>(b.getValue<int>("fullStarRewards2"));
        setItemInfo(ig_2.firstGroupItem, awardItem18_.img_, awardItem18_.gotCardText_, awardItem18_.qualityImg_, awardItem18_.debrisImg_);

        ItemGroup ig_3 = CCEntityFactory.create<ItemGroup>(b.getValue<int>("fullStarRewards3"));
        setItemInfo(ig_3.firstGroupItem, awardItem30_.img_, awardItem30_.gotCardText_, awardItem30_.qualityImg_, awardItem30_.debrisImg_);

        CareerSmall[] sss = CCEntityFactory.createBySource<CareerSmall>();
        CareerSmall[] arraysCareerSmall = sss.Where(a => a.careerBigId == leagueId).ToArray();
        // Reset before summing, so reloading the same or another league does not add to the old
        // total.
        this.starsGot_ = 0;
        foreach (var item in arraysCareerSmall)
        {
            this.starsGot_ += item.getStars();
        }

        awardItem9_.setCount(b.fullStar1);
        CareerBigAwardItem.State state = CareerBigAwardItem.State.Waiting;
        // Example: if fullStar1 is 9 and starsGot_ is 10, the tier becomes CanGet. It becomes
        // Gotten only if the server array has a positive entry for this league; otherwise it stays
        // Waiting.
        if (starsGot_ >= b.fullStar1)
        {
            state = CareerBigAwardItem.State.CanGet;
            // The server arrays are indexed by league id minus one, so league 1 is at index 0. The
            // length check keeps a short array from throwing, and the tier then stays CanGet.
            if (aw.fullStarRewards1.Length > leagueId - 1 && aw.fullStarRewards1[leagueId - 1] > 0)
                state = CareerBigAwardItem.State.Gotten;
        }
        awardItem9_.state = state;

        awardItem18_.setCount(b.fullStar2);
        state = CareerBigAwardItem.State.Waiting;
        if (starsGot_ >= b.fullStar2)
        {
            state = CareerBigAwardItem.State.CanGet;
            if (aw.fullStarRewards2.Length > leagueId - 1 && aw.fullStarRewards2[leagueId - 1] > 0)
                state = CareerBigAwardItem.State.Gotten;
        }
        awardItem18_.state = state;

        awardItem30_.setCount(b.fullStar3);
        state = CareerBigAwardItem.State.Waiting;
        if (starsGot_ >= b.fullStar3)
        {
            state = CareerBigAwardItem.State.CanGet;
            if (aw.fullStarRewards3.Length > leagueId - 1 && aw.fullStarRewards3[leagueId - 1] > 0)
                state = CareerBigAwardItem.State.Gotten;
        }
        awardItem30_.state = state;

        // The maximum allows three stars per stage, e.g. 10 stages give a maximum of 30.
        slider_.maxValue = arraysCareerSmall.Length * 3;
        // The loop runs from 0 up to starsGot_ inclusive, so it ends with the slider and both
        // texts showing starsGot_ out of the maximum.
        for (int i = 0; i <= starsGot_; ++i)
        {
            // The same destroyed-object check is made for the panel and its widgets before each
            // step writes to them.
            if (this == null || sliderText_ == null || slider_ == null)
                yield break;
            slider_.value = i;
            sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), i, slider_.maxValue);

            this.currentStarText_.text = string.Format(l.localize("{0}/{1}"), i, slider_.maxValue);
        }
    }

    public void award9Tapped()
    {
        this.awardItem9_.tryGetAward(leagueId_, 1, this.starsGot_);
    }

    public void award18Tapped()
    {
        this.awardItem18_.tryGetAward(leagueId_, 2, this.starsGot_);
    }

    public void award30Tapped()
    {
        this.awardItem30_.tryGetAward(leagueId_, 3, this.starsGot_);
    }

    /// <summary>
    /// Fills one tier's icon, count text and overlays from the first item of its reward group.
    /// Overlays are reset first, then the sprite source is chosen by item type.
    /// </summary>
    void setItemInfo(ItemGroupItem itemGroupItem, Image img_, Text text_, Image qualityImg, Image debrisImg)
    {
        var cards = CCEntityFactory.createBySource<Card>();

        int resourceId = 0;
        // Some types below overwrite this count text with the item's name.
        text_.text = "x" + itemGroupItem.number;
        qualityImg.gameObject.SetActive(false);
        debrisImg.gameObject.SetActive(false);

        switch (itemGroupItem.type)
        {
            case ClassType.ClubExp: //俱乐部经验
            case ClassType.Money: //金币
            case ClassType.Diamond:
            case ClassType.TacticsMoney:
            case ClassType.Energy:
            case ClassType.PopularityNumbers:
            case ClassType.LeagueCount:
            case ClassType.Cup:
            case ClassType.SocietyCount:
            case ClassType.ExpeditionMoney:
            case ClassType.GoldenAwardsCount:
                // Currency-like types have one sprite per type, so no id is passed.
                img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                break;
            case ClassType.CardSoulStone:
                {
                    var a = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
                    // This id is used directly as the sprite resource id, and no debris marker is
                    // shown. Any other id needs a Card whose id matches, from which the resource
                    // id is taken.
                    if (itemGroupItem.id == 99999)
                    {
                        debrisImg.gameObject.SetActive(false);
                        resourceId = 99999;
                    }
                    else
                    {
                        debrisImg.gameObject.SetActive(true);
                        for (int i = 0, z = cards.Length; i < z; i++)
                            resourceId = cards.FirstOrDefault(a1 => a1.id == itemGroupItem.id).resId;
                    }

                    qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, a.qualityId);
                    img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resourceId);
                    qualityImg.gameObject.SetActive(false);
                }
                break;
            case ClassType.ArmorDebris:
            case ClassType.DesignScrollDebris:
            case ClassType.ConsumeItemDebris:
            case ClassType.FreeArmorDebris: //装备工作台碎片

                img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
                break;
            default:
                {
                    if (itemGroupItem.type == ClassType.Badge) //徽章
                    {
                        ClubTeamLogo team = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
                        img_.sprite = CMM.current.ui.createSprite((ClassType)team.resType, team.resId);
                    }
                    else if (itemGroupItem.type == ClassType.Jersey) //球衣
                    {
                        CardJersey jersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
                        img_.sprite = CMM.current.ui.createSprite<CardJersey>(jersey.resId);
                    }
                    else if (itemGroupItem.type == ClassType.Card) //卡牌
                    {
                        Card card = CCEntityFactory.create<Card>(itemGroupItem.id);

                        img_.gameObject.SetActive(true);
                        int fifaAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
                        // The quality frame comes from the player's club ability rating for this
                        // card, not from a field on the card itself.
                        qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, fifaAbility);
                        qualityImg.gameObject.SetActive(true);
                        img_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
                    }
                    else if (itemGroupItem.type == ClassType.CardToCardSoulStone)
                    {
                        // This changes the item's type in place to CardSoulStone, so the sprite
                        // comes from the soul-stone set, and any later reader of this item sees
                        // the new type.
                        if (itemGroupItem.type == ClassType.CardToCardSoulStone)
                            itemGroupItem.type = ClassType.CardSoulStone;

                        for (int i = 0, z = cards.Length; i < z; i++)
                            resourceId = cards.FirstOrDefault(a1 => a1.id == itemGroupItem.id).resId;

                        img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resourceId);
                    }
                    else if (itemGroupItem.type == ClassType.SecretaryCloth) //普通女秘球衣
                    {
                        AssistantJersey secretaryItem_ = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
                        img_.sprite = CMM.current.ui.createSprite<AssistantJersey>((int)secretaryItem_.badgeId);
                        // Secretary clothing shows its name in place of the "x" count.
                        text_.text = secretaryItem_.name;
                    }
                    else if (itemGroupItem.type == ClassType.SecretaryFashionCloth) //时装女秘球衣
                    {
                        AssistantJerseyFashion secretaryItem_ = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
                        img_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>((int)secretaryItem_.badgeId);
                        text_.text = secretaryItem_.name;
                    }

                    else
                    {
                        img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
                    }
                }
                break;
        }
    }
}
