/*
 * Fills one item slot in the UI from a PRIVORAItemGroupItem. loadData sorts the item by its type
 * in a switch, looks up the matching entity, and from it sets the icon, the quality frame, the
 * debris frame and the name. loadTicketData instead shows a "1/n" count and hides every extra.
 * Both keep the item, and for badges the club logo, in fields that the Change* helpers, GetName
 * and the tip click read later, so one of them has to run first. A tip click plays a sound and
 * opens a common tip board, destroying any tip this slot opened before.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Defines the <see cref="PRIVORADisplayItem" />
/// </summary>
public class PRIVORADisplayItem : MonoBehaviour
{

    /// <summary>
    /// Defines the qualityAvatar_
    /// </summary>
    [SerializeField]
    protected Image qualityAvatar_;

    /// <summary>
    /// Defines the itemAvatar_
    /// </summary>
    [SerializeField]
    protected Image itemAvatar_;

    /// <summary>
    /// Defines the debirsAvatar_
    /// </summary>
    [SerializeField]
    protected Image debirsAvatar_;

    /// <summary>
    /// Defines the count_
    /// </summary>
    [SerializeField]
    protected Text count_;

    /// <summary>
    /// Defines the tipButton_
    /// </summary>
    [SerializeField]
    protected Button tipButton_;

    /// <summary>
    /// Defines the name_
    /// </summary>
    [SerializeField]
    protected Text name_;

    /// <summary>
    /// Defines the propCardImage_
    /// </summary>
    [SerializeField]
    protected Image propCardImage_;

    /// <summary>
    /// Defines the recive_
    /// </summary>
    [SerializeField]
    protected GameObject recive_;

    /// <summary>
    /// Defines the itemGroupItem_
    /// </summary>
    private PRIVORAItemGroupItem itemGroupItem_;

    /// <summary>
    /// Defines the tip_
    /// </summary>
    protected PRIVORACommonTip tip_;

    /// <summary>
    /// Defines the clubTeamLogo_
    /// </summary>
    private PRIVORAClubTeamLogo clubTeamLogo_;

    /// <summary>
    /// Defines the nameTxt
    /// </summary>
    protected string nameTxt = "";

    /// <summary>
    /// The Awake
    /// </summary>
    private void Awake()
    {
        // The tip listener is added only when a tip button is assigned. Without one the slot never
        // opens a tip, though the Change* helpers still work.
        if (tipButton_ != null)
        {
            tipButton_.onClick.AddListener(click);
        }
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="itemGroupItem">传入的道具</param>
    /// <param name="isShowNum">是否显示数量</param>
    /// <param name="isShowName">是否显示名字</param>
    public void loadData(PRIVORAItemGroupItem itemGroupItem, bool isShowNum = true, bool isShowName = false)
    {
        // A null item returns at once, leaving the previous item, texts and sprites exactly as
        // they were.
        if (itemGroupItem == null)
        {
            return;
        }

        itemGroupItem_ = itemGroupItem;
        // Only the Badge branch sets the logo again. Clearing it here stops a slot that once
        // showed a badge from opening the badge tip for the next item.
        clubTeamLogo_ = null;
        // The count is blank when the number is 1 or isShowNum is false. For example, number 3
        // with isShowNum true shows "3", and number 1 shows "".
        count_.text = itemGroupItem.number == 1 || !isShowNum
            ? count_.text = ""
            : itemGroupItem.number.ToString() ;

        // The card marker starts hidden; only the PRIVORACoreGameProp check inside the
        // consume-item branch turns it back on.
        if (propCardImage_ != null)
        {
            propCardImage_.gameObject.SetActive(false);
        }
        if (null != name_)
        {
            name_.gameObject.SetActive(isShowName);
        }
        // These flags only collect choices; they are applied after the switch.
        // qualityAvatarIsActive controls the debris frame, not the quality frame, and
        // currencyIsActive controls the quality frame. The local nameTxt hides the field of the
        // same name until it is copied at the end.
        bool qualityAvatarIsActive = false;
        bool currencyIsActive = true;
        string nameTxt = "";
        PRIVORAClassType switchType = itemGroupItem.type;
        // Types 402 to 404 are treated as PRIVORAConsumeItem, so they take that branch in the switch
        // below.
        if ((int)switchType >= 402 && (int)switchType <= 404)
        {
            switchType = PRIVORAClassType.PRIVORAConsumeItem;
        }
        // Only the switch uses the rewritten type. The branches still pass the real
        // itemGroupItem.type to the factory and the sprite calls, so an item of type 403 keeps its
        // own icon and debris check.
        switch (switchType)
        {
            case PRIVORAClassType.Card:
                // The card is found by scanning every PRIVORACard entity for a matching id. Its
                // quality frame comes from getCardFIFAAbility(card, true), not from a stored
                // quality id.
                PRIVORACard card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == itemGroupItem.id);
                itemAvatar_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, card.resId);
                int currenQuality = DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card, true);
                if (null != qualityAvatar_)
                {
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, currenQuality);
                }

                nameTxt = card.name;
                break;
            case PRIVORAClassType.HonorCup:
                PRIVORAHonorRoom honorRoom =
                    PRIVORAEntityFactory.createBySource<PRIVORAHonorRoom>().FirstOrDefault(a => a.id == itemGroupItem.id);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, honorRoom.qualityId);
                itemAvatar_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, honorRoom.resId);
                nameTxt = honorRoom.name;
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
            case PRIVORAClassType.DoubleScore:
                // Currency-like types take their icon from the type alone and hide the quality
                // frame. They name themselves by reading the enum name as a key in the currency
                // table.
                itemAvatar_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                currencyIsActive = false;
                // The table index is 1 for Chinese and for every other language, and 2 only for
                // English. For example, Diamond on an English system reads key "Diamond" from
                // table 2.
                int language = 1;
                if (CMM.current.useSystemLanguage == SystemLanguage.English)
                {
                    language = 2;
                }
                else if (CMM.current.useSystemLanguage == SystemLanguage.Chinese)
                {
                    language = 1;
                }

                nameTxt = PRIVORAEntityFactory.create<PRIVORACurrencyData>(language).getValue<string>(itemGroupItem.type.ToString());
                break;
            case PRIVORAClassType.PRIVORAConsumeItem:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORAArmor:
            case PRIVORAClassType.PRIVORAArmorDebris:
            case PRIVORAClassType.PRIVORADesignScroll:
            case PRIVORAClassType.PRIVORADesignScrollDebris:
            case PRIVORAClassType.PRIVORAFetterLevelUpDebris:
            case PRIVORAClassType.FreeArmorMaterial:
            case PRIVORAClassType.PRIVORAFreeArmorDebris:
                // The item entity is built by type and id and cast with as, so every type in these
                // labels has to produce a PRIVORAItem.
                PRIVORAItem cur_item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
                itemAvatar_.sprite = CMM.current.ui.createSprite(cur_item.type, cur_item.resId);
                if (null != qualityAvatar_)
                {
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cur_item.qualityId);
                }

                itemAvatar_.sprite = CMM.current.ui.createSprite(cur_item.type, cur_item.resId);
                if (debirsAvatar_ != null)
                {
                    debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, cur_item.qualityId);
                }
                // The debris frame shows for soul stones whose id is not 99999, and for armor,
                // consume-item and design-scroll debris. For example, PRIVORAArmor gives false and
                // PRIVORAConsumeItemDebris gives true.
                qualityAvatarIsActive = (itemGroupItem.type == PRIVORAClassType.PRIVORACardSoulStone && cur_item.id != 99999) ||
                               (itemGroupItem.type == PRIVORAClassType.PRIVORAArmorDebris || itemGroupItem.type == PRIVORAClassType.PRIVORAConsumeItemDebris) ||
                               itemGroupItem.type == PRIVORAClassType.PRIVORADesignScrollDebris;
                // PRIVORACoreGameProp is not among this branch's case labels, and types 402 to 404 are
                // already rewritten to PRIVORAConsumeItem, so this check can only pass if
                // PRIVORACoreGameProp shares a value with one of the labels.
                if (itemGroupItem.type == PRIVORAClassType.PRIVORACoreGameProp)
                {
                    PRIVORACoreGameProp daibi = PRIVORAEntityFactory.create<PRIVORACoreGameProp>(itemGroupItem.id);
                    // When goodsType is 10, the icon is swapped for the art of the card named by
                    // transferCard, and the card marker is shown.
                    if (daibi.goodsType == 10)
                    {
                        PRIVORACard daibiCard = PRIVORAEntityFactory.create<PRIVORACard>(daibi.transferCard);
                        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, daibiCard.resId);
                        propCardImage_.gameObject.SetActive(true);
                    }
                }

                nameTxt = cur_item.name;
                break;
            case PRIVORAClassType.Badge:
                // The badge icon's sprite category comes from the logo's own resType cast to
                // PRIVORAClassType, not from the item type. The logo is kept so the tip can show
                // it.
                PRIVORAClubTeamLogo clubTeamlog = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
                itemAvatar_.sprite =
                    CMM.current.ui.createSprite((PRIVORAClassType)clubTeamlog.resType, clubTeamlog.resId);
                if (null != qualityAvatar_)
                {
                    qualityAvatar_.sprite =
                        CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, clubTeamlog.qualityId);
                }

                clubTeamLogo_ = clubTeamlog;
                nameTxt = clubTeamlog.name;
                break;
            case PRIVORAClassType.Border:
                PRIVORABorder border = PRIVORAEntityFactory.create<PRIVORABorder>(itemGroupItem.id);
                itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORABorder>(itemGroupItem.id);
                if (null != qualityAvatar_)
                {
                    // Borders use the fixed quality value 7 for their frame rather than a per-item
                    // field. Secretary clothes below do the same with 5.
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 7);
                }

                nameTxt = border.name;
                break;
            case PRIVORAClassType.Jersey:
                PRIVORACardJersey cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
                itemAvatar_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
                if (null != qualityAvatar_)
                {
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardJersey.qualityId);
                }

                nameTxt = cardJersey.name;
                break;
            case PRIVORAClassType.SecretaryCloth:
                PRIVORAAssistantJerseyFashion assistantJerseyFashion =
                    PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
                itemAvatar_.sprite =
                    CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(assistantJerseyFashion.badgeId);
                if (null != qualityAvatar_)
                {
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, 5);
                }

                nameTxt = assistantJerseyFashion.name;
                break;
            case PRIVORAClassType.PRIVORACoach:
                // The coach comes from the player's club. If it is not found, the icon and quality
                // frame keep whatever the slot showed before, and the name stays empty.
                PRIVORACoach cur_coach = DFCGM.current.PRIVORAPlayerClub.GetCoachById(itemGroupItem.id);
                if (cur_coach != null)
                {
                    var iconUrl = DFCGM.current.PRIVORAPlayerClub.getCoachHeadIcon(cur_coach);
                    itemAvatar_.sprite = CMM.current.ui.createSprite("CoachHeadIcon/", iconUrl);
                    if (qualityAvatar_ != null)
                    {
                        qualityAvatar_.sprite =
                            CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, (int)cur_coach.quality);
                    }

                    nameTxt = cur_coach.name;
                }
                break;
            default:
                // Unlisted types get an icon from the type alone, no quality frame and an empty
                // name.
                itemAvatar_.sprite = CMM.current.ui.createSprite(itemGroupItem.type);
                currencyIsActive = false;
                break;
        }

        if (null != name_)
        {
            name_.text = nameTxt;
        }

        // Visibility is applied here, once, after every branch has set its flags.
        if (null != debirsAvatar_)
        {
            debirsAvatar_.gameObject.SetActive(qualityAvatarIsActive);
        }

        if (null != qualityAvatar_)
        {
            qualityAvatar_.gameObject.SetActive(currencyIsActive);
        }
        // The name is stored for ChangeName and GetName; loadTicketData never updates it.
        this.nameTxt = nameTxt;
    }

    /// <summary>
    /// This acts only when the quality frame exists and is hidden, such as after a currency
    /// loadData. If the frame is already visible, its sprite is left unchanged.
    /// </summary>
    public void ShowQualityAvatar(int qualityId)
    {
        if (qualityAvatar_ != null && !qualityAvatar_.gameObject.activeSelf)
        {
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, qualityId);
        }
    }

    /// <summary>
    /// 加载券数据
    /// </summary>
    /// <param name="itemGroupItem"></param>
    public void loadTicketData(PRIVORAItemGroupItem itemGroupItem)
    {
        if (itemGroupItem == null)
        {
            return;
        }

        itemGroupItem_ = itemGroupItem;
        clubTeamLogo_ = null;
        // A ticket builds its entity the same way as a consume item, but only its icon is shown.
        PRIVORAItem cur_item = PRIVORAEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as PRIVORAItem;
        itemAvatar_.sprite = CMM.current.ui.createSprite(cur_item.type, cur_item.resId);
        // The count reads "1/" plus the number; for example, number 5 shows "1/5".
        count_.text = "1/" + itemGroupItem.number;
        if (propCardImage_ != null)
        {
            propCardImage_.gameObject.SetActive(false);
        }

        if (null != name_)
        {
            name_.gameObject.SetActive(false);
        }

        if (debirsAvatar_ != null)
        {
            debirsAvatar_.gameObject.SetActive(false);
        }

        if (qualityAvatar_ != null)
        {
            qualityAvatar_.gameObject.SetActive(false);
        }
    }

    public void ChangeTetColor(Color color)
    {
        count_.color = color;
    }

    /// <summary>
    /// This shows the stored item's number with an x prefix; for example, 3 becomes "x3".
    /// </summary>
    public void Changecount()
    {
        count_.text = "x" + itemGroupItem_.number;
    }

    public void ChangeNumber(int number)
    {
        count_.text = number.ToString();
    }

    public void ChangeName()
    {
        // The stored name and the number are joined with an asterisk; for example, name "Coin" and
        // number 50 give "Coin*50".
        name_.text = nameTxt + "*" + itemGroupItem_.number;
    }
    public void ChangeIcon()
    {
        // The icon is swapped for the sprite at the item type's value plus 10000; for example,
        // type value 5 asks for sprite type 10005.
        itemAvatar_.sprite =  CMM.current.ui.createSprite((PRIVORAClassType)((int)itemGroupItem_.type+10000));
    }

    public void ChangeSize(float width,float height)
    {
        // Both sizes are set against the current anchors, so the slot's anchoring is left as it
        // is.
        RectTransform currentRect = base.gameObject.GetComponent<RectTransform>();
        currentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        currentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    } 
    
    public void SetGray()
    {
        // Each call creates a new material and applies it only to the icon; the frames keep their
        // look.
        Material mat = new Material(Shader.Find("Sprites/Gray"));
        itemAvatar_.material = mat;
    }

    public string GetName()
    {
        return nameTxt;
    }
    
    /// <summary>
    /// The receive marker is optional and toggled only when assigned.
    /// </summary>
    public void isRecive(bool show)
    {
        if (recive_ != null)
        {
            recive_.gameObject.SetActive(show);
        }
    }
    
    /// <summary>
    /// The click
    /// </summary>
    protected void click()
    {
        // OnTipClick never waits on a yield, so StartCoroutine runs it to the end before the sound
        // plays.
        StartCoroutine(OnTipClick());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// The OnTipClick
    /// </summary>
    /// <returns>The <see cref="IEnumerator"/></returns>
    protected IEnumerator OnTipClick()
    {
        // If the slot has never loaded an item, the click does nothing.
        if (itemGroupItem_ == null)
        {
            yield break;
        }

        if (tip_ != null)
        {
            // The earlier tip is destroyed at once and the reference cleared, so each slot has at
            // most one tip open.
            Object.DestroyImmediate(tip_.gameObject);
            tip_ = null;
        }

        tip_ = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
        if (clubTeamLogo_ != null)
        {
            // Badges show the stored logo; every other item passes its real type and id, not the
            // rewritten switch type.
            tip_.loadData(clubTeamLogo_);
        }
        else
        {
            tip_.loadData(itemGroupItem_.type, itemGroupItem_.id);

        }

    }
}
