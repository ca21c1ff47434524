/*
 * Shows a league's three full-star reward tiers and the player's star progress toward them.
 * loadData hides the panel and runs loadDataAsync, which refreshes career state from the server
 * through MatchCareer.sync before anything is drawn. It then fills each tier's icon, star
 * threshold and claim state, and sums the stars of every small stage in the league. The button
 * handlers pass the league id, tier number and star total to the item's tryGetAward. They read
 * leagueId_ and starsGot_, which stay 0 until a load has finished.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EliteCareerBigAward : MonoBehaviour {
    [SerializeField]
    private Slider slider_;
    [SerializeField]
    private Text sliderText_;
    [SerializeField]
    private EliteCareerBigAwardItem awardItem9_;
    [SerializeField]
    private EliteCareerBigAwardItem awardItem18_;
    [SerializeField]
    private EliteCareerBigAwardItem awardItem30_;

    [SerializeField]
    protected Text currentStarText_;

    [SerializeField]
    protected Text maxStarText_;
    private int leagueId_;
    private int starsGot_;

    private void Awake() {
        // Each tier's button is wired to its own handler, which passes that tier's number (1, 2 or
        // 3).
        awardItem9_.GetComponent<Button>().onClick.AddListener(award9Tapped);
        awardItem18_.GetComponent<Button>().onClick.AddListener(award18Tapped);
        awardItem30_.GetComponent<Button>().onClick.AddListener(award30Tapped);
        // The panel stays hidden until the server data has arrived, so stale tiers are never
        // shown.
        displaySelf(false);
    }

    public void loadData(int leagueId) {
        displaySelf(false);
        // The coroutine runs on the UI manager's object because this GameObject has just been
        // deactivated, and Unity cannot start a coroutine on an inactive object.
        CMM.current.ui.StartCoroutine(loadDataAsync(leagueId));
    }

    private void displaySelf(bool display) {
        gameObject.SetActive(display);
    }

    private IEnumerator loadDataAsync(int leagueId) {
        leagueId_ = leagueId;
        displaySelf(false);

        MatchCareer mc = new MatchCareer();
        yield return CMM.current.ui.StartCoroutine(mc.sync());


        // On a server error the panel stays hidden.
        if( mc.hasServerError)yield break;
        // The coroutine lives on another object, so this component may have been destroyed during
        // the sync; Unity's null comparison catches that.
        if(this == null)yield break;
        displaySelf(true);

        EliteCareerBig eliteCareerBig = CCEntityFactory.create<EliteCareerBig>(leagueId_);
        // Each tier's reward is an ItemGroup id stored in the league row under
        // fullStarRewards1..3, and only its first item is shown.
        ItemGroup itemGroup1 = CCEntityFactory.create<ItemGroup>(eliteCareerBig.getValue<int>("fullStarRewards1"));
        
        setItemInfo(itemGroup1.firstGroupItem, awardItem9_.img_, awardItem9_.gotCardText_, awardItem9_.qualityImg_, awardItem9_.debrisImg_);

        ItemGroup itemGroup2 = CCEntityFactory.create<ItemGroup>(eliteCareerBig.getValue<int>("fullStarRewards2"));

        setItemInfo(itemGroup2.firstGroupItem, awardItem18_.img_, awardItem18_.gotCardText_, awardItem18_.qualityImg_, awardItem18_.debrisImg_);

        ItemGroup itemGroup3 = CCEntityFactory.create<ItemGroup>(eliteCareerBig.getValue<int>("fullStarRewards3"));


        setItemInfo(itemGroup3.firstGroupItem, awardItem30_.img_, awardItem30_.gotCardText_, awardItem30_.qualityImg_, awardItem30_.debrisImg_);

        EliteCareerSmall[] eliteCareerSmallList = CCEntityFactory.createBySource<EliteCareerSmall>();

        // Only small stages whose eliteCareerBigId matches this league count toward the star
        // total.
        eliteCareerSmallList = eliteCareerSmallList.Where(a => a.eliteCareerBigId == leagueId_).ToArray();

        starsGot_ = 0;
        for (int i = 0; i < eliteCareerSmallList.Length; i++) {
            EliteCareerSmall eliteCareerSmall = eliteCareerSmallList[i];

            starsGot_ += eliteCareerSmall.getStars();
        }

        awardItem9_.setCount(eliteCareerBig.fullStar1);

        // The tier is Waiting below its threshold and CanGet once reached. It becomes Gotten if
        // the server's per-league array holds a positive value at index leagueId_ - 1, for example
        // fullStar1 = 9, starsGot_ = 12 and eliteFullStarRewards1[leagueId_ - 1] = 0 gives CanGet.
        // The length check guards against an array too short for this league.
        EliteCareerBigAwardItem.State state = EliteCareerBigAwardItem.State.Waiting;
        if (starsGot_ >= eliteCareerBig.fullStar1) {
            state = EliteCareerBigAwardItem.State.CanGet;
            if (mc.eliteFullStarRewards1.Length > leagueId_ -1 && mc.eliteFullStarRewards1[leagueId_ - 1] > 0) {
                state = EliteCareerBigAwardItem.State.Gotten;
            }
        }
        awardItem9_.state = state;

        awardItem18_.setCount(eliteCareerBig.fullStar2);

        state = EliteCareerBigAwardItem.State.Waiting;
        if (starsGot_ >= eliteCareerBig.fullStar2) {
            state = EliteCareerBigAwardItem.State.CanGet;
            if (mc.eliteFullStarRewards2.Length > leagueId_ -1 && mc.eliteFullStarRewards2[leagueId_ - 1] > 0) {
                state = EliteCareerBigAwardItem.State.Gotten;
            }
        }
        awardItem18_.state = state;

        awardItem30_.setCount(eliteCareerBig.fullStar3);

        state = EliteCareerBigAwardItem.State.Waiting;
        if (starsGot_ >= eliteCareerBig.fullStar3) {
            state = EliteCareerBigAwardItem.State.CanGet;
            if (mc.eliteFullStarRewards3.Length > leagueId_ -1 && mc.eliteFullStarRewards3[leagueId_ - 1] > 0) {
                state = EliteCareerBigAwardItem.State.Gotten;
            }
        }
        awardItem30_.state = state;


        // The bar's maximum is three stars per stage in the league, so ten stages give 30.
        slider_.maxValue = eliteCareerSmallList.Length * 3;


        
        // The loop has no yield, so every step runs within one frame and the last step (i =
        // starsGot_) is what is displayed. The null checks stop it if the panel or its widgets
        // have been destroyed.
        for (int i = 0; i <= starsGot_; i++) {
            if(this == null
                || sliderText_ == null
                || slider_ == null
            )yield break;
            slider_.value = i;
            sliderText_.text = string.Format(l.localize("已获得{0}/{1}"), i, slider_.maxValue);
            currentStarText_.text = string.Format(l.localize("{0}/{1}"),i,slider_.maxValue);
        } 
    }

    public void award9Tapped() {
        // Tier 1 is linked to awardItem9_, and the item decides what a tap does from its current
        // state.
        awardItem9_.tryGetAward(leagueId_, 1, starsGot_);
    }

    public void award18Tapped() {
        awardItem18_.tryGetAward(leagueId_, 2, starsGot_);
    }

    public void award30Tapped() {
        awardItem30_.tryGetAward(leagueId_, 3, starsGot_);
    }

    /// <summary>
    /// Fills one tier's icon, count text, quality frame and fragment marker from a reward entry. It
    /// first resets the text to "x" plus the amount and hides both overlay images, and each branch
    /// then turns back on only what it needs.
    /// </summary>
    private void setItemInfo(ItemGroupItem itemGroupItem, Image img_, Text text_, Image qualityImg, Image debrisImg) {

        Card[] cards = CCEntityFactory.createBySource<Card>();

        int debrisResID = 0;
        text_.text = "x" + itemGroupItem.number.ToString();
        qualityImg.gameObject.SetActive(false);
        debrisImg.gameObject.SetActive(false);

        switch (itemGroupItem.type) {

            // These types need only a type-based sprite, with no per-id lookup.
            case ClassType.ClubExp:
            case ClassType.Money:
            case ClassType.Diamond:
            case ClassType.TacticsMoney:
            case ClassType.Energy:
            case ClassType.PopularityNumbers:
            case ClassType.LeagueCount:
            case ClassType.Cup:
            case ClassType.SocietyCount:
            case ClassType.ExpeditionMoney:
            case ClassType.GoldenAwardsCount:
                img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                break;
            // For soul stones the icon comes from the matching Card's resId, so itemGroupItem.id
            // must match a Card id; FirstOrDefault returns null otherwise, and reading resId then
            // throws. The id 99999 skips that lookup and the fragment marker.
            case ClassType.CardSoulStone: {
                Item soulStone = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
                if (itemGroupItem.id == 99999) {
                    debrisImg.gameObject.SetActive(false);
                    debrisResID = 99999;
                }
                else {
                    debrisImg.gameObject.SetActive(true);
                    for (int j = 0, count = cards.Length; j < count; j++) {
                        debrisResID = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                    }
                }
                qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, soulStone.qualityId);
                img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, debrisResID);
                qualityImg.gameObject.SetActive(false);
                break;
            }
            // Fragment types use the item id directly as the sprite id.
            case ClassType.ArmorDebris:
            case ClassType.DesignScrollDebris:
            case ClassType.ConsumeItemDebris:
            case ClassType.FreeArmorDebris:
                img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
                break;
            default:{
                if (itemGroupItem.type == ClassType.Badge)
                {

                    ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
                    // A badge's sprite category and id come from its ClubTeamLogo row, cast to
                    // ClassType.
                    img_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
                }
                else if(itemGroupItem.type == ClassType.Jersey)
                {

                    CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
                    img_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
                }else if(itemGroupItem.type == ClassType.Card)
                {
                    img_.gameObject.SetActive(true);

                    Card card = CCEntityFactory.create<Card>(itemGroupItem.id);

                    // The quality frame for a card is chosen by the player club's ability rating
                    // for that card, not by a fixed quality field.
                    int ability = GM.current.playerClub.getCardFIFAAbility(card, true);
                    qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, ability);
                    qualityImg.gameObject.SetActive(true);
                    img_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
                }else if(itemGroupItem.type == ClassType.CardToCardSoulStone)
                {
                    if (itemGroupItem.type == ClassType.CardToCardSoulStone)
                    {
                        // This rewrites the type on the passed ItemGroupItem itself, so anything
                        // that reads this entry later sees CardSoulStone. The sprite is then built
                        // as a soul stone from the Card's resId.
                        itemGroupItem.type = ClassType.CardSoulStone;
                    }
                    for (int j = 0, count = cards.Length; j < count; j++)
                    {
                        debrisResID = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                    }
                    img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, debrisResID);
                }
                else if(itemGroupItem.type == ClassType.SecretaryCloth)
                {
                    AssistantJersey assistantJersey = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
                    img_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
                    qualityImg.gameObject.SetActive(true);
                    qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, assistantJersey.qualityId);
                    // Clothing rewards replace the "x" count text with the item's name.
                    text_.text = assistantJersey.name;
                }else if( itemGroupItem.type == ClassType.SecretaryFashionCloth)
                {
                    AssistantJerseyFashion assistantJersey = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
                    img_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJersey.badgeId);
                    qualityImg.gameObject.SetActive(true);
                    qualityImg.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, assistantJersey.qualityId);
                    text_.text = assistantJersey.name;
                }else
                {
                    // Any other type falls back to a sprite looked up by type and id.
                    img_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, itemGroupItem.id);
                }
                break;
            }
        }
    }

}
