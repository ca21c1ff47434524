/*
 * A list-item button that, after loadData supplies a recharge entry and a target club and area,
 * runs a server pay check on click and then either shows an error board with the returned code or
 * starts a diamond payment. Its payment mask board, placed under the enclosing give-diamond board,
 * reloads that board on success.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORAGiveDiamondBtnItem : MonoBehaviour
{
	[SerializeField]
	protected Text subTitle_;
	[SerializeField]
	protected Button itemButton_;
	private PRIVORARecharge recharge_;
	
	private PRIVORAGiveDiamondBoard giveDiamondBoard_;
	private int giveClubId_;
	private int giveClubAreaId_;

	private PRIVORAPaymentMaskBoard paymentMaskBoard;

	void Start()
	{
		itemButton_.onClick.AddListener(click);
	}
	
	public void loadData(PRIVORARecharge recharge, int giveClubId, int giveClubAreaId)
	{
		recharge_ = recharge;
		// Literal backslash-n sequences in the memo become real line breaks.
		subTitle_.text = recharge.memo.Replace("\\n", "\n");
		giveClubId_ = giveClubId;
		giveClubAreaId_ = giveClubAreaId;
	}
	
	protected void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Clicks do nothing until loadData has set a positive club id and an area id other than
		// -99.
		if (giveClubId_ > 0 && giveClubAreaId_ != -99) {
			StartCoroutine (IsCanPay());
		}
	}

	IEnumerator IsCanPay(){
		PRIVORAIsCanPay isCanPay = new PRIVORAIsCanPay();
		yield return StartCoroutine(isCanPay.sync());

		if (isCanPay.hasServerError) {
			yield break;
		}
		isCanPay.syncToMemory ();

		// A value of 1 shows the error board; any other value continues to payment.
		if (isCanPay.isCanPay == 1) {
			CMM.current.ui.show<PRIVORAServerErrorBoard>("Prefabs/Common/",CMM.current.uiPomeloErrorBoard.gameObject.transform).setCode(isCanPay.paycode);
		} else {
			SelectPayType ();
		}
	}

	protected void SelectPayType() {
		StartCoroutine(OnRechargeDiamondItemClick());
	}

	void OnPay() {
		StartCoroutine(OnRechargeDiamondItemClick());
	}

	protected IEnumerator OnRechargeDiamondItemClick()
	{
		giveDiamondBoard_ = this.transform.PRIVORAFindInParents<PRIVORAGiveDiamondBoard>();

		// The mask board is created once and reused on later clicks.
		if (paymentMaskBoard == null) {
			paymentMaskBoard = CMM.current.ui.show<PRIVORAPaymentMaskBoard>("Prefabs/UI/RechargeDiamond/",giveDiamondBoard_.transform);
		}
		
		CMM.current.isPaying = true;
		paymentMaskBoard.OnPaySuccess = OnPaySuccess;
		CMM.current.PRIVORAPayment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, PRIVORAExchangeType.Diamond,giveClubId_,giveClubAreaId_);

		yield return null;
	}

	/// <summary>
	/// Relies on giveDiamondBoard_ having been found in OnRechargeDiamondItemClick.
	/// </summary>
	void OnPaySuccess(){
		giveDiamondBoard_.loadData();
	}
}
