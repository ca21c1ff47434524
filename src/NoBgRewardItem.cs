/*
 * Shows one reward entry as an icon with an optional count, and a button that opens a CommonTip
 * for it. loadData picks the sprite by the entry's ClassType, looking up the matching game entity
 * for types that carry their own resource id, and records what the tip should show. click reads
 * that recorded state. The other public methods only restyle the count text or turn clicking off.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoBgRewardItem : MonoBehaviour
{
	[SerializeField]
	public Image itemImage_;

	[SerializeField]
	protected Text numberText_;

	[SerializeField]
	protected Button rewordBtn_;

	private ItemGroupItem itemGroupItem_;

	private ClubTeamLogo clubTeamLogo_;

	/// <summary>
	/// Defaults to true; calling SetClick with no argument turns clicks off.
	/// </summary>
	private bool canClick_ = true;

		private void Start()
		{
			this.rewordBtn_.onClick.AddListener(new UnityAction(this.click));
		}

		private void click()
		{
			if (!this.canClick_)
			{
				return;
			}
			CMM.current.playSoundEffect("Audio/hitButton");
			CommonTip commonTip = CMM.current.ui.show<CommonTip>();
			// A badge entry shows the logo's own tip; every other entry is described by the type
			// and id from the last loadData.
			if (this.clubTeamLogo_ != null)
			{
				commonTip.loadData(this.clubTeamLogo_);
				return;
			}
			commonTip.loadData(this.itemGroupItem_.type, this.itemGroupItem_.id);
		}

		public void SetClick(bool canClick = false)
		{
			this.canClick_ = canClick;
		}

		public void ShowSpecialNum(string number)
		{
			this.numberText_.text = number;
		}

		public void changeNumScale(Vector3 scale)
		{
			this.numberText_.transform.localScale = scale;
		}

		public void changeNumPos(Vector3 pos)
		{
			this.numberText_.transform.localPosition += pos;
		}

		public void changeNumColor(Color color)
		{
			this.numberText_.color = color;
		}

		public void changeNumStyle(FontStyle style)
		{
			this.numberText_.fontStyle = style;
		}

		public void loadData(ItemGroupItem itemGroupItem, bool isShowNum = true)
		{
			// A null entry leaves the previous icon, count and tip state untouched.
			if (itemGroupItem == null)
			{
				return;
			}
			this.itemGroupItem_ = itemGroupItem;
			this.clubTeamLogo_ = null;
			Text text = this.numberText_;
			string numberString;
			// A count of 1 is hidden, and so is any count when isShowNum is false: number 5 shows
			// "5", while number 1 shows empty text.
			if (itemGroupItem.number != 1 && isShowNum)
			{
				numberString = itemGroupItem.number.ToString();
			}
			else
			{
				numberString = (this.numberText_.text = string.Empty);
			}
			text.text = numberString;
			ClassType type = itemGroupItem.type;
			switch (type)
			{
			// Currency-like types have one fixed icon per type, so no entity lookup is needed.
			case ClassType.Exp:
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
				break;
			case ClassType.Card:
				// Card icons use the resource id of the card whose id matches the entry's id.
				this.itemImage_.sprite = CMM.current.ui.createSprite(type, CCEntityFactory.createBySource<Card>().FirstOrDefault((Card a) => a.id == itemGroupItem.id).resId);
				return;
			case ClassType.ConsumeItem:
			case ClassType.ConsumeItemDebris:
			case ClassType.CardSoulStone:
			case ClassType.Armor:
			case ClassType.ArmorDebris:
			case ClassType.DesignScroll:
			case ClassType.DesignScrollDebris:
			case ClassType.FreeArmorDebris:
			case ClassType.FreeArmorMaterial:
			{
				// These item kinds are built through the generic factory and cast to Item, and the
				// sprite uses the item's own type and resource id rather than the entry's.
				Item item = CCEntityFactory.create(type, itemGroupItem.id) as Item;
				this.itemImage_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
				break;
			}
			case ClassType.Badge:
			{
				ClubTeamLogo clubTeamLogo = CCEntityFactory.create<ClubTeamLogo>(itemGroupItem.id);
				// The logo's resource type is cast to ClassType to choose the sprite category.
				this.itemImage_.sprite = CMM.current.ui.createSprite((ClassType)clubTeamLogo.resType, clubTeamLogo.resId);
				// Kept so click shows the logo tooltip; every load clears it first, so a later
				// non-badge load on the same object shows its own item.
				this.clubTeamLogo_ = clubTeamLogo;
				return;
			}
			case ClassType.Jersey:
			{
				CardJersey cardJersey = CCEntityFactory.create<CardJersey>(itemGroupItem.id);
				this.itemImage_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
				return;
			}
			case ClassType.SecretaryCloth:
			{
				AssistantJersey assistantJersey = CCEntityFactory.create<AssistantJersey>(itemGroupItem.id);
				// Both secretary outfit kinds use badgeId, not resId, as the sprite key.
				this.itemImage_.sprite = CMM.current.ui.createSprite<AssistantJersey>(assistantJersey.badgeId);
				return;
			}
			case ClassType.SecretaryFashionCloth:
			{
				AssistantJerseyFashion assistantJerseyFashion = CCEntityFactory.create<AssistantJerseyFashion>(itemGroupItem.id);
				this.itemImage_.sprite = CMM.current.ui.createSprite<AssistantJerseyFashion>(assistantJerseyFashion.badgeId);
				return;
			}
			default:
				// Any type not listed falls back to the per-type icon, the same as the currency
				// group.
				this.itemImage_.sprite = CMM.current.ui.createSprite(type);
				break;
			}
		}
}
