/*
 * Builds one reward cell in the league reward list from an ItemGroupItem. loadData picks the icon,
 * quality frame, overlay images and name according to the item's ClassType. It keeps the item, and
 * for badges the loaded ClubTeamLogo, so that click can open a CommonTip for the same reward.
 * Start wires the button, so the tip is only reachable once the object has started.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;
using System.Linq;

public class LeagueRewardAccessory : MonoBehaviour {

	[SerializeField]
	protected Image avatar_;
	[SerializeField]
	protected Image itemImage_;
	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Image stoneAvatar_;
	[SerializeField]
	protected Text numText_;
	[SerializeField]
	protected Text name_;
	[SerializeField]
	protected Button itemButton_;
	/// <summary>
	/// Set by loadData and read by click, which opens the tip from this item's type and id.
	/// </summary>
	ItemGroupItem itemGroupItem_;
	/// <summary>
	/// Assigned only in the Badge branch of loadData. While it is set, click shows the logo tip
	/// instead of the type and id tip.
	/// </summary>
	ClubTeamLogo clubTeamLogo_;


	void Start(){
		itemButton_.onClick.AddListener (click);

	}
	/// <summary>
	/// 点击后查看道具属性
	/// </summary>

	void click(){

		CMM.current.playSoundEffect ("Audio/hitButton");
		var commonTip_ = CMM.current.ui.show<CommonTip> ();
		if (clubTeamLogo_ != null) {
			commonTip_.loadData (clubTeamLogo_);
			return;
		}
		// For every non-badge reward the tip is looked up by type and id, for example Card with
		// the card's id.
		commonTip_.loadData (itemGroupItem_.type, itemGroupItem_.id);


	}

	/// <summary>
	/// A null item returns at once and leaves every field and image as it was.
	/// </summary>
	public void loadData(ItemGroupItem itemGroupItem){
		if (itemGroupItem == null) {
			return;
		}

		itemGroupItem_ = itemGroupItem;
		numText_.text = itemGroupItem.number + "";
		// A single unit shows no count. For example, number 3 displays "3", while number 1
		// displays an empty string.
		if (itemGroupItem.number == 1) {
			numText_.text = "";
		}

		var itemType = itemGroupItem.type;
		switch (itemType) {

		case (ClassType.Card):
			{
				// The card is found in the card table by id, and its resId chooses the icon.
				var propCard = CCEntityFactory.createBySource<Card>().FirstOrDefault (a => a.id==itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite (itemType,propCard.resId);
				debirsAvatar_.gameObject.SetActive (false);
				stoneAvatar_.gameObject.SetActive (false);
				// The ability value that the player's club computes for this card is used as the
				// ItemColor sprite id, so the frame colour follows the card's ability.
				var resId = GM.current.playerClub.getCardFIFAAbility (propCard, true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,resId);
				name_.text = propCard.name;
				break;
			}
		case ClassType.ClubExp:
		case ClassType.Money:
		case ClassType.Diamond:
		case ClassType.TacticsMoney:
		case ClassType.Energy:
		case ClassType.PopularityNumbers:
		case ClassType.LeagueCount:
		case ClassType.Cup:
		case ClassType.SocietyCount:
		case ClassType.ExpeditionMoney:
		case ClassType.GoldenAwardsCount:
			{

				itemImage_.sprite = CMM.current.ui.createSprite (itemType);
				debirsAvatar_.gameObject.SetActive (false);
				stoneAvatar_.gameObject.SetActive (false);
				// Currency-like rewards all share quality frame 1 and take their icon from the
				// type alone.
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor,1);
				// The display name comes from the ItemType row whose id equals the enum's integer
				// value.
				var itemTypes = CCEntityFactory.createBySource<ItemType> ().FirstOrDefault (a => a.id == (int)itemType);
				name_.text = itemTypes.name;
				break;
			}
		case ClassType.Armor:
		case ClassType.ArmorDebris:
		case ClassType.CardSoulStone:
		case ClassType.ConsumeItem:
		case ClassType.ConsumeItemDebris:
		case ClassType.DesignScroll:
		case ClassType.DesignScrollDebris:
		case ClassType.FreeArmorDebris:
		case ClassType.FreeArmorMaterial:
			{
				Item item = CCEntityFactory.create( itemType,  itemGroupItem.id) as Item;
				itemImage_.sprite = CMM.current.ui.createSprite (item.type,item.resId);
				qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,item.qualityId);
				itemImage_.sprite = CMM.current.ui.createSprite (item.type,item.resId);
				// The debris frame sprite is set for every item type here, but it is only made
				// visible for the fragment types below.
				debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor,item.qualityId);
				name_.text=item.name;
				// Fragment types show the debris frame. Only CardSoulStone also shows the stone
				// overlay.
				if (itemType == ClassType.ArmorDebris || itemType == ClassType.CardSoulStone || itemType == ClassType.ConsumeItemDebris || itemType == ClassType.DesignScrollDebris || itemType == ClassType.FreeArmorDebris) {
					debirsAvatar_.gameObject.SetActive (true);
					if (itemType == ClassType.CardSoulStone) {
						stoneAvatar_.gameObject.SetActive (true);
					}
				} else {
					debirsAvatar_.gameObject.SetActive (false);
					stoneAvatar_.gameObject.SetActive (false);
				}
				break;
			}

		case ClassType.Badge:
			{
				var object_ = CCEntityFactory.create<ClubTeamLogo> (itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite ((ClassType)object_.resType, object_.resId);
				debirsAvatar_.gameObject.SetActive (false);
				stoneAvatar_.gameObject.SetActive (false);
				// Badges and jerseys use quality frame 5. The badge icon's sprite type comes from
				// the logo's own resType.
				qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,5);
				clubTeamLogo_ = object_;
				break;
			}
		case ClassType.Jersey:
			{
				var object_ = CCEntityFactory.create<CardJersey> (itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite<CardJersey> (object_.resId);
				name_.text = object_.name;
				debirsAvatar_.gameObject.SetActive (false);
				stoneAvatar_.gameObject.SetActive (false);
				qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,5);
				break;
			}


		default:
			{

				// Any other type sets only its type icon and the item name. The quality and
				// overlay images keep whatever they already showed.
				itemImage_.sprite = CMM.current.ui.createSprite (itemType);
				Item item = CCEntityFactory.create (itemType, itemGroupItem.id) as Item;
				name_.text = item.name;
				break;
			}
		}

	}

}
