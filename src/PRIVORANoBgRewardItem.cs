/*
 * Reward icon that shows an item's sprite and count and, when clicked, opens a PRIVORACommonTip
 * for it. loadData picks the sprite by item type. Cards, consumables, badges, jerseys and
 * assistant clothing look up their entity to get a resource id. Currency-like and unlisted types
 * use the type's own sprite. A loaded badge is also kept, so its tip shows the logo rather than a
 * type and id. ShowSpecialNum and the change* methods adjust the count label after loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORANoBgRewardItem : MonoBehaviour
{
    [SerializeField]
    public Image itemImage_;
    [SerializeField]
    protected Text numberText_;
    [SerializeField]
    protected Button rewordBtn_;

    PRIVORAItemGroupItem itemGroupItem_;
    PRIVORAClubTeamLogo clubTeamLogo_;
    /// <summary>
    /// When false, clicks do nothing; calling SetClick with no argument sets it to false.
    /// </summary>
    bool canClick_ = true;

    void Start()
    {
        rewordBtn_.onClick.AddListener(click);
    }

    void click()
    {
        if (!canClick_)
            return;
        CMM.current.playSoundEffect("Audio/hitButton");

        var panel = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");

        // clubTeamLogo_ is reset on every loadData and set only for Badge, so the logo tip shows
        // only when the last load was a badge. For other types, itemGroupItem_ must already be
        // loaded.
        if (clubTeamLogo_ != null)
        {
            panel.loadData(clubTeamLogo_);
        }
        else
        {
            panel.loadData(itemGroupItem_.type, itemGroupItem_.id);
        }
            
    }
    public void SetClick(bool canClick = false)
    {
        this.canClick_ = canClick;
    }
    public void ShowSpecialNum(string number)
    {
        this.numberText_.text = number;
    }
    public void changeNumScale(Vector3 scale)
    {
        numberText_.transform.localScale = scale;
    }
    public void changeNumPos(Vector3 pos)
    {
        // Adds to the current position, so repeated calls stack their offsets.
        numberText_.transform.localPosition += pos;
    }
    public void changeNumColor(Color color)
    {
        numberText_.color = color;
    }
    public void changeNumStyle(FontStyle style)
    {
        numberText_.fontStyle = style;
    }

    public void loadData(PRIVORAItemGroupItem itemGroupItem, bool isShowNum = true)
    {
        // A null item returns early and keeps the previous icon, count and click target.
        if (itemGroupItem == null)
            return;
        itemGroupItem_ = itemGroupItem;
        clubTeamLogo_ = null;
        // A count of 1, or isShowNum false, clears the label; otherwise the number is shown. For
        // example, 5 shows "5" and 1 shows nothing.
        numberText_.text = itemGroupItem.number == 1 || isShowNum == false ? numberText_.text = "" : itemGroupItem.number.ToString();
        switch (itemGroupItem.type)
        {
            case PRIVORAClassType.Card:
                {
                    // Cards are found by scanning all card source rows for a matching id, then
                    // drawn from that card's resId.
                    var card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == itemGroupItem.id);
                    itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, card.resId);
                }
                break;
            case PRIVORAClassType.Money:
            case PRIVORAClassType.PopularityNumbers:
            case PRIVORAClassType.Diamond:
            case PRIVORAClassType.Energy:
            case PRIVORAClassType.ClubExp:
            case PRIVORAClassType.SocietyCount:
            case PRIVORAClassType.SocietySum:
            case PRIVORAClassType.ExpeditionMoney:
            case PRIVORAClassType.SocietyLeaguePoints:
            case PRIVORAClassType.SocietyReputationPoints:
            case PRIVORAClassType.SocietyMoney:
            case PRIVORAClassType.LeagueCount:
            case PRIVORAClassType.GoldenAwardsCount:
            case PRIVORAClassType.VIPExp:
            case PRIVORAClassType.TacticsMoney:
            case PRIVORAClassType.QualifyScore:
            case PRIVORAClassType.HonorCup:
            case PRIVORAClassType.DoubleScore:

                // These types have one sprite per type, so the id is not used.
                itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                break;
            case PRIVORAClassType.PRIVORAConsumeItem:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORADesignScroll:
            case PRIVORAClassType.PRIVORADesignScrollDebris:
            case PRIVORAClassType.FreeArmorMaterial:
            case PRIVORAClassType.PRIVORAFreeArmorDebris:
                {
                    // These types are assumed to create a PRIVORAItem. Any other entity makes the cast
                    // give null.
                    var item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
                    itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
                }
                break;
            case PRIVORAClassType.Badge:
                {
                    var clubTeamLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
                    // Badge sprites take the logo's own resType as the class type, not Badge.
                    itemImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)clubTeamLogo.resType, clubTeamLogo.resId);
                    clubTeamLogo_ = clubTeamLogo;
                }

                break;
            case PRIVORAClassType.Jersey:
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
                    itemImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(card.resId);                   
                }
                break;

            case PRIVORAClassType.SecretaryCloth:
                {
                    var jersey = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
                    // Assistant clothing is drawn from the fashion's badgeId rather than a resId.
                    itemImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(jersey.badgeId);
                }
                break;
            default:
                // Any type not listed above falls back to the per-type sprite.
                itemImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                break;
        }
    }

}
