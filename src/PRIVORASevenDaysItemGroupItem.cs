/*
 * Draws one reward slot. loadData picks the item's sprite, frame and markers by its class type,
 * looking up card, item, badge, jersey and dress data through PRIVORAEntityFactory. It keeps the
 * item so a click can open a tip for it, and badge items also keep their logo object, which click
 * passes to the tip instead of the type and id. This file only ever switches qualityAvatar_ and
 * propCardImage_ on, so their hidden state comes from the prefab or an earlier setting.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASevenDaysItemGroupItem : MonoBehaviour
{
	[SerializeField]
	protected Image avatar_;

	[SerializeField]
	protected Image itemImage_;
    
    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image debirsAvatar_;

	[SerializeField]
	protected Text numText_;

	[SerializeField] protected Button itemButton_;

    private PRIVORAItemGroupItem itemGroupItem_;

    /// <summary>
    /// Set only in the Badge branch of loadData, and while set, click shows the logo tip.
    /// </summary>
    private PRIVORAClubTeamLogo clubTeamLogo_;

    [SerializeField] protected Image propCardImage_;

    private void Start()
	{
		itemButton_.onClick.AddListener(click);
	}

	private void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		
		var commonTip = CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");

		// Prefers the badge logo when one was loaded; otherwise opens the tip by type and id of
		// the last loaded item.
		if (clubTeamLogo_ != null)
		{
			commonTip.loadData(clubTeamLogo_);
		}
		else
		{
			commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
		}
	}

	public void loadData(PRIVORAItemGroupItem itemGroupItem)
	{
	    // A null item leaves the slot as it was and leaves itemGroupItem_ unchanged.
	    if (itemGroupItem == null)
	    {
	        return;
	    }
	    
	    itemGroupItem_ = itemGroupItem;

        numText_.text = itemGroupItem.number.ToString();

        var itemType = itemGroupItem.type;

        if (itemType == PRIVORAClassType.Card)
        {
            // Finds the card by scanning every card from the data source for a matching id.
            var card = PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a => a.id == itemGroupItem.id);
            itemImage_.sprite = CMM.current.ui.createSprite(itemType, card.resId);
            debirsAvatar_.gameObject.SetActive(false);
        }
        else if (itemType == PRIVORAClassType.PRIVORAFetterLevelUpDebris)
        {
            var item = PRIVORAEntityFactory.create(itemType, itemGroupItem.id) as PRIVORAItem;
            itemImage_.sprite = CMM.current.ui.createSprite(itemType, item.resId);
            debirsAvatar_.gameObject.SetActive(false);
        }
        else if (itemType == PRIVORAClassType.ClubExp || itemType == PRIVORAClassType.Money
            || itemType == PRIVORAClassType.Diamond || itemType == PRIVORAClassType.TacticsMoney
            || itemType == PRIVORAClassType.QualifyScore || itemType == PRIVORAClassType.DoubleScore
            || itemType == PRIVORAClassType.Energy || itemType == PRIVORAClassType.PopularityNumbers
            || itemType == PRIVORAClassType.LeagueCount|| itemType == PRIVORAClassType.HonorCup
            || itemType == PRIVORAClassType.SocietyCount 
            || itemType == PRIVORAClassType.ExpeditionMoney || itemType == PRIVORAClassType.GoldenAwardsCount)
        {
            // These currency-like types need no lookup; the sprite comes from the type alone.
            itemImage_.sprite = CMM.current.ui.createSprite(itemType);
            debirsAvatar_.gameObject.SetActive(false);
        }
        else if (itemType == PRIVORAClassType.PRIVORAArmor || itemType == PRIVORAClassType.PRIVORAArmorDebris
            || itemType == PRIVORAClassType.PRIVORACardSoulStone || itemType == PRIVORAClassType.PRIVORAConsumeItem
            || itemType == PRIVORAClassType.PRIVORAConsumeItemDebris || itemType == PRIVORAClassType.PRIVORADesignScroll
            || itemType == PRIVORAClassType.PRIVORADesignScrollDebris || itemType == PRIVORAClassType.PRIVORAFreeArmorDebris
            || itemType == PRIVORAClassType.FreeArmorMaterial || itemType == PRIVORAClassType.PRIVORACoreGameProp
            || itemType == PRIVORAClassType.PRIVORACoreGameSkillBook)
        {
            var item = PRIVORAEntityFactory.create(itemType, itemGroupItem.id) as PRIVORAItem;
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
            // The debris colour frame is chosen by the item's qualityId for every type in this
            // group, but it is shown only for the five debris types below.
            debirsAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.DebrisColor, item.qualityId);
            if (itemType == PRIVORAClassType.PRIVORAArmorDebris || itemType == PRIVORAClassType.PRIVORACardSoulStone ||
                itemType == PRIVORAClassType.PRIVORAConsumeItemDebris || itemType == PRIVORAClassType.PRIVORADesignScrollDebris
                || itemType == PRIVORAClassType.PRIVORAFreeArmorDebris)
            {
                debirsAvatar_.gameObject.SetActive(true);
            }
            else
            {
                debirsAvatar_.gameObject.SetActive(false);
            }

            // Consume items with ids strictly between 7000 and 8000 also get a quality frame: 7500
            // qualifies, 7000 and 8000 do not.
            if (itemType == PRIVORAClassType.PRIVORAConsumeItem && itemGroupItem.id < 8000 && itemGroupItem.id > 7000)
            {
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
            }

            if (itemType == PRIVORAClassType.PRIVORACoreGameProp)
            {
                var propCard = (PRIVORACoreGameProp) item;
                // A prop whose goodsType is 10 is drawn as the card named by transferCard. This
                // replaces the item sprite set above and shows the prop-card marker and quality
                // frame.
                if (propCard.goodsType == 10)
                {
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(propCard.transferCard);
                    itemImage_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, card.resId);
                    propCardImage_.gameObject.SetActive(true);
                    qualityAvatar_.gameObject.SetActive(true);
                    qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                }
            }
        }
        else
        {
            if (itemType == PRIVORAClassType.Badge)
            {
                var item = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo>(itemGroupItem.id);
                // The logo's own resType is cast to a class type to choose the sprite set.
                itemImage_.sprite = CMM.current.ui.createSprite((PRIVORAClassType)item.resType, item.resId);
                debirsAvatar_.gameObject.SetActive(false);
                qualityAvatar_.gameObject.SetActive(true);
                qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, item.qualityId);
                clubTeamLogo_ = item;
            }

	        else if (itemType == PRIVORAClassType.Jersey)
	        {
		        var cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey>(itemGroupItem.id);
		        itemImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey>(cardJersey.resId);
		        qualityAvatar_.gameObject.SetActive(true);
		        qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, cardJersey.qualityId);
	        }
	        else if (itemType == PRIVORAClassType.SecretaryCloth)
	        {
		        var secretaryDress = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion>(itemGroupItem.id);
		        // The dress sprite is picked by badgeId rather than by a resId.
		        itemImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion>(secretaryDress.badgeId);
		        debirsAvatar_.gameObject.SetActive(false);
	        }
	        else
	        {
		        // Any other type falls back to a sprite chosen by the type alone.
		        itemImage_.sprite = CMM.current.ui.createSprite(itemType);
	        }
        }
    }


}
