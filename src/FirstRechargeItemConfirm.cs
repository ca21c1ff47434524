/*
 * Shows the rewards of one item group and confirms them. loadData stores the group and fills the
 * accessory container with one CommonConfirmAccessory per group item, loading each in order.
 * Either button runs OnConfirm, which waits for the player club, announces any reward card that a
 * SignBaller entry refers to, asks an enclosing first recharge board to reload, and then destroys
 * this popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstRechargeItemConfirm : CCMaskBehaviour
{
	[SerializeField] protected Button confirmButton_;
	[SerializeField] protected Button confirmBgButton_;
	[SerializeField] protected RectTransform accessoryContentTrans_;

	ItemGroup itemGroup_;

	void Awake()
	{
		CMM.current.playSoundEffectBackup4("Audio/specialAward");
		confirmButton_.onClick.AddListener(confirmClick);
		// The background button shares the handler, so tapping outside also confirms.
		confirmBgButton_.onClick.AddListener (confirmClick);
	}

	public  void loadData(ItemGroup itemGroup,int step){
		this.itemGroup_ = itemGroup;
		StartCoroutine(onLoadData(itemGroup));
	}

	IEnumerator onLoadData(ItemGroup itemGroup){

		for(int i = 0; i < itemGroup.groupItems.Length; i++) {
			ItemGroupItem groupItem = itemGroup.groupItems[i];

			CommonConfirmAccessory w = CMM.current.ui.show<CommonConfirmAccessory>(this.accessoryContentTrans_);
			// Each accessory finishes loading before the next is created, so display order follows
			// groupItems.
			yield return StartCoroutine(w.loadData(groupItem));
		}
	}

	protected void confirmClick()
	{
		StartCoroutine (OnConfirm ());
	}

	protected  IEnumerator  OnConfirm()
	{
		// Polls once per frame until the club exists, because the reward checks below and the
		// board reloads depend on it.
		while (GM.current.playerClub == null)
			yield return new WaitForEndOfFrame ();
		if (this.itemGroup_ != null) {
			SignBaller[] allSignBallers = CCEntityFactory.createBySource<SignBaller> ();
			for (int i = 0, n = itemGroup_.groupItems.Length; i < n; i++) {
				ItemGroupItem gitem = itemGroup_.groupItems [i];
				if (gitem.type == ClassType.Card) {
					Card card = CCEntityFactory.create<Card> (gitem.id);
					for (int j = 0, m = allSignBallers.Length; j < m; j++) {
						// A card matching several SignBaller entries shows one message per match.
						if (card.id == allSignBallers[j].cardId) {
							GuideShowContextSpeak con = CMM.current.ui.show<GuideShowContextSpeak> ();
							con.setSignBoardCard (card);
							con.showMessage (string.Format (l.localize("哇，我们竟然能签下<color=red>{0}</color>！等一下要进行签约仪式，您一定要帅帅的出席喔。"), card.name), 117);
						}
					}
				}

			}
		}
		
		CMM.current.playSoundEffect ("Audio/receiveItems");
		FirstRechargeBoard board = this.CCFindInParents<FirstRechargeBoard> ();
		if (board != null)
			board.onload ();
		FirstRecharge648Board board648 = this.CCFindInParents<FirstRecharge648Board> ();
		if (board648 != null)
			board648.onload ();
		// Runs last, after the parent boards have been told to reload.
		DestroyImmediate(transform.gameObject);
	}

}
