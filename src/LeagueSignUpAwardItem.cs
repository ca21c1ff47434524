/*
 * Shows one sign-up reward as an icon with a count, and opens a CommonTip for it on click.
 * loadData stores the item, picks the sprite by a chain of ClassType checks, then writes the
 * count. click reads the stored item, so it depends on loadData having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LeagueSignUpAwardItem : MonoBehaviour {

	[SerializeField]
	protected Text rewardGroupCountText_;
	[SerializeField]
	protected Image rewardGroupImage_;
	ItemGroupItem itemGroupItem_;
	[SerializeField]
	protected Button itemButton_;
	void Start(){
		itemButton_.onClick.AddListener (click);
	}


	/// <summary>
	/// 点击后查看道具属性
	/// </summary>

	void click(){

		CMM.current.playSoundEffect ("Audio/hitButton");
		CMM.current.ui.show<CommonTip> ().loadData (itemGroupItem_.type, itemGroupItem_.id);

	}

	public void loadData(ItemGroupItem itemGroupItem){
		var itemType = itemGroupItem.type;
		// The card table is loaded on every call, though it is only searched for the soul stone
		// branches.
		var cards = CCEntityFactory.createBySource<Card>();
		int resID=0;
		itemGroupItem_ = itemGroupItem;
		if (itemType == ClassType.ClubExp || itemType == ClassType.Money || itemType == ClassType.Diamond || itemType == ClassType.TacticsMoney ||
		    itemType == ClassType.Energy || itemType == ClassType.PopularityNumbers || itemType == ClassType.LeagueCount || itemType == ClassType.Cup ||
			itemType == ClassType.SocietyReputationPoints || itemType == ClassType.SocietyMoney|| itemType==ClassType.SocietyCount|| itemType==ClassType.ExpeditionMoney
			|| itemType==ClassType.GoldenAwardsCount) {

			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemType);

		} else if (itemType == ClassType.CardSoulStone) {
			// For id 99999 the id itself is used as the resource id and no card lookup is done.
			if (itemGroupItem.id == 99999) {
				resID = 99999;
			} else {
				for (int a = 0, length = cards.Length; a < length; a++) {

					// The icon takes the resId of the card whose id matches the item id.
					resID = cards.FirstOrDefault (i => i.id == itemGroupItem.id).resId;
				}
			}
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemType, resID);

		} else if (itemType == ClassType.ArmorDebris || itemType == ClassType.DesignScrollDebris ||
			itemType == ClassType.ConsumeItemDebris || itemType == ClassType.FreeArmorDebris) {
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemType, itemGroupItem.id);
		} else if (itemType == ClassType.Badge) {
			// Badges and jerseys hide the count text and take their icons from their own tables.
			rewardGroupCountText_.gameObject.SetActive (false);
			var object_ = CCEntityFactory.create<ClubTeamLogo> (itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite ((ClassType)object_.resType, object_.resId);
		} else if (itemType == ClassType.Jersey) {
			rewardGroupCountText_.gameObject.SetActive (false);
			var object_ = CCEntityFactory.create<CardJersey> (itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<CardJersey> (object_.resId);
		} else if (itemType == ClassType.Card) {
			var object_ = CCEntityFactory.create<Card> (itemGroupItem.id);
			rewardGroupImage_.gameObject.SetActive (true);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (ClassType.Card, object_.resId);
		} else if (itemType == ClassType.CardToCardSoulStone) {
			if (itemGroupItem.type == ClassType.CardToCardSoulStone) {
				// This changes the caller's item, which is also the stored itemGroupItem_. From
				// then on, both the icon and a later click treat the reward as CardSoulStone.
				itemGroupItem.type = ClassType.CardSoulStone;
			}

			for (int a = 0, length = cards.Length; a < length; a++) {

				resID = cards.FirstOrDefault (i => i.id == itemGroupItem.id).resId;
			}
			rewardGroupImage_.gameObject.SetActive (true);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemGroupItem.type, resID);
		} else if (itemType == ClassType.SecretaryCloth) {
			var object_ = CCEntityFactory.create<AssistantJersey> (itemGroupItem.id);
			// Secretary clothes and fashion use their badgeId as the sprite id for their own
			// sprite type.
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJersey> (object_.badgeId);
		} else if (itemType == ClassType.SecretaryFashionCloth) {
			var object_ = CCEntityFactory.create<AssistantJerseyFashion> (itemGroupItem.id);
			rewardGroupImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion> (object_.badgeId);
		} else if (itemType == ClassType.ConsumeItem) {
			Item item = CCEntityFactory.create (itemType, itemGroupItem.id) as Item;
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
		} else {
			// Any type not listed above uses the item id directly as the sprite id.
			rewardGroupImage_.sprite = CMM.current.ui.createSprite (itemType, itemGroupItem.id);
		}

		setTextNumber ();
	}

	protected	void setTextNumber(){
		// The count is always written, so a single unit shows "1".
		rewardGroupCountText_.text = itemGroupItem_.number+"";
	}

}
