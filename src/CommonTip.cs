/*
 * Fills a modal tooltip panel with an item's icon, quality frame, title, subtitle, body text,
 * comment and price. Several loadData overloads each handle one kind of source: a ClassType and
 * id, a club logo, a TipData row, a currency type, captain-skill info or a lot buff. Every
 * overload reads entity data from CCEntityFactory, builds sprites with
 * CMM.current.ui.createSprite, and then switches the optional widgets on or off. No overload
 * resets the whole panel, so any widget it leaves alone keeps what the prefab or an earlier call
 * set. The close button, wired in Start, calls openFx on an optional RechargeItem on boardParent_
 * and then closes the panel.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class CommonTip : CCMaskBehaviour
{
    /// <summary>
    /// Header text. Only the secretary-clothing branches and the string, captain-skill and lot-buff
    /// overloads overwrite it, so other loads keep the prefab's header.
    /// </summary>
    [SerializeField]
    protected Text topTitle_;
    [SerializeField]
    protected Image qualityAvatar_;
    [SerializeField]
    protected Image itemAvatar_;
    [SerializeField]
    protected Image debirsAvatar_;
    [SerializeField]
    protected Text title;
    [SerializeField]
    protected Text subTitle;
    [SerializeField]
    protected Text content;
    [SerializeField]
    protected Text comment;
    [SerializeField]
    protected Text priceText;
    [SerializeField]
    protected Image priceIcon;
    [SerializeField]
    protected Button closeButton_;

    /// <summary>
    /// Optional owner set from outside. When it carries a RechargeItem, closing the tip calls that
    /// component's openFx before closing.
    /// </summary>
    public Transform boardParent_;

    /// <summary>
    /// Both fetter images are only assigned and toggled in the FetterLevelUpDebris branch, and
    /// other loads leave them as they were.
    /// </summary>
    [SerializeField]
    protected Image fetterImage_;
    [SerializeField]
    protected Image fetterIconImage_;

    void Start()
    {
        // Registered once when the component starts. The loadData overloads do not depend on it.
        closeButton_.onClick.AddListener(closeButton_click);
    }
    /// <summary>
    /// Dispatches on itemType to fill the panel from the matching entity. itemId is the entity id
    /// for cards, items, jerseys, logos and secretary clothing, but the currency branch ignores it
    /// and looks up by the type itself. A type that matches no branch only gets the final price
    /// hiding.
    /// </summary>
    public void loadData(ClassType itemType, int itemId)
    {
        if (itemType == ClassType.Card)
        {
            Card card = CCEntityFactory.create<Card>(itemId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, card.resId);
            title.text = card.name;

            // Negative levels display as level 1: level -1 gives "LV.1", while 0 gives "LV.0" and
            // 7 gives "LV.7".
            if (card.level < 0)
            {
                subTitle.text = "LV.1"; 
            }
            else
            {
                subTitle.text = "LV." + card.level;
            }

            // Three lines: the card's tip memo, then its country and its club, each with a Chinese
            // label.
            content.text = string.Format("{0}\n国家：{1}\n俱乐部：{2}", card.tipsMemo, card.country.country, card.club.footballerClub);
            debirsAvatar_.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
            // The quality frame comes from the card's ability as computed by the player's club,
            // not from a field stored on the card.
            int quality = GM.current.playerClub.getCardFIFAAbility(card, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, quality);
        }
        else if (itemType == ClassType.FetterLevelUpDebris)
        {
            Item item = CCEntityFactory.create(itemType, itemId) as Item;
            subTitle.gameObject.SetActive(false);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
            title.text = item.name;
            content.text = item.memo;
            debirsAvatar_.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
            // Both fetter images are hidden when the item id is 99999 and shown for any other id.
            fetterImage_.gameObject.SetActive(item.id != 99999);
            fetterIconImage_.gameObject.SetActive(item.id != 99999);
        }
        else if (itemType == ClassType.Money || itemType == ClassType.Diamond
            || itemType == ClassType.TacticsMoney || itemType == ClassType.ClubExp
            || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers
            || itemType == ClassType.LeagueCount || itemType == ClassType.SocietyCount
            || itemType == ClassType.ExpeditionMoney || itemType == ClassType.GoldenAwardsCount
            || itemType == ClassType.VIPExp || itemType == ClassType.SocietySum
            || itemType == ClassType.SocietyLeaguePoints || itemType == ClassType.SocietyReputationPoints
            || itemType == ClassType.SocietyMoney)
        {
            // Loads every ItemType row and picks the one whose id equals the enum's integer value,
            // so each listed currency type relies on an ItemType row with that id.
            ItemType[] items = CCEntityFactory.createBySource<ItemType>();
            // Currency icons are chosen by type alone, with no resource id.
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType);


            ItemType item = items.FirstOrDefault(a => a.id == (int)itemType);


            title.text = item.name;
            content.text = item.memo;
            subTitle.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
        }
        else if (itemType == ClassType.Armor
            || itemType == ClassType.ArmorDebris
            || itemType == ClassType.CardSoulStone
            || itemType == ClassType.ConsumeItem
            || itemType == ClassType.ConsumeItemDebris
            || itemType == ClassType.DesignScroll
            || itemType == ClassType.DesignScrollDebris
            || itemType == ClassType.FreeArmorDebris
            || itemType == ClassType.FreeArmorMaterial
)
        {
            // Shared branch for equipment, materials, scrolls, soul stones and their fragments,
            // all loaded as Item.
            Item item = CCEntityFactory.create(itemType, itemId) as Item;
            title.text = item.name;
            // The price is filled in and made visible here, but the two lines after the branch
            // chain hide the price icon and text again before returning.
            priceText.text = item.price.ToString();
            priceIcon.sprite = CMM.current.ui.createSprite(ClassType.Money);
            priceIcon.gameObject.SetActive(true);
            priceText.gameObject.SetActive(true);
            subTitle.gameObject.SetActive(false);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            // The icon uses the loaded item's own type as its sprite set, rather than the
            // requested itemType.
            itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            // The overlay sprite is assigned for every type in this branch, but it is shown only
            // for the fragment types below.
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            if (itemType == ClassType.ArmorDebris
            || itemType == ClassType.CardSoulStone
            || itemType == ClassType.ConsumeItemDebris
            || itemType == ClassType.DesignScrollDebris
            || itemType == ClassType.FreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
                // Soul stones show the overlay like the fragment types, except for the item with
                // id 99999.
                if (itemType == ClassType.CardSoulStone)
                {
                    if (item.id == 99999)
                    {
                        debirsAvatar_.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }

            // Armor puts its formatted attribute text in the body and moves the memo into the
            // comment line. Every other type in this branch shows the memo as the body and hides
            // the comment.
            if (itemType == ClassType.Armor)
            {
                comment.gameObject.SetActive(true);
                // The cast relies on CCEntityFactory returning an Armor for ClassType.Armor; any
                // other Item would throw here.
                content.text = ((Armor)item).getFriendlyAttributeText();
                comment.text = item.memo;
            }
            else
            {
                content.text = item.memo;
                comment.gameObject.SetActive(false);
            }
        }
        else if (itemType == ClassType.Jersey)//球衣
        {
            CardJersey cj = CCEntityFactory.create<CardJersey>(itemId);
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(cj.resId);

            // Jersey frames always use quality sprite 5, whatever the jersey.
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            // Club and country jerseys take their title from the club or country entity found by
            // badgeId. Any other jersey uses its own name.
            if (cj.type == CardJerseyType.club)//俱乐部
            {
                title.text = CCEntityFactory.create<CardClub>(cj.badgeId).footballerClub;
            }
            else if (cj.type == CardJerseyType.country)//国家
            {
                title.text = CCEntityFactory.create<CardCountry>(cj.badgeId).country;
            }
            else
            {
                title.text = cj.name;
            }

            content.text = cj.memo;
            subTitle.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
        }
        else if (itemType == ClassType.Badge)
        {
            // Badges resolve the logo entity and reuse the ClubTeamLogo overload, then fall
            // through to the final price hiding.
            ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(itemId);
            loadData(logo);
        }
        else if (itemType == ClassType.SecretaryCloth)
        {
            // Both secretary clothing branches replace the header with a localized label. The
            // plain outfit always uses quality frame 5, while the fashion outfit uses its own
            // qualityId.
            topTitle_.text = string.Format(l.localize("小秘书服装"));
            AssistantJersey aj = CCEntityFactory.create<AssistantJersey>(itemId);
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            subTitle.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            title.text = aj.name;
            content.text = aj.memo;
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
            // The icon is picked by badgeId, not by a resource id.
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(aj.badgeId);
        }
        else if (itemType == ClassType.SecretaryFashionCloth)
        {
            topTitle_.text = string.Format(l.localize("小秘书时装"));
            AssistantJerseyFashion ajf = CCEntityFactory.create<AssistantJerseyFashion>(itemId);
            qualityAvatar_.gameObject.SetActive(true);
            debirsAvatar_.gameObject.SetActive(false);
            subTitle.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            title.text = ajf.name;
            content.text = ajf.memo;
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, ajf.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(ajf.badgeId);
        }

        // Runs after whichever branch ran, so this overload always returns with the price icon and
        // text hidden.
        priceIcon.gameObject.SetActive(false);
        priceText.gameObject.SetActive(false);

    }

    /// <summary>
    /// ClubTeamLogo标签
    /// </summary>
    public void loadData(ClubTeamLogo tmpClubTeamLogo)
    {
        // Shows the logo with a fixed quality frame 5 and hides the subtitle, fragment overlay,
        // price and comment. The header and fetter images are left as they were.
        qualityAvatar_.gameObject.SetActive(true);
        debirsAvatar_.gameObject.SetActive(false);
        subTitle.gameObject.SetActive(false);
        priceIcon.gameObject.SetActive(false);
        priceText.gameObject.SetActive(false);
        comment.gameObject.SetActive(false);
        title.text = tmpClubTeamLogo.name;
        content.text = tmpClubTeamLogo.memo;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
        // resType is cast to ClassType to choose which sprite set the logo's resId is looked up
        // in. For example, a resType equal to ClassType.Card's value draws from the card sprites.
        itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)tmpClubTeamLogo.resType, tmpClubTeamLogo.resId);
    }

    /// <summary>
    /// Looks up the TipData row by id and delegates to the TipData overload with the caller's
    /// sprite.
    /// </summary>
    public void loadData(Sprite source, int id)
    {
        TipData tipData = CCEntityFactory.create<TipData>(id);
        loadData(source, tipData);
    }

    /// <summary>
    /// Fills the panel from caller-supplied text and icon. The quality frame, fragment overlay,
    /// header and subtitle visibility are not touched, so they keep their current state.
    /// </summary>
    public void loadData(Sprite source, TipData tipData)
    {
        itemAvatar_.sprite = source;
        title.text = tipData.title;
        subTitle.text = tipData.subTitle;
        content.text = tipData.content;
        // An empty or null comment hides the comment line instead of showing a blank one.
        if (string.IsNullOrEmpty(tipData.comment))
        {
            comment.gameObject.SetActive(false);
        }
        else
        {
            comment.gameObject.SetActive(true);
            comment.text = tipData.comment;
        }
        if (tipData.priceType != PriceType.None)
        {
            // Diamond prices use the diamond icon, and every other price type except None uses the
            // money icon.
            Sprite priceType = CMM.current.ui.createSprite(tipData.priceType == PriceType.Diamond ? ClassType.Diamond : ClassType.Money);
            priceIcon.sprite = priceType;
            // Toggles the container above priceText rather than the text and icon themselves.
            // Other overloads deactivate those two directly, and this overload never reactivates
            // them.
            priceText.transform.parent.gameObject.SetActive(true);
            priceText.text = tipData.price;

        }
        else
        {
            priceText.transform.parent.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Handles a shorter list of currency types than the two-argument overload. For any type not
    /// listed, the panel is left unchanged.
    /// </summary>
    public void loadData(ClassType itemType)
    {
        if (itemType == ClassType.Money || itemType == ClassType.Diamond
            || itemType == ClassType.TacticsMoney || itemType == ClassType.ClubExp
            || itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers
            || itemType == ClassType.LeagueCount || itemType == ClassType.SocietyCount
            || itemType == ClassType.ExpeditionMoney || itemType == ClassType.GoldenAwardsCount
            )
        {
            ItemType[] items = CCEntityFactory.createBySource<ItemType>();
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemType);


            // Same lookup as the currency branch above: the ItemType row whose id equals the
            // enum's integer value.
            ItemType item = items.FirstOrDefault(a => a.id == (int)itemType);


            title.text = item.name;
            content.text = item.memo;
            subTitle.gameObject.SetActive(false);
            comment.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            priceIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Placeholder for an empty rental slot. The icon is card sprite 0, and the fixed text says no
    /// player is rented and that renting one with a captain skill in the guild activates the
    /// foreign captain skill.
    /// </summary>
    public void loadData(string str)
    {
        // str goes through string.Format with no arguments, so any braces in it are parsed as
        // format syntax.
        topTitle_.text = string.Format(str);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, 0);
        title.text = "无租借球员";
        content.text = "在公会中租借有队长技的球员，自动激活外援队长技。";
        subTitle.gameObject.SetActive(false);
        comment.gameObject.SetActive(false);
        priceText.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        priceIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a captain skill for a card. A captainSkill of 0 means none and shows the card's sprite
    /// with fixed no-skill text; otherwise the skill entity supplies the title and body, and its
    /// type picks the icon.
    /// </summary>
    public void loadData(string str, int captainSkill, Card cardId, bool isWY)
    {
        topTitle_.text = string.Format(str);
        if (captainSkill == 0)
        {
            itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, cardId.resId);
            title.text = "无外援技";
            content.text = "在公会中租借有队长技的球员，自动激活外援队长技。";
        }
        else
        {
            CaptainSkill item = CCEntityFactory.create<CaptainSkill>(captainSkill);
            // Types 1 and 2 show the card's own sprite, and type 3 shows its composed image. Type
            // 4 shows the composed image offset by 1000 when isWY is set. Any other type leaves
            // the previous icon in place.
            if (item.type == 1)//球员
            {
                itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, cardId.resId);
            }
            else if (item.type == 2)//主经理
            {
                itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, cardId.resId);
            }
            else if (item.type == 3)//技能合体
            {
                itemAvatar_.sprite = CMM.current.ui.createSprite<ComposeImage>(cardId.composeId);
            }
            else if (item.type == 4)
            {
                if (isWY)
                {
                    // Offset id: composeId 12 with isWY set loads composed image 1012.
                    itemAvatar_.sprite = CMM.current.ui.createSprite<ComposeImage>(cardId.composeId + 1000);
                }
                else
                {
                    itemAvatar_.sprite = CMM.current.ui.createSprite<ComposeImage>(cardId.composeId);
                }
            }
            title.text = item.name;
            content.text = item.memo;
        }
        subTitle.gameObject.SetActive(false);
        comment.gameObject.SetActive(false);
        priceText.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        priceIcon.gameObject.SetActive(false);
    }

    public void LoadData(LotBuffInfo gameLotBuffInfo)
    {
        // A null buff, or an item id of 0 or less, skips all content and only hides the optional
        // widgets, leaving the previous header, title and body.
        if (gameLotBuffInfo != null && gameLotBuffInfo.itemId > 0)
        {
            topTitle_.text = "运势加成";
            ConsumeItem tempItem = CCEntityFactory.create<ConsumeItem>(gameLotBuffInfo.itemId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(tempItem.type, tempItem.resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tempItem.qualityId);
            title.text = tempItem.name;

            // The buff description comes from the DrawLotsProperty referenced by the consumable's
            // first effect id. When none is found, the body keeps its previous text.
            DrawLotsProperty createDrawLotsProperty = CCEntityFactory.create<DrawLotsProperty>(tempItem.effectId1);
            if (createDrawLotsProperty != null)
            {
                content.text = createDrawLotsProperty.meno;
            }
        }
        subTitle.gameObject.SetActive(false);
        comment.gameObject.SetActive(false);
        priceText.gameObject.SetActive(false);
        debirsAvatar_.gameObject.SetActive(false);
        priceIcon.gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void closeButton_click()
    {
        // Without an owner, or without a RechargeItem on it, the tip just closes.
        if (boardParent_ != null)
        {
            RechargeItem rechargeItem = boardParent_.GetComponent<RechargeItem>();
            if(rechargeItem!=null)
            {
                rechargeItem.openFx();
            }
        }
        UIExtend.CCClose(transform);
    }
}
