/*
 * Small drawn-card tile that shows the card avatar and, optionally, its name, and opens a card tip
 * when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrawPanelCard : CCMaskBehaviour, IPointerDownHandler,IPointerUpHandler {
	[SerializeField]
	protected Image cardAvatar_;
	[SerializeField]
	protected Text cardNameText_;
	protected Card card_;
	protected CommonTip tip_;
	public void loadData(Card card,bool isShowName) {
		card_=card;
		this.cardAvatar_.sprite=CMM.current.ui.createSprite(ClassType.Card,card.resId);
		if (!isShowName) {
			this.cardNameText_.gameObject.SetActive(false);
		} else {
			this.cardNameText_.gameObject.SetActive(true);
		}
		// The name text is set even when it is hidden.
		this.cardNameText_.text=card.name;
	}
	public void loadData(Card card) {
		loadData(card,true);
	}
	public void OnPointerDown(PointerEventData eventData) {
		// Any earlier tip from this tile is destroyed first, so repeated presses keep only one tip
		// open at a time.
		if (tip_!=null) {
			DestroyImmediate(tip_.gameObject);
			tip_=null;
		}
		CMM.current.playSoundEffect("Audio/hitButton");
		tip_=CMM.current.ui.show<CommonTip>();
		tip_.loadData(ClassType.Card,card_.id);
	}

	public void OnPointerUp(PointerEventData eventData) {
	}
}
