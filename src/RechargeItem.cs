/*
 * Fills one reward slot from an ItemGroupItem. loadData branches on the item's ClassType to set
 * the icon, quality border, debris overlay and name, then calls setTextNumber to show the count.
 * Clicking the slot plays a sound, opens a CommonTip for the stored item anchored to this
 * transform, and hides the fx_ effect. The effect starts hidden and is switched on only for Card
 * items, either by loadData or by openFx. loadData must run before a click or setTextNumber, since
 * both read the stored item.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class RechargeItem : MonoBehaviour {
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
	/// <summary>
	/// Last item passed to loadData; click and setTextNumber read it.
	/// </summary>
	private ItemGroupItem itemGroupItem_;
	private ClubTeamLogo clubTeamLogo_;
	/// <summary>
	/// Type captured at the start of loadData, before the CardToCardSoulStone branch may rewrite
	/// the item's own type; openFx tests this copy.
	/// </summary>
	private ClassType groupItemType;

	[SerializeField]
	protected Image fetterImage_; //羈绊img
	[SerializeField]
	protected Image fetterIconImage_;//羈绊lg

	/// <summary>
	/// Hides the effect at creation so that only a Card load or openFx turns it on.
	/// </summary>
	void Awake() {
		fx_.gameObject.SetActive(false);
	}
	void Start() {
		itemButton_.onClick.AddListener(click);
	}

	void click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		var commonTip = CMM.current.ui.show<CommonTip>();
        if (clubTeamLogo_ != null) {
            commonTip.loadData(clubTeamLogo_);
        }
        else {
            // Uses the type and id of the stored item; after a CardToCardSoulStone load that type
            // has already become CardSoulStone.
            commonTip.loadData(itemGroupItem_.type, itemGroupItem_.id);
        }
        commonTip.boardParent_ = transform;
		fx_.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only Card slots get the effect; for every other type this call does nothing.
	/// </summary>
	public void openFx(){
		if (groupItemType == ClassType.Card) {
			fx_.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Each branch looks up an entity for the item's id and takes the name and icon from it. Most
	/// branches also set a border from ClassType.ItemColor keyed by a quality value, and debris
	/// types add a DebrisColor overlay.
	/// </summary>
	public void loadData(ItemGroupItem itemGroupItem) {
		groupItemType = itemGroupItem.type;
		var cards = CCEntityFactory.createBySource<Card>();
		int cardId = 0;
		itemGroupItem_ = itemGroupItem;
		// The border and overlay start hidden so that each branch turns on only what its type
		// shows.
		debirsAvatar_.gameObject.SetActive(false);
		bgBorder_.gameObject.SetActive(false);
		// Currency-like types have no per-id entity. The icon comes from the type alone and the
		// border uses quality 1. The name comes from the ItemType row whose id equals the enum's
		// integer value, so Money reads the row with id (int)ClassType.Money.
		if (groupItemType == ClassType.ClubExp
			|| groupItemType == ClassType.Money
			|| groupItemType == ClassType.Diamond
			|| groupItemType == ClassType.TacticsMoney
			|| groupItemType == ClassType.Energy
			|| groupItemType == ClassType.PopularityNumbers
			|| groupItemType == ClassType.LeagueCount
			|| groupItemType == ClassType.Cup
			|| groupItemType == ClassType.SocietyCount
			|| groupItemType == ClassType.ExpeditionMoney
			|| groupItemType == ClassType.GoldenAwardsCount) {

			rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType);
            bgBorder_.gameObject.SetActive(true);
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
			var itemType = CCEntityFactory.createBySource<ItemType>().FirstOrDefault(a=>a.id == (int)groupItemType);
			name_.text = itemType.name;
		} else if (groupItemType == ClassType.CardSoulStone) {
			Item item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
			// An id of 99999 skips the card lookup, keeps the overlay hidden and passes 99999
			// itself as the sprite id. Any other id uses the resId of the card sharing the item's
			// id.
			if (itemGroupItem.id == 99999) {
				debirsAvatar_.gameObject.SetActive (false);
				cardId = 99999;
			} else {
				debirsAvatar_.gameObject.SetActive (true);
				for (int i = 0, cnt = cards.Length; i < cnt; i++) {
					cardId = cards.FirstOrDefault (a => a.id == itemGroupItem.id).resId;
				}
			}
            rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, cardId);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
		} else if (groupItemType == ClassType.ArmorDebris
				|| groupItemType == ClassType.DesignScrollDebris
				|| groupItemType == ClassType.ConsumeItemDebris
				|| groupItemType == ClassType.FreeArmorDebris){
			Item item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
			rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, item.resId);
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
            debirsAvatar_.gameObject.SetActive (true);
            bgBorder_.gameObject.SetActive(true);
            name_.text = item.name;
		} else if (groupItemType == ClassType.Badge)
        {
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
            bgBorder_.gameObject.SetActive(true);
            // Badges use a fixed border quality of 5 and take the icon's ClassType from the logo's
            // resType. The count text is hidden and name_ is left unchanged.
            bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
			var clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
            rewardGroupImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
		} else if (groupItemType == ClassType.Jersey)
        {
            // Jerseys hide the count and the overlay. The border stays hidden from the reset
            // above.
            rewardGroupCountText_.gameObject.SetActive(false);
            debirsAvatar_.gameObject.SetActive(false);
			var jersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey>(jersey.resId);
			name_.text = jersey.name;
		} else if (groupItemType == ClassType.Card) {
			var card = CCEntityFactory.create<Card>(itemGroupItem.id);
            debirsAvatar_.gameObject.SetActive (false);
            bgBorder_.gameObject.SetActive(true);
            rewardGroupImage_.gameObject.SetActive(true);

			// The border index here is the club's computed ability value for the card, not a
			// quality id.
			int cardFIFAAbility = GM.current.playerClub.getCardFIFAAbility(card, true);
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, cardFIFAAbility);

			rewardGroupImage_.sprite = CMM.current.ui.createSprite(ClassType.Card, card.resId);
            name_.text = card.name;
			fx_.gameObject.SetActive (true);
		} else if (groupItemType == ClassType.FetterLevelUpDebris) {
			var levelupDebris = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
            debirsAvatar_.gameObject.SetActive (false);
            bgBorder_.gameObject.SetActive(true);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, levelupDebris.resId);
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, levelupDebris.qualityId);
			name_.text = levelupDebris.name;
			// fetterImage_ may be unset on the prefab. When it is set, it gets a quality sprite,
			// and both it and fetterIconImage_ are hidden for id 99999.
			if (fetterImage_ != null) {
				fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris> (levelupDebris.qualityId);
				fetterImage_.gameObject.SetActive (!(levelupDebris.id == 99999));
				fetterIconImage_.gameObject.SetActive (!(levelupDebris.id == 99999));
			}
		} else if (groupItemType == ClassType.CardToCardSoulStone) {
			// Rewrites the caller's object to CardSoulStone, so the entity lookup, the sprite and
			// any later click use the soul-stone type; groupItemType keeps the original value.
			if(itemGroupItem.type == ClassType.CardToCardSoulStone){
				itemGroupItem.type = ClassType.CardSoulStone;
			}
			Item item = CCEntityFactory.create(itemGroupItem.type, itemGroupItem.id) as Item;
			for (int i = 0, cnt = cards.Length; i < cnt; i++) {
				cardId = cards.FirstOrDefault (a => a.id == itemGroupItem.id).resId;
			}
			debirsAvatar_.gameObject.SetActive (true);
			bgBorder_.gameObject.SetActive (true);
			rewardGroupImage_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			debirsAvatar_.sprite =  CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite(itemGroupItem.type, cardId);
			name_.text = item.name;
		} else if (groupItemType == ClassType.SecretaryCloth)
		{
			// Secretary clothes use badgeId as the sprite id and a fixed border quality of 5; the
			// fashion variant below uses its own qualityId instead.
			var card = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(card.badgeId);
			name_.text = card.name;
			bgBorder_.gameObject.SetActive (true);
				bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
		}
		else if (groupItemType == ClassType.SecretaryFashionCloth)
		{
			var card = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(card.badgeId);
			name_.text = card.name;
			bgBorder_.gameObject.SetActive (true);
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, card.qualityId);
		}
		else if (groupItemType == ClassType.ConsumeItem) {
			var item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			// Unlike the fallback, the icon type and id come from the item entity itself rather
			// than from the group item.
			rewardGroupImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
			bgBorder_.gameObject.SetActive (true);
			name_.text = item.name;
		}
		else {
			// Fallback for any other type, where the group item's id doubles as the sprite id.
			var item = CCEntityFactory.create(groupItemType, itemGroupItem.id) as Item;
			bgBorder_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite(groupItemType, itemGroupItem.id);
			bgBorder_.gameObject.SetActive (true);
			name_.text = item.name;
		}
		// Runs after every branch, even when the count text was hidden, and is virtual so a
		// subclass can format the count another way.
		setTextNumber ();
	}

	/// <summary>
	/// Shows the raw number of the stored item, so 150 becomes "150".
	/// </summary>
	protected virtual void setTextNumber(){
		rewardGroupCountText_.text = itemGroupItem_.number.ToString();
	}
}
