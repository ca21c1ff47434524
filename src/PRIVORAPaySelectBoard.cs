/*
 * Shows a payment-method picker for one recharge item and stores the choice in the shared
 * CMM.current.payType. The two toggles write that shared value and refresh the highlight graphics.
 * The buy button only invokes the OnPay callback set by the caller. Closing asks for confirmation
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PRIVORAPaySelectBoard : PRIVORAMaskBehaviour {

	[SerializeField]
	protected Text Money_;

	[SerializeField]
	protected Toggle WeChatTog_;

	[SerializeField]
	protected Toggle AlipayTog_;

	[SerializeField]
	protected GameObject WeChatSelect_;

	[SerializeField]
	protected GameObject AlipaySelect_;

	[SerializeField]
	protected Button BtnBuy_;

	[SerializeField]
	protected Button BtnClose_;

	public Action OnPay;

	void Awake() {
		WeChatTog_.onValueChanged.AddListener(onWeChatDataChanged);
		AlipayTog_.onValueChanged.AddListener(onAlipayDataChanged);
		BtnBuy_.onClick.AddListener(onBuyClick);
		BtnClose_.onClick.AddListener(onCloseClick);
		// Every new board starts with WeChat chosen, whatever was selected before, and the
		// highlight is synced right away.
		CMM.current.payType = SelleTorPayType.PayWeChat;
		showSelectBg(CMM.current.payType);
	}

	public void LoadData(PRIVORARecharge recharge) {
		// Price fills {0} and name fills {1}, in smaller text.
		Money_.text = string.Format("金额：<size=30>{0} </size>元<size=16>（{1}）</size>", recharge.price, recharge.name);
	}

	private void onWeChatDataChanged(bool changed) {
		CMM.current.playSoundEffect("Audio/hitButton");
		// Only the toggle being switched on changes payType; a switch-off event just plays the
		// sound.
		if (changed == true) {
			CMM.current.payType = SelleTorPayType.PayWeChat;
			showSelectBg(CMM.current.payType);
		}
	}

	private void onAlipayDataChanged(bool changed) {
		CMM.current.playSoundEffect("Audio/hitButton");
		if (changed == true) {			
			CMM.current.payType = SelleTorPayType.PayAliPay;
			showSelectBg(CMM.current.payType);
		}
	}

	/// <summary>
	/// At most one highlight is shown; any other pay type hides both.
	/// </summary>
	private void showSelectBg(SelleTorPayType type) {
		WeChatSelect_.SetActive(type == SelleTorPayType.PayWeChat);
		AlipaySelect_.SetActive(type == SelleTorPayType.PayAliPay);
	}

	private void onBuyClick() {
		// If no caller assigned OnPay, the buy button does nothing.
		if (OnPay != null) {
			OnPay();
		}
	}

	private void onCloseClick() {
		var confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", string.Format(l.localize("确定要退出支付？")), "");
		// The board closes only after the user confirms; otherwise it stays open.
		confirmBoard.OnConfirm = () => {
			this.transform.PRIVORAClose(true);
		};
	}
}
