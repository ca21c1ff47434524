/*
 * Shows one recharge offer and runs its purchase. Clicking asks the server whether payment is
 * allowed. If not, it shows an error with the returned code. Otherwise it opens a payment mask and
 * starts the payment through CMM.current.PRIVORAPayment. The mask's success callback closes this
 * board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORARechargeAdsBoard : PRIVORAMaskBehaviour {
	[SerializeField]
	protected Text subTitle_;

	[SerializeField]
	protected Text memo_;

	[SerializeField]
	protected Text cost_;

	[SerializeField]
	protected Image icon_;

	[SerializeField]
	protected Button itemButton_;

	PRIVORARecharge recharge_;
	private PRIVORAPaymentMaskBoard paymentMaskBoard;

	void Start () {
		itemButton_.onClick.AddListener(click);
	}	

	public void loadData(PRIVORARecharge recharge) {
		// loadData must run before any click, since the payment call reads recharge_.
		recharge_ = recharge;
		subTitle_.text = recharge.name;
		memo_.text = recharge.firstMemo;
		cost_.text = "￥" + recharge.price;
		icon_.sprite = CMM.current.ui.createSprite<PRIVORANewRecharge>(recharge.resId);
	}

	protected void click () {
		CMM.current.playSoundEffect("Audio/hitButton");
		StartCoroutine(IsCanPay());
	}

	/// <summary>
	/// 判断玩家是否可以充值
	/// </summary>
	/// <returns>The can pay.</returns>
	IEnumerator IsCanPay()
	{
		var sync = new PRIVORAIsCanPay ();
		yield return StartCoroutine (sync.sync());
		// On a server error the click ends with no message here.
		if (sync.hasServerError == true)
			yield break;
		sync.syncToMemory();
		// A value of 1 blocks payment and shows paycode; any other value goes on to pay.
		if (sync.isCanPay == 1) {
			CMM.current.ui.show<PRIVORAServerErrorBoard> ("Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform).setCode (sync.paycode);
		} else {
			SelectPayType ();
		}
	}


	protected void SelectPayType() {
		StartCoroutine (OnRechargeDiamondItemClick ());
	}


	void OnPay()
	{
		StartCoroutine (OnRechargeDiamondItemClick ());
	}

	protected IEnumerator OnRechargeDiamondItemClick() 
	{
		// The mask is created on the first purchase and reused after that.
		if (paymentMaskBoard == null) {
			paymentMaskBoard = CMM.current.ui.show<PRIVORAPaymentMaskBoard> ("Prefabs/UI/RechargeDiamond/", this.transform);
		}
		CMM.current.isPaying = true;
		// The callback is assigned again on each purchase, so this board is the one that closes.
		paymentMaskBoard.OnPaySuccess = OnPaySuccess;
		CMM.current.PRIVORAPayment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, PRIVORAExchangeType.Diamond, 0, 0); 
		// This only waits to the end of the frame; the payment result comes back through
		// OnPaySuccess.
		yield return new WaitForEndOfFrame ();
	}

	void OnPaySuccess()
	{
		transform.PRIVORAClose (true);
	}
}
