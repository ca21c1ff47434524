/*
 * Shows one reward entry: an icon chosen by the item's ClassType, its count, and a button that
 * opens CommonTip for the same type and id. loadData must run before any click, because click
 * reads the itemGroupItem_ that loadData stores. Each type branch resolves its sprite differently.
 * Some look up a factory entity and use its resId or badgeId. Others pass the item id straight
 * through as the resource id.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildMatchAwardItem : MonoBehaviour
{
	[SerializeField]
	protected Text rewardGroupCountText_;

	[SerializeField]
	protected Image rewardGroupImage_;

	[SerializeField]
	protected Button itemButton_;

	private ItemGroupItem itemGroupItem_;

    void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

    void click()
    {
		CMM.current.playSoundEffect("Audio/hitButton");
		
        // CommonTip receives the stored type and id, not the sprite's resource id.
        CMM.current.ui.show<CommonTip>().loadData(itemGroupItem_.type, itemGroupItem_.id);
    }

	public void loadData(ItemGroupItem itemGroupItem)
	{
        ClassType type = itemGroupItem.type;
        // The whole Card table is fetched once here, and the two soul-stone branches search it.
        Card[] card = CCEntityFactory.createBySource<Card>();

        int cardId = 0;

        itemGroupItem_ = itemGroupItem;

        // These types are drawn from the type alone, with no id.
        if (type == ClassType.ClubExp || type == ClassType.Money || type == ClassType.Diamond || type == ClassType.TacticsMoney || type == ClassType.Energy ||
            type == ClassType.PopularityNumbers || type == ClassType.LeagueCount || type == ClassType.Cup || type == ClassType.SocietyReputationPoints
                || type == ClassType.SocietyMoney || type == ClassType.SocietyCount || type == ClassType.ExpeditionMoney || type == ClassType.GoldenAwardsCount)
        {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(type);
        }

        else if (type == ClassType.CardSoulStone)
        {
            // Id 99999 is used directly as the resource id, with no card lookup.
            if (itemGroupItem.id == 99999)
            {
                cardId = 99999;
            }
            else
            {
                // Each pass runs the same search, so cardId ends as the resId of the first Card
                // whose id equals the item id.
                for (int i = 0, max = card.Length; i < max; i++)
                {
                    cardId = card.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
                }
            }
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(type, cardId);
        }
        else if (type == ClassType.ArmorDebris || type == ClassType.DesignScrollDebris || type == ClassType.ConsumeItemDebris || type == ClassType.FreeArmorDebris) {
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
        }

        else if (type == ClassType.Badge)
        {
            // Badge and jersey entries hide the count text; setTextNumber still writes the count
            // below.
            rewardGroupCountText_.gameObject.SetActive(false);
            ClubTeamLogo logo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((ClassType)logo.resType, logo.resId);
        }
        else if (type == ClassType.Jersey)
        {
            rewardGroupCountText_.gameObject.SetActive(false);
            CardJersey logo = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
            // The jersey sprite comes from the CardJersey entity's resId, not from the item id.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey>(logo.resId);
        }
        else if (type == ClassType.Card)
        {
            Card icon = CCEntityFactory.create<Card>(itemGroupItem.id);
            rewardGroupImage_.gameObject.SetActive(true);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, icon.resId);
        }
        else if (type == ClassType.CardToCardSoulStone)
        {
            // Inside this branch the check always holds. The passed item's type is rewritten to
            // CardSoulStone, so the sprite below is built as a soul stone from the matching card's
            // resId.
            if (itemGroupItem.type == ClassType.CardToCardSoulStone)
            {
                itemGroupItem.type = ClassType.CardSoulStone;
            }

            for (int i = 0, max = card.Length; i < max; i++)
            {
                cardId = card.FirstOrDefault(a => a.id == itemGroupItem.id).resId;
            }
            rewardGroupImage_.gameObject.SetActive(true);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, cardId);
        }
        else if (type == ClassType.SecretaryCloth)
        {
            AssistantJersey logo = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
            // Secretary clothing uses the entity's badgeId as its sprite key, not a resId.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(logo.badgeId);
        }
        else if (type == ClassType.SecretaryFashionCloth)
        {
            AssistantJerseyFashion logo = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(logo.badgeId);
        }
        else if (type == ClassType.ConsumeItem)
        {
            // The factory result is cast to Item, and the Item's own type and resId choose the
            // sprite.
            var item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        }
        else
        {
            // Any other type uses the item id directly as the resource id.
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(type, itemGroupItem.id);
        }
        // Runs after every branch, so the count text is refreshed even when it is hidden.
        setTextNumber();
    }

    protected void setTextNumber()
    {
        rewardGroupCountText_.text = itemGroupItem_.number.ToString();
    }
}
