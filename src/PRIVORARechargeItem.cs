/*
 * Shows one reward entry in a recharge reward list. loadData takes an item-group entry and, by its
 * class type, picks the reward sprite, a quality-coloured border, an optional debris overlay and a
 * name, then writes the count through setTextNumber. A click opens a common tip panel for the
 * stored badge logo if there is one, otherwise for the entry's type and id, and hides the effect.
 * openFx turns the effect back on only for card entries, so it depends on loadData having set
 * groupItemType first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class PRIVORARechargeItem : MonoBehaviour
{
    [SerializeField]
    protected Text rewardGroupCountText_;
    [SerializeField]
    protected Image rewardGroupImage_;
    [SerializeField]
    protected Image bgBorder_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text name_;
    [SerializeField]
    protected Button itemButton_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField] protected Image propCardImage_;

    /// <summary>
    /// Entry passed to the last loadData; click and setTextNumber read its type, id and number.
    /// </summary>
    PRIVORAItemGroupItem itemGroupItem_;
    /// <summary>
    /// Checked first by click; when null the tip falls back to the entry's type and id.
    /// </summary>
    PRIVORAClubTeamLogo clubTeamLogo_;
    /// <summary>
    /// Class type cached at the start of loadData, so openFx and the branches keep using it even if
    /// the entry's own type is rewritten later.
    /// </summary>
    PRIVORAClassType groupItemType;

    void Awake()
    {
        // Hidden as soon as the object exists; only the Card branch of loadData or openFx shows it
        // again.
        fx_.gameObject.SetActive(false);
    }

    void Start()
    {
        // Subscribed once in Start, so every click runs click a single time.
        itemButton_.onClick.AddListener(click);
    }

    private void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORACommonTip commonTip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
        if (clubTeamLogo_ != null)
        {
            commonTip.loadData(clubTeamLogo_);
        }
        else
        {
            // Reads itemGroupItem_, so loadData must have run before the button is pressed.
            commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
        }
        commonTip.boardParent_ = transform;
        // Pressing the item dismisses the card highlight until openFx or another Card load shows
        // it again.
        fx_.gameObject.SetActive(false);
    }

    public void openFx()
    {
        // Non-card entries never show the effect, even when openFx is called.
        if (groupItemType == PRIVORAClassType.Card)
        {
            fx_.gameObject.SetActive(true);
        }
    }

    public void loadData(PRIVORAItemGroupItem itemGroupItem)
    {
        groupItemType = itemGroupItem.type;
        // Loads the whole card table up front; only the soul-stone branches use it, to map a card
        // id to its resource id.
        PRIVORACard[] cards = PRIVORAEntityFactory.createBySource<PRIVORACard>();
        int resId = 0;
        itemGroupItem_ = itemGroupItem;
        // Both overlays are reset here so an item reused for a different entry keeps no visuals
        // from the previous load; each branch turns on only what it needs.
        debirsAvatar_.gameObject.SetActive(false);
        bgBorder_.gameObject.SetActive(false);
        // Currency-like and counter types share one style: the sprite is chosen by type alone and
        // the name comes from the PRIVORAItemType row whose id equals the enum's integer value.
        if (groupItemType == PRIVORAClassType.ClubExp ||
         groupItemType == PRIVORAClassType.Money ||
          groupItemType == PRIVORAClassType.Diamond ||
           groupItemType == PRIVORAClassType.TacticsMoney ||
            groupItemType == PRIVORAClassType.QualifyScore ||
             groupItemType == PRIVORAClassType.DoubleScore ||
              groupItemType == PRIVORAClassType.Energy ||
              groupItemType == PRIVORAClassType.PopularityNumbers ||
              groupItemType == PRIVORAClassType.LeagueCount ||
              groupItemType == PRIVORAClassType.SocietyCount||
              groupItemType == PRIVORAClassType.ExpeditionMoney||
              groupItemType==PRIVORAClassType.GoldenAwardsCount)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 1);
            bgBorder_.gameObject.SetActive(false);
            // FirstOrDefault gives null when no row has that id, and reading name then throws.
            PRIVORAItemType itemType = PRIVORAEntityFactory.createBySource<PRIVORAItemType>().FirstOrDefault(a => a.id == (int)groupItemType);
            name_.text = itemType.name;
        }
        else if (groupItemType == PRIVORAClassType.PRIVORACardSoulStone)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            // Id 99999 uses 99999 directly as the resource id and shows no debris overlay; any
            // other id takes the resId of the card with the same id.
            if (itemGroupItem.id == 99999)
            {
                debirsAvatar_.gameObject.SetActive(false);
                resId = 99999;
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(true);
                for (int i = 0, iMax = cards.Length; i < iMax; ++i)
                {
                    // Looks up the card whose id matches the soul stone's id; if none matches,
                    // FirstOrDefault gives null and reading resId throws.
                    resId = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                }
            }
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAArmorDebris ||
        groupItemType == PRIVORAClassType.PRIVORADesignScrollDebris ||
        groupItemType == PRIVORAClassType.PRIVORAConsumeItemDebris||
        groupItemType==PRIVORAClassType.PRIVORAFreeArmorDebris)
        {
            // Debris types use the item's own resId for the sprite, and its qualityId picks both
            // the border colour and the debris overlay colour.
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.Badge)
        {
            // Badges show no count text, but setTextNumber at the end still writes the number into
            // it.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            PRIVORAClubTeamLogo clubTeamLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
            // The sprite category comes from the logo's own resType cast to a class type, not from
            // the entry's type.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubTeamLogo.resType, clubTeamLogo.resId);
            // Badge art is drawn at a fixed 115x115 and shifted slightly down.
            rewardGroupImage_.rectTransform.sizeDelta = new Vector2(115f, 115f);
            rewardGroupImage_.rectTransform.localPosition = new Vector3(-0.2f, -8f, 0f);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, clubTeamLogo.qualityId);
        }
        else if (groupItemType == PRIVORAClassType.Jersey)
        {
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            PRIVORACardJersey cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
            // Jersey art is drawn smaller, at 75x75.
            rewardGroupImage_.rectTransform.sizeDelta = new Vector2(75f, 75f);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardJersey.qualityId);
            name_.text = cardJersey.name;
        }
        else if (groupItemType == PRIVORAClassType.Card)
        {
            PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(itemGroupItem.id);
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            // The border colour comes from the ability rank the player club computes for this card
            // instead of a stored quality id.
            int rankId = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, rankId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
            name_.text = card.name;
            // Cards are the only branch that turns the effect on during loading.
            fx_.gameObject.SetActive(true);
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.CardToCardSoulStone)
        {
            // Rewrites the entry's type to PRIVORACardSoulStone so the factory and sprite calls
            // below use the soul-stone type, while groupItemType keeps CardToCardSoulStone.
            if (itemGroupItem.type == PRIVORAClassType.CardToCardSoulStone)
            {
                itemGroupItem.type = PRIVORAClassType.PRIVORACardSoulStone;
            }
            PRIVORAItem item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
            for (int i = 0, iMax = cards.Length; i < iMax; ++i)
            {
                // Same card lookup as the soul-stone branch; no match gives null and reading resId
                // throws.
                resId = cards.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
            }
            debirsAvatar_.gameObject.SetActive(true);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
            name_.text = item.name;
        }
        else if(groupItemType==PRIVORAClassType.SecretaryCloth)
        {
            PRIVORAAssistantJerseyFashion assistantJersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
            // Assistant outfits use their badgeId as the sprite key, and the border is always
            // drawn at quality 5.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJersey.badgeId);
            name_.text = assistantJersey.name;
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
        }
        else if (groupItemType == PRIVORAClassType.PRIVORAConsumeItem)
        {
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            // Uses the item's own type, not the entry's type, to pick the sprite category.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        else if (groupItemType == PRIVORAClassType.HonorCup)
        {
            PRIVORAHonorRoom honorRoom = PRIVORAEntityFactory.create<PRIVORAHonorRoom>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, honorRoom.resId);
            bgBorder_.gameObject.SetActive(true);
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, honorRoom.qualityId);
            name_.text = honorRoom.name;
        }
        else
        {
            // Fallback for every other type: the border follows the item's quality, but the sprite
            // is keyed by the entry id rather than a resource id.
            PRIVORAItem item = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORAItem;
            bgBorder_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);            
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
        }
        // A post-pass after the chain: core game props have already gone through the fallback
        // branch above, and this may replace their sprite.
        if (groupItemType == PRIVORAClassType.PRIVORACoreGameProp)
        {
            PRIVORACoreGameProp coreGameProp = PRIVORAEntityFactory.create(groupItemType, itemGroupItem.id) as PRIVORACoreGameProp;
            // When goodsType equals 10, the sprite becomes the card named by transferCard, and
            // propCardImage_ is shown over it.
            if (coreGameProp.goodsType == 10)
            {
                PRIVORACard card = PRIVORAEntityFactory.create<PRIVORACard>(coreGameProp.transferCard);
                rewardGroupImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                propCardImage_.gameObject.SetActive(true);
            }
        }
        // Runs for every type, including badges whose count text was hidden.
        setTextNumber();
    }

    /// <summary>
    /// Virtual so derived items can change how the count is shown; the base version writes the
    /// entry's number as a plain integer string.
    /// </summary>
    protected virtual void setTextNumber()
    {
        rewardGroupCountText_.text = this.itemGroupItem_.number.ToString();
    }

}
