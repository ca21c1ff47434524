/*
 * Small tile for a drawn non-card item, showing a quality frame, an avatar, a name and a count,
 * with a debris badge for fragment types. Fragment types borrow the avatar art of the thing they
 * build, and a press opens a tip for the item.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrawPanelItem : CCMaskBehaviour,IPointerDownHandler,IPointerUpHandler {
	[SerializeField]
	protected Image qualityAvatar_;
	[SerializeField]
	protected Image itemAvatar_;
	[SerializeField]
	protected Image debirsAvatar_;
	[SerializeField]
	protected Image soulStoneAvatar_;
	[SerializeField]
	protected Text itemNumberText_;
	[SerializeField]
	protected Text itemNameText_;
	protected ItemGroupItem itemGroupItem_;
	protected CommonTip tip_;
	/// <summary>
	/// Each tile plays the draw sound when it first starts.
	/// </summary>
	void Start() {
		CMM.current.playSoundEffect("Audio/drawItems");
	}
	public void loadData(ItemGroupItem itemGroupItem) {
		itemGroupItem_=itemGroupItem;
		// This rewrites the type on the passed item itself, so the later tip lookup also uses the
		// soul stone type.
		if (itemGroupItem.type==ClassType.CardToCardSoulStone) {
			itemGroupItem.type=ClassType.CardSoulStone;
		}
		var item=CCEntityFactory.create(itemGroupItem.type,itemGroupItem.id) as Item;
		this.qualityAvatar_.sprite=CMM.current.ui.createSprite(ClassType.ItemColor,item.qualityId);
		var itemClassType=item.type;
		// For example, an ArmorDebris item takes its avatar from the Armor sprites, while other
		// types use their own sprites.
		var resClassType=itemClassType;
		if (itemClassType==ClassType.ArmorDebris) {
			resClassType=ClassType.Armor;
		}
		if (itemClassType==ClassType.CardSoulStone) {
			resClassType=ClassType.Card;
		}
		if (itemClassType==ClassType.ConsumeItemDebris) {
			resClassType=ClassType.ConsumeItem;
		}
		if (itemClassType==ClassType.DesignScrollDebris) {
			resClassType=ClassType.DesignScroll;
		}
		this.itemAvatar_.sprite=CMM.current.ui.createSprite(resClassType,item.resId);
		this.debirsAvatar_.sprite=CMM.current.ui.createSprite(ClassType.DebrisColor,item.qualityId);
		if (itemClassType==ClassType.ArmorDebris||itemClassType==ClassType.CardSoulStone||itemClassType==ClassType.ConsumeItemDebris||itemClassType==ClassType.DesignScrollDebris) {
			this.debirsAvatar_.gameObject.SetActive(true);
			if (itemClassType==ClassType.CardSoulStone) {
				this.soulStoneAvatar_.gameObject.SetActive(true);
			}
		} else {
			this.debirsAvatar_.gameObject.SetActive(false);
			this.soulStoneAvatar_.gameObject.SetActive(false);
		}
		// The count is shown only when it is above one, so a single item shows no number.
		if (itemGroupItem.number>1) {
			this.itemNumberText_.gameObject.SetActive(true);
			this.itemNumberText_.text=itemGroupItem.number.ToString();
		} else {
			this.itemNumberText_.gameObject.SetActive(false);
		}
		this.itemNameText_.text=item.name;
	}
	public void OnPointerDown(PointerEventData eventData) {
		// As on the card tile, only one tip per tile is kept open.
		if (tip_!=null) {
			DestroyImmediate(tip_.gameObject);
			tip_=null;
		}
		tip_=CMM.current.ui.show<CommonTip>();
		tip_.loadData(itemGroupItem_.type,itemGroupItem_.id);
	}

	public void OnPointerUp(PointerEventData eventData) {
	}
}
