/*
 * Renders one reward entry of a recharge reward group. loadData takes an ItemGroupItem, resolves
 * its entity through CCEntityFactory according to its ClassType, and sets the icon, quality
 * border, debris frame, name and count on the serialized UI parts. The item is kept in
 * itemGroupItem_ so that a click opens a CommonTip for the same type and id, and so that
 * setTextNumber can print its number. Awake hides the effect object, and loadData hides the
 * optional images first, so each type branch only turns on what it uses.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeItem : MonoBehaviour
{
	[SerializeField] protected Text rewardGroupCountText_;
	[SerializeField] protected Image rewardGroupImage_;			
	[SerializeField] protected Image bgBorder_;
	[SerializeField] protected Image debirsAvatar_;	
	[SerializeField] protected Text name_;
	[SerializeField] protected Button itemButton_;
	[SerializeField] protected GameObject fx_;
	[SerializeField] protected Image fetterImage_;
	[SerializeField] protected Image fetterIconImage_;				

	/// <summary>
	/// Set by loadData and read by click and setTextNumber, so loadData has to run before the
	/// button is clicked.
	/// </summary>
	ItemGroupItem itemGroupItem_;

	void Awake ()
	{
		// The effect starts hidden; loadData only ever turns it on, for high-quality cards and
		// some consumable ids, and never turns it off again.
		fx_.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{	
		itemButton_.onClick.AddListener(click);	
	}
			
	void click ()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		ClassType type = itemGroupItem_.type;
		CMM.current.ui.show<CommonTip>().loadData(type, itemGroupItem_.id);
	}

	public  void loadData (ItemGroupItem itemGroupItem)
	{
		// Reset the optional overlays before branching so that reloading with a different type
		// does not keep images from the previous one.
		fetterImage_.gameObject.SetActive(false);
		fetterIconImage_.gameObject.SetActive(false);
		ClassType groupItemType = itemGroupItem.type;
		// Loaded up front because both soul stone branches map an item id to a card's resId.
		Card[] allCards = CCEntityFactory.createBySource<Card> ();
		int cardResId = 0;
		itemGroupItem_ = itemGroupItem;
		debirsAvatar_.gameObject.SetActive(false);
		this.bgBorder_.gameObject.SetActive(false);

		// Currency-like rewards take their icon from the type alone, use border quality 1, and
		// take their name from the ItemType whose id equals the ClassType's integer value, which
		// must exist.
		if (groupItemType == ClassType.ClubExp || 
			groupItemType == ClassType.Money || 
			groupItemType == ClassType.Diamond || 
			groupItemType == ClassType.TacticsMoney || 
			groupItemType == ClassType.Energy ||
			groupItemType == ClassType.PopularityNumbers ||
			groupItemType == ClassType.LeagueCount ||
			groupItemType == ClassType.Cup ||
			groupItemType == ClassType.SocietyCount ||
			groupItemType == ClassType.ExpeditionMoney ||
			groupItemType == ClassType.GoldenAwardsCount
		) {
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType);
			this.bgBorder_.gameObject.SetActive(true);
			this.bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 1);
			ItemType itemType = CCEntityFactory.createBySource<ItemType> ().FirstOrDefault (a => a.id == (int)groupItemType);
			this.name_.text = itemType.name;
		} else if (groupItemType == ClassType.CardSoulStone ||
			groupItemType == ClassType.FetterLevelUpDebris) {
			Item intem = CCEntityFactory.create(groupItemType,itemGroupItem.id) as Item;
			// Id 99999 has no card lookup: cardResId is fixed at 99998 for fetter debris and 99999
			// for soul stones, and the debris frame stays hidden.
			if (itemGroupItem.id == 99999) {
				if (groupItemType == ClassType.FetterLevelUpDebris) {
					fetterIconImage_.gameObject.SetActive(false);
					fetterImage_.gameObject.SetActive (false);
					cardResId = 99998;
				} else {
				debirsAvatar_.gameObject.SetActive(false);
				cardResId = 99999;
				}
			} else {
				debirsAvatar_.gameObject.SetActive(true);
				// cardResId ends as the resId of the card whose id equals the item id, so such a
				// card must exist; with an empty card list the loop never runs and cardResId stays
				// 0.
				for (int i = 0, n = allCards.Length; i < n; i++) {
					cardResId = allCards.FirstOrDefault (x => x.id == itemGroupItem.id).resId;
				}
				
				
			// Fetter debris replaces the debris frame with the fetter image, whose sprite is
			// chosen by the item's quality.
			if (groupItemType == ClassType.FetterLevelUpDebris) {
					debirsAvatar_.gameObject.SetActive(false);
					fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris> (intem.qualityId);
					fetterImage_.gameObject.SetActive(true);
					fetterIconImage_.gameObject.SetActive(true);
					
				} 
			}
			
				
			
			
			// Shared by both sub-cases: the icon comes from cardResId, and the border and debris
			// frame from the item's quality, even when the frame is hidden.
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType,cardResId);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, intem.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, intem.qualityId);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = intem.name ;

		} else if (groupItemType == ClassType.ArmorDebris || 
			groupItemType == ClassType.DesignScrollDebris || 
			groupItemType == ClassType.ConsumeItemDebris ||
			groupItemType == ClassType.FreeArmorDebris) {
			// Debris types use the item id directly as the icon id and always show the debris
			// frame.
			Item intem = CCEntityFactory.create(groupItemType,itemGroupItem.id) as Item;
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, itemGroupItem.id);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, intem.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, intem.qualityId);
			debirsAvatar_.gameObject.SetActive(true);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = intem.name;
		} else if (groupItemType == ClassType.Badge) {
			// Badges hide the count, use the fixed border quality 5, and take the icon's type and
			// id from the logo entity rather than from the group item.
			this.rewardGroupCountText_.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			this.bgBorder_.gameObject.SetActive(true);
			this.bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
			ClubTeamLogo item = CCEntityFactory.create<ClubTeamLogo> (itemGroupItem.id);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite ((ClassType)item.resType, item.resId);

		} else if (groupItemType == ClassType.Jersey) {
			// Jerseys hide the count and leave the border hidden by the reset above.
			this.rewardGroupCountText_.gameObject.SetActive(false);
			debirsAvatar_.gameObject.SetActive(false);
			CardJersey item = CCEntityFactory.create<CardJersey> (itemGroupItem.id);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey> (item.resId);
			this.name_.text = item.name;
		} else if (groupItemType == ClassType.Card) {
			Card item = CCEntityFactory.create<Card> (itemGroupItem.id);
			debirsAvatar_.gameObject.SetActive (false);
			this.bgBorder_.gameObject.SetActive (true);
			this.rewardGroupImage_.gameObject.SetActive (true);		

			// The club's rating for this card doubles as the border quality id; for example, a
			// value of 7 also turns on the effect, while 6 does not.
			int cardQualityId = GM.current.playerClub.getCardFIFAAbility (item, true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, cardQualityId);

			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (ClassType.Card, item.resId);
			this.name_.text = item.name;

			if (cardQualityId > 6) {
				fx_.gameObject.SetActive (true);
			}
		}else if (groupItemType == ClassType.CardToCardSoulStone) {
			// The entry is handled as a soul stone: the type is rewritten on the passed item
			// before the entity and icon lookups, so both use CardSoulStone together with the
			// matched card's resId.
			if (itemGroupItem.type == ClassType.CardToCardSoulStone) {
				itemGroupItem.type = ClassType.CardSoulStone;
			}		
				
			Item item = CCEntityFactory.create(itemGroupItem.type,itemGroupItem.id) as Item;
			for (int i = 0, n = allCards.Length; i < n; i++) {
				cardResId = allCards.FirstOrDefault(x => x.id == itemGroupItem.id).resId;
			}
			debirsAvatar_.gameObject.SetActive(true);
			this.bgBorder_.gameObject.SetActive (true);	
			this.rewardGroupImage_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite (ClassType.DebrisColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemGroupItem.type,cardResId);
			this.name_.text = item.name;
		}
		else if (groupItemType == ClassType.SecretaryCloth) {
			AssistantJersey item = CCEntityFactory.create<AssistantJersey> (itemGroupItem.id);
			// Secretary clothes take their icon from badgeId and always use border quality 5.
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey> (item.badgeId);
			this.name_.text = item.name;
			this.bgBorder_.gameObject.SetActive(true);
			this.bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
		}
		else if (groupItemType == ClassType.SecretaryFashionCloth) {
			AssistantJerseyFashion item = CCEntityFactory.create<AssistantJerseyFashion> (itemGroupItem.id);
			this.name_.text = item.name;
			this.bgBorder_.gameObject.SetActive(true);
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion> (item.badgeId);
		}
		else if (groupItemType == ClassType.ConsumeItem){
			Item item = CCEntityFactory.create(groupItemType,itemGroupItem.id) as Item;		
			bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = item.name;

			// These five consumable ids also get the glow effect.
			if(itemGroupItem.id == 7003 || itemGroupItem.id == 7004 || itemGroupItem.id == 7005 || itemGroupItem.id == 7009 || itemGroupItem.id == 7010){
				fx_.gameObject.SetActive(true);
			}			
		}else{
			// Any other type is treated as a generic Item, with its icon looked up by type and
			// item id.
			Item item = CCEntityFactory.create(groupItemType,itemGroupItem.id) as Item;
			this.bgBorder_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, item.qualityId);
			this.rewardGroupImage_.sprite = CMM.current.ui.createSprite (groupItemType, itemGroupItem.id);
			this.bgBorder_.gameObject.SetActive(true);
			this.name_.text = item.name;	
		}
		// Runs after every branch, so the count text is filled even when a branch has hidden it.
		setTextNumber();
	}

	protected void setTextNumber(){
		rewardGroupCountText_.text = itemGroupItem_.number.ToString();
	}

}
