/*
 * Presents the result of a single draw and lets the player confirm it or draw again at the same
 * diamond cost. loadData stores the draw definition and starts reloadData, which clears the item
 * area and plays a board animation for a card or card-to-soul-stone result. It then adds a small
 * card or item tile and finally reveals the buttons. A redraw checks the diamond balance, hides
 * the buttons, sends a draw request and feeds the returned item group back into reloadData. The
 * cost and the buttons stay hidden while a result is being revealed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawOnePanel : CCMaskBehaviour {
	[SerializeField]
	protected Image oneTimesAvatar_;
	[SerializeField]
	protected Text oneTimesNumberText_;
	[SerializeField]
	protected Text buyItemNameText_;
	[SerializeField]
	protected RectTransform itemObject_;
	[SerializeField]
	protected Button confirmButton_;
	[SerializeField]
	protected Button reDrawOneButton_;
	bool isClicked=false;
	DrawCard drawCard_;
	/// <summary>
	/// The buttons start hidden so that nothing can be pressed before the first reveal finishes.
	/// </summary>
	void Awake() {
		this.confirmButton_.onClick.AddListener(confirmClick);
		this.reDrawOneButton_.onClick.AddListener(reDrawOneClick);
		hideButton();
	}
	private void hideButton() {
		this.confirmButton_.gameObject.SetActive(false);
		this.reDrawOneButton_.gameObject.SetActive(false);
		this.oneTimesAvatar_.gameObject.SetActive(false);
		this.oneTimesNumberText_.gameObject.SetActive(false);
	}
	private void showButton() {
		this.confirmButton_.gameObject.SetActive(true);
		this.reDrawOneButton_.gameObject.SetActive(true);
		this.oneTimesAvatar_.gameObject.SetActive(true);
		this.oneTimesNumberText_.gameObject.SetActive(true);
	}
	public void loadData(ItemGroup itemGroup,DrawCard drawCard) {
		this.drawCard_=drawCard;
		this.oneTimesAvatar_.sprite=CMM.current.ui.createSprite(ClassType.Diamond);
		this.oneTimesNumberText_.text=drawCard.costNumber.ToString();
		this.buyItemNameText_.text=drawCard.name;
		StartCoroutine(reloadData(itemGroup));
	}
	public IEnumerator reloadData(ItemGroup itemGroup) {
		UIExtend.CCRemoveAllChildren(this.itemObject_);
		// An empty group, or a type other than the two handled here, skips straight to showing the
		// buttons.
		if (itemGroup.firstGroupItem!=null) {
			if (itemGroup.firstGroupItem.type==ClassType.Card) {
				var card=CCEntityFactory.create<Card>(itemGroup.firstGroupItem.id);
				var drawCardBoard=CMM.current.ui.showScale<DrawCardBoard>();
				yield return StartCoroutine(drawCardBoard.loadData(card,true,false,"",0));
				var drawPanelCard=CMM.current.ui.show<DrawPanelCard>(itemObject_);
				// The tile is made transparent almost at once, then faded in after a 0.3 second
				// delay that the coroutine also waits out.
				if (GM.current.showUIAnimator)
					TransformExtend.runAction(drawPanelCard.transform,new CCFadeAllTo(0.01f, 0f));
				drawPanelCard.loadData(card);
				if (GM.current.showUIAnimator) {
					TransformExtend.runAction(drawPanelCard.transform,new CCSequence(new CCDelayTime(0.3f),new CCFadeAllTo(1,1f)));
					yield return new WaitForSeconds(0.3f);
				}
			} else if (itemGroup.firstGroupItem.type==ClassType.CardToCardSoulStone) {
				//从玩家身上搜索到拥有的球员
				var playerCard=GM.current.playerClub.cards.findById<Card>(itemGroup.firstGroupItem.id);
				var drawCardBoard=CMM.current.ui.showScale<DrawCardBoard>();
				yield return StartCoroutine(drawCardBoard.loadData(playerCard,true,true,playerCard.name,itemGroup.firstGroupItem.number));
				var drawPanelItem=CMM.current.ui.show<DrawPanelItem>(this.itemObject_);
				if (GM.current.showUIAnimator)
					TransformExtend.runAction(drawPanelItem.transform,new CCFadeAllTo(0.01f, 0f));
				drawPanelItem.loadData(itemGroup.firstGroupItem);
				if (GM.current.showUIAnimator) {
					TransformExtend.runAction(drawPanelItem.transform,new CCSequence(new CCDelayTime(0.3f),new CCFadeAllTo(1,1f)));
					yield return new WaitForSeconds(0.3f);
				}
			}
		}
		if (GM.current.showUIAnimator)
			yield return new WaitForSeconds(0.3f);
		showButton();
	}
	public void confirmClick() {
		UIExtend.CCClose(this.transform);
	}
	protected void reDrawOneClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// drawCard_ is set in loadData, so this handler relies on loadData having run first.
		if (GM.current.playerClub.diamond<drawCard_.costNumber) {
			CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond,"钻石不足！前往充值？");
			CMM.current.playSoundEffect("Audio/waringEffect");
			return;
		}
		hideButton();
		StartCoroutine(OnReDrawOneClick());
	}
	protected IEnumerator OnReDrawOneClick() {
		//按钮重复点击保护
		if (isClicked)
			yield break;
		isClicked=true;//点击开始
		var request =new DrawCardsWrapper();
		request.drawCardId=drawCard_.id;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError) {
			// The guard is reset on error and the buttons are shown again, so that a retry stays
			// possible.
			isClicked=false;
			showButton();
			yield break;
		}
		request.syncToMemory();
		//结束按按钮点击保护
		isClicked=false;
		// The new result replaces the old tiles, and reloadData shows the buttons again when it
		// finishes.
		StartCoroutine(reloadData(request.itemGroup));
		yield return new WaitForEndOfFrame();
	}
}
