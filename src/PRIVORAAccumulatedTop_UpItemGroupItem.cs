/*
 * Shows the icon cell for one reward entry. loadData picks the sprites by the entry's class type.
 * Cards use their source row plus a quality frame from getCardFIFAAbility, and currency-like types
 * use quality frame 1. Item types build the entity for resId, quality and a debris overlay, while
 * badges, jerseys and secretary clothes use their own entities. Any other type gets only a type
 * sprite. click opens a common tip, passing the stored badge if one was loaded and otherwise the
 * entry's type and id.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORAAccumulatedTop_UpItemGroupItem : MonoBehaviour 
{
	[SerializeField] protected Image avatar_;
	[SerializeField] protected Image itemImage_;
	[SerializeField] protected Image qualityAvatar_;
	[SerializeField] protected Image debirsAvatar_;
	[SerializeField] protected Text numText_;
	[SerializeField] protected Button itemButton_;
	[SerializeField] protected Image propCardImage_;

	PRIVORAItemGroupItem itemGroupItem_;
	private PRIVORAClubTeamLogo clubTeamLogo_;

	void Start()
	{
		itemButton_.onClick.AddListener (click);
	}

	private void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		PRIVORACommonTip commonTip=CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/");
		// clubTeamLogo_ is set only in the Badge branch of loadData, so only badge cells take this
		// path.
		if (clubTeamLogo_ != null)
		{
			commonTip.loadData (clubTeamLogo_);
			return;
		}
		commonTip.loadData(itemGroupItem_.type,itemGroupItem_.id);
	}
	public void loadData(PRIVORAItemGroupItem itemGroupItem)
	{
		// A null entry returns early and leaves the cell's previous sprites and text as they were.
		if (itemGroupItem == null)
		{
			return;
		}
		itemGroupItem_=itemGroupItem;
		// The card overlay is hidden first; only a core game prop with goodsType 10 shows it
		// again.
		propCardImage_.gameObject.SetActive (false);
		numText_.text=itemGroupItem.number.ToString();
		// A count of 1 shows no number, while a count of 5 shows "5".
		if (itemGroupItem.number == 1) 
		{
			numText_.text="";
		}
		var type=itemGroupItem.type;
		if (type == PRIVORAClassType.Card) 
		{
			// Scans every card from the source for a matching id. card is used right away, so the
			// id must match a card.
			var card=PRIVORAEntityFactory.createBySource<PRIVORACard>().FirstOrDefault(a=>a.id==itemGroupItem.id);
			itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
			debirsAvatar_.gameObject.SetActive (false);
			// For cards, the quality frame id comes from getCardFIFAAbility and not from a quality
			// field.
			int resId=DFCGM.current.PRIVORAPlayerClub.getCardFIFAAbility(card,true);
			qualityAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, resId);
			qualityAvatar_.gameObject.SetActive (true);
		} 
		else if (type == PRIVORAClassType.ClubExp || type == PRIVORAClassType.Money || type == PRIVORAClassType.Diamond ||
			type == PRIVORAClassType.TacticsMoney || type == PRIVORAClassType.QualifyScore||type==PRIVORAClassType.DoubleScore
			||type==PRIVORAClassType.Energy||type==PRIVORAClassType.PopularityNumbers || type==PRIVORAClassType.LeagueCount|| 
			type==PRIVORAClassType.HonorCup||type==PRIVORAClassType.SocietyCount ||type==PRIVORAClassType.ExpeditionMoney
			||type==PRIVORAClassType.GoldenAwardsCount)
		{
			// These types have no entity lookup: the sprite is keyed by type alone and the quality
			// frame is always NewItemColor 1.
			itemImage_.sprite = CMM.current.ui.createSprite(type);
			debirsAvatar_.gameObject.SetActive (false);
			qualityAvatar_.gameObject.SetActive (true);
			qualityAvatar_.sprite=CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, 1);
		} 
		else if (type == PRIVORAClassType.PRIVORAArmor || type == PRIVORAClassType.PRIVORAArmorDebris ||
			type == PRIVORAClassType.PRIVORACardSoulStone || type == PRIVORAClassType.PRIVORAConsumeItem||
			type == PRIVORAClassType.PRIVORAConsumeItemDebris || type == PRIVORAClassType.PRIVORADesignScroll||
			type == PRIVORAClassType.PRIVORADesignScrollDebris || type == PRIVORAClassType.PRIVORAFetterLevelUpDebris||
			type == PRIVORAClassType.PRIVORAFreeArmorDebris || type == PRIVORAClassType.FreeArmorMaterial||
			type==PRIVORAClassType.PRIVORACoreGameProp || type==PRIVORAClassType.PRIVORACoreGameSkillBook) 
		{
			// The factory result is cast with as and read at once, so for these types create must
			// return a PRIVORAItem.
			PRIVORAItem item = PRIVORAEntityFactory.create (type,itemGroupItem.id) as PRIVORAItem;
			itemImage_.sprite=CMM.current.ui.createSprite(item.type,item.resId); 
			qualityAvatar_.gameObject.SetActive (true);
			qualityAvatar_.sprite=CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
			// The sprite is set again with the type cast to PRIVORAClassType, replacing the one set
			// just above.
			itemImage_.sprite=CMM.current.ui.createSprite((PRIVORAClassType)item.type,item.resId);
			// The debris frame is set for every item type but shown only for the debris-like types
			// checked below.
			debirsAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
			if (type == PRIVORAClassType.PRIVORAArmorDebris || type == PRIVORAClassType.PRIVORACardSoulStone ||
				type == PRIVORAClassType.PRIVORAConsumeItemDebris || type == PRIVORAClassType.PRIVORADesignScrollDebris||
				type == PRIVORAClassType.PRIVORAFreeArmorDebris)
			{
				debirsAvatar_.gameObject.SetActive (true);
				// A soul stone with id 99999 hides the debris frame again.
				if (type == PRIVORAClassType.PRIVORACardSoulStone && item.id == 99999)
				{
					debirsAvatar_.gameObject.SetActive (false);
				}
			} 
			else 
			{
				debirsAvatar_.gameObject.SetActive (false);
			}
			// A core game prop with goodsType 10 replaces the icon with the sprite of its
			// transferCard and shows the card overlay.
			if (type == PRIVORAClassType.PRIVORACoreGameProp)
			{
				PRIVORACoreGameProp gameProp = (PRIVORACoreGameProp)item;
				if (gameProp.goodsType == 10)
				{
					PRIVORACard transCared = PRIVORAEntityFactory.create<PRIVORACard>(gameProp.transferCard);
					itemImage_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.Card, transCared.resId);
					propCardImage_.gameObject.SetActive (true);
				}
			}
		}
		else if (type == PRIVORAClassType.Badge)
		{
			PRIVORAClubTeamLogo clubTeamLogo = PRIVORAEntityFactory.create<PRIVORAClubTeamLogo> (itemGroupItem.id);
			// The badge sprite is keyed by the logo's own resType, not by the entry's type, and
			// the logo is kept for click.
			itemImage_.sprite = CMM.current.ui.createSprite ((PRIVORAClassType)clubTeamLogo.resType, clubTeamLogo.resId);
			debirsAvatar_.gameObject.SetActive (false);
			qualityAvatar_.gameObject.SetActive (true);
			qualityAvatar_.sprite=CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, clubTeamLogo.qualityId);
			clubTeamLogo_ = clubTeamLogo;
		}
		else if (type == PRIVORAClassType.Jersey)
		{
			// The jersey icon comes from the class-keyed createSprite with the jersey's resId, and
			// the frame uses the jersey's qualityId.
			PRIVORACardJersey cardJersey = PRIVORAEntityFactory.create<PRIVORACardJersey> (itemGroupItem.id);
			itemImage_.sprite = CMM.current.ui.createSprite<PRIVORACardJersey> (cardJersey.resId);
			debirsAvatar_.gameObject.SetActive (false);
			qualityAvatar_.gameObject.SetActive (true);
			qualityAvatar_.sprite=CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, cardJersey.qualityId);
		}
		else if(type==PRIVORAClassType.SecretaryCloth)
		{
			var fashion = PRIVORAEntityFactory.create<PRIVORAAssistantJerseyFashion> (itemGroupItem.id);
			qualityAvatar_.gameObject.SetActive (true);
			debirsAvatar_.gameObject.SetActive (false);
			// Secretary clothes always get quality frame 5 and use the fashion's badgeId for the
			// icon.
			qualityAvatar_.sprite=CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, 5);
			itemImage_.sprite = CMM.current.ui.createSprite<PRIVORAAssistantJerseyFashion> (fashion.badgeId);
		}
		else 
		{
			// For any other type only the type sprite is set, and the quality and debris frames
			// keep their earlier state.
			itemImage_.sprite = CMM.current.ui.createSprite(type);
		}
	}
}
