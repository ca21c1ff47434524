/*
 * Renders one reward entry as an icon with a quality frame, an optional debris overlay, a count
 * and fetter marks, and opens a detail tip when tapped. loadData must run before any tap. It
 * stores the entry and picks sprites by the entry's ClassType. For badges it also keeps the logo,
 * so click shows the logo tip instead of the type-and-id tip. Start only wires the button to
 * click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour {

	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	public Image itemImage_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Text numberText_;
	[SerializeField]
	protected Button rewordBtn_;
	
	[SerializeField]
	protected Image fetterImage_;

	[SerializeField]
	protected Image fetterIconImage_;

	/// <summary>
	/// Last entry passed to loadData; click reads its type and id from here.
	/// </summary>
	private ItemGroupItem itemGroupItem_;

	/// <summary>
	/// Set only by the Badge branch; while non-null, click shows this logo rather than the item.
	/// </summary>
	private ClubTeamLogo clubTeamLogo_;

	void Start() {
		rewordBtn_.onClick.AddListener(() => {
			click();
		});
	}

	private void click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		CommonTip ct = CMM.current.ui.show<CommonTip>();
		if (clubTeamLogo_ != null) {
			ct.loadData(clubTeamLogo_);
		} else {
			ct.loadData(itemGroupItem_.type, itemGroupItem_.id);
		}
	}

	public void loadData(ItemGroupItem itemGroupItem, bool isShowNum = true) {
		// A null entry returns at once, leaving the previous display and stored entry as they
		// were.
		if (itemGroupItem == null)
			return;
		itemGroupItem_ = itemGroupItem;
		// The count shows only when it differs from 1 and showing is allowed: number 3 gives 3,
		// while number 1 or isShowNum false gives an empty text.
		this.numberText_.text = itemGroupItem.number != 1 && isShowNum == true ? 
			itemGroupItem.number.ToString () : this.numberText_.text = "";
		// Fetter marks start hidden on each load; only the FetterLevelUpDebris case can turn them
		// back on.
		fetterImage_.gameObject.SetActive(false);
		fetterIconImage_.gameObject.SetActive(false);
		ClassType type = itemGroupItem.type;
		switch (type) {
			case ClassType.Card:
				// The card is found by scanning every source Card for a matching id, and the frame
				// colour comes from the club's ability rating for that card.
				Card card = CCEntityFactory.createBySource<Card>().FirstOrDefault(a => a.id == itemGroupItem.id);
				this.itemImage_.sprite = CMM.current.ui.createSprite(type, card.resId);
				this.debirsAvatar_.gameObject.SetActive(false);
				int quality = GM.current.playerClub.getCardFIFAAbility(card, true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, quality);
				qualityAvatar_.gameObject.SetActive(true);
				break;
			case ClassType.Jersey:
				CardJersey cj = CCEntityFactory.create<CardJersey> (itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite<CardJersey> (cj.resId);
				debirsAvatar_.gameObject.SetActive (false);
				qualityAvatar_.gameObject.SetActive (true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
				break;
			case ClassType.SecretaryCloth:
				AssistantJersey aj = CCEntityFactory.create<AssistantJersey> (itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite<AssistantJersey> (aj.badgeId);
				debirsAvatar_.gameObject.SetActive (false);
				qualityAvatar_.gameObject.SetActive (true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, 5);
				break;
			case ClassType.SecretaryFashionCloth:
				AssistantJerseyFashion ajf = CCEntityFactory.create<AssistantJerseyFashion> (itemGroupItem.id);
				itemImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion> (ajf.badgeId);
				debirsAvatar_.gameObject.SetActive (false);
				qualityAvatar_.gameObject.SetActive (true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite (ClassType.ItemColor, ajf.qualityId);
				break;
			// Currency and counter types use a sprite chosen by type alone and the frame with
			// colour index 1.
			case ClassType.Money:
			case ClassType.PopularityNumbers:
			case ClassType.Diamond:
			case ClassType.Energy:
			case ClassType.ClubExp:
			case ClassType.SocietyCount:
			case ClassType.SocietySum:
			case ClassType.ExpeditionMoney:
			case ClassType.SocietyLeaguePoints:
			case ClassType.SocietyReputationPoints:
			case ClassType.SocietyMoney:
			case ClassType.LeagueCount:
			case ClassType.GoldenAwardsCount:
			case ClassType.VIPExp:
			case ClassType.TacticsMoney:
			case ClassType.Cup:
				this.itemImage_.sprite = CMM.current.ui.createSprite(type);
				this.debirsAvatar_.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 1);
				break;
			case ClassType.ConsumeItem:
			case ClassType.ConsumeItemDebris:
			case ClassType.CardSoulStone:
			case ClassType.Armor:
			case ClassType.ArmorDebris:
			case ClassType.DesignScroll:
			case ClassType.DesignScrollDebris:
			case ClassType.FetterLevelUpDebris:
			case ClassType.FreeArmorDebris:
			case ClassType.FreeArmorMaterial:
				Item item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
				this.itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
				itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
				// The debris overlay shows for the debris kinds and for soul stones other than id
				// 99999; a CardSoulStone with id 99999 gets no overlay.
				bool isDebir = (type == ClassType.CardSoulStone && item.id != 99999) ||
				               type == ClassType.ArmorDebris ||
				               type == ClassType.ConsumeItemDebris ||
				               type == ClassType.DesignScrollDebris;
				debirsAvatar_.gameObject.SetActive(isDebir);
				// fetterImage_ is null-checked before use; an id of 99999 keeps both fetter marks
				// hidden.
				if (fetterImage_ != null && type == ClassType.FetterLevelUpDebris) {
					fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item.qualityId);
					fetterImage_.gameObject.SetActive(item.id != 99999);
					fetterIconImage_.gameObject.SetActive(item.id != 99999);
				}
				break;
			case ClassType.Badge:
				ClubTeamLogo ctl = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
				// Badge art uses the logo's own resource type, cast to ClassType, with its
				// resource id.
				itemImage_.sprite = CMM.current.ui.createSprite((ClassType)ctl.resType, ctl.resId);
				debirsAvatar_.gameObject.SetActive(false);
				qualityAvatar_.gameObject.SetActive(true);
				qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, 5);
				clubTeamLogo_ = ctl;
				break;
			// Other types only get a type sprite; the frame and debris overlay keep whatever state
			// they already had.
			default:
				this.itemImage_.sprite = CMM.current.ui.createSprite(type);
				break;
		}
	}
}
