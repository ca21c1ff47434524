/*
 * Shows one reward icon for an ItemGroupItem and opens a CommonTip for it when clicked. loadData
 * hides the quality frame and debris overlay, then tests the reward type in turn. The first
 * matching branch sets the icon and, for items that have a quality, turns the frame and overlay
 * back on before returning early. Types that match no branch get only an icon looked up by type
 * and id. The click handler reads the type and id that loadData last stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class LeagueFirstDropItem : MonoBehaviour
{

    /// <summary>
    /// Quality frame behind the icon, set from the item's quality id or a fixed value.
    /// </summary>
    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image itemAvatar_;

    /// <summary>
    /// Debris overlay, shown only for fragment rewards.
    /// </summary>
    [SerializeField]
    protected Image debirsAvatar_;

    [SerializeField]
    private Button btnItem_;

    /// <summary>
    /// Set by loadData; click reads it, so loadData must run before the button is pressed.
    /// </summary>
    ItemGroupItem itemGroupItem_;

    void Start()
    {
        btnItem_.onClick.AddListener(click);
    }

    void click()
    {
        // Opens the tip with the stored type and id, so it shows whatever loadData last loaded.
        CMM.current.ui.show<CommonTip>().loadData(itemGroupItem_.type, itemGroupItem_.id);
    }

	public void loadData(ItemGroupItem itemGroupItem)
	{
        itemGroupItem_ = itemGroupItem;
        ClassType type = itemGroupItem.type;
        // All cards are loaded so soul stone rewards can find their card's art id.
        Card[] cards = CCEntityFactory.createBySource<Card>();
        int resId=0;

        itemGroupItem_ = itemGroupItem;
        // Both overlays start hidden so a reused item keeps no frame from an earlier reward; each
        // branch turns on only what it needs.
        debirsAvatar_.gameObject.SetActive(false);
        qualityAvatar_.gameObject.SetActive(false);

        // Currency and counter types show a plain icon chosen by type alone, with no id and no
        // frame.
        if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy || type == ClassType.PopularityNumbers|| type == ClassType.LeagueCount|| type == ClassType.Cup || type == ClassType.SocietyCount ||type==ClassType.ExpeditionMoney||type==ClassType.GoldenAwardsCount)
        {
            itemAvatar_.sprite = CMM.current.ui.createSprite(type);
            return;
        }
        //碎片
        if (type == ClassType.CardSoulStone)
        {
            // A soul stone takes its quality from the item and its art from the card with the same
            // id.
            var tmpItem = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            // Each pass does the same lookup, so resId ends as that card's resId, or stays 0 when
            // there are no cards.
            for (int j = 0, count = cards.Length; j < count; j++)
            {
                var reCard = cards.FirstOrDefault(a => a.id == itemGroupItem.id);
                resId = reCard.resId;
            }
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, resId);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, tmpItem.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            qualityAvatar_.gameObject.SetActive(true);
            return;
        }


        // Fragment types use their own id for the icon, and the item's quality for both frame and
        // overlay.
        if ( type == ClassType.ArmorDebris || type == ClassType.DesignScrollDebris || type == ClassType.ConsumeItemDebris || type == ClassType.FreeArmorDebris)
        {

            var tmpItem = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, tmpItem.qualityId);
            debirsAvatar_.gameObject.SetActive(true);
            qualityAvatar_.gameObject.SetActive(true);
            return;
		}

		// Badges always use quality frame 1, and the icon's sprite type comes from the logo's
		// resType cast to ClassType.
		if (type == ClassType.Badge)
        {
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);

            var tmpi = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite((ClassType)tmpi.resType, tmpi.resId);
            return;
        }

        // Jerseys always use quality frame 5.
        if (type == ClassType.Jersey)
        {
            debirsAvatar_.gameObject.SetActive(false);

            CardJersey tmpItem = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<CardJersey>(tmpItem.resId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);

            return;
        }

        if (type == ClassType.Card)
        {
            var tmpItem = CCEntityFactory.create<Card>(itemGroupItem.id);
            debirsAvatar_.gameObject.SetActive(false);
            qualityAvatar_.gameObject.SetActive(true);
            itemAvatar_.gameObject.SetActive(true);
            // The frame is picked from the ability value the player club computes for this card,
            // not from a stored quality id.
            var tmpIntV = GM.current.playerClub.getCardFIFAAbility(tmpItem, true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpIntV);
            itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.Card, tmpItem.resId);
            return;
        }
        if (type == ClassType.CardToCardSoulStone)
        {
            // The type is switched to CardSoulStone on the passed object, so the item lookup and
            // the icon below are created as a soul stone.
            if (itemGroupItem.type == ClassType.CardToCardSoulStone)
            {
                itemGroupItem.type = ClassType.CardSoulStone;
            }
            var tmpItem = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
            for (int j = 0, count = cards.Length; j < count; j++)
            {
                var reCard = cards.FirstOrDefault(a => a.id == itemGroupItem.id);
                resId = reCard.resId;
            }
            debirsAvatar_.gameObject.SetActive(true);
            qualityAvatar_.gameObject.SetActive(true);
            itemAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, tmpItem.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, resId);
            return;
        
        }
        if (type == ClassType.SecretaryCloth)
        {
            AssistantJersey tmpItem = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
            // Clothing icons come from badgeId rather than a resource id.
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJersey>(tmpItem.badgeId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            return;
        }
        if (type == ClassType.SecretaryFashionCloth)
        {
            AssistantJerseyFashion tmpItem = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
            itemAvatar_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(tmpItem.badgeId);
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            return;
        }
        // Consumables use the reward id for the icon and the item's quality for the frame.
        if (type == ClassType.ConsumeItem)
        {
            var tmpItem = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            qualityAvatar_.gameObject.SetActive(true);
            qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, tmpItem.qualityId);
            itemAvatar_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
            return;
        }
        // Any other type gets only an icon made from its type and id, with both overlays left
        // hidden.
        itemAvatar_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
	}
}
