/*
 * A purchase button for one ticket recharge entry: a click plays a sound, asks the server through
 * IsCanPay whether payment is allowed, and either shows a ServerErrorBoard with the returned code
 * or starts payment. Payment finds the enclosing RechargeTicketBoard, reuses or creates a
 * PaymentMaskBoard under it, sets CMM.current.isPaying and hands the entry to CMM.current.payment.
 * The mask's success callback then reloads that board and any TurntableCardDebrisBoard. loadData
 * must run before a click, because payment reads recharge_ fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeTicketBtnItem : MonoBehaviour {

	[SerializeField]
	protected Button itemButton_;

	private Recharge recharge_;
	private RechargeTicketBoard rechargeTicketBoard_;

	/// <summary>
	/// Created on the first payment and reused on later clicks of this button.
	/// </summary>
	private PaymentMaskBoard paymentMaskBoard;

	void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

	public void loadData(Recharge recharge) {
		Debug.Log(recharge);
		this.recharge_ = recharge;
    }

	protected void click() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// 判断是否可以兑换
		StartCoroutine(IsCanPay());
	}

	// 判断收费
	private System.Collections.IEnumerator IsCanPay() {
		var isCanPay = new IsCanPay();
		yield return StartCoroutine(isCanPay.sync());
		if (isCanPay.hasServerError) {
			// On a server error nothing is shown and no payment starts.
			yield break;
		}
		isCanPay.syncToMemory();

		// A value of 1 refuses payment, and the server's paycode is shown instead.
		if (isCanPay.isCanPay == 1) {
			CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/", CMM.current.uiStay.gameObject.transform).setCode(isCanPay.paycode);
		}
		else
		{
			SelectPayType();
		}
	}

	protected void SelectPayType() {

		StartCoroutine(OnRechargeDiamondItemClick());
	}

	private void OnPay() {
		StartCoroutine(OnRechargeDiamondItemClick());
	}

	// 选择支付方式
	protected System.Collections.IEnumerator OnRechargeDiamondItemClick() {
        // Looked up on each payment; OnPaySuccess later reloads this same board.
        rechargeTicketBoard_ = UIExtend.CCFindInParents<RechargeTicketBoard>(transform);

        if (paymentMaskBoard == null)
		{
			paymentMaskBoard = CMM.current.ui.show<PaymentMaskBoard>(this.rechargeTicketBoard_.transform);
		}

		CMM.current.isPaying = true;
        // Assigned before payment starts so a success on the mask calls back into this item.
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        CMM.current.payment(this.recharge_, this.recharge_.id.ToString(), this.recharge_.memo, this.recharge_.name, ExchangeType.Ticket);
		yield return new WaitForEndOfFrame();
	}


    private void OnPaySuccess()
    {
        Debug.Log("RechargeTicketBtnItem OnChargeSuccess : " + GM.current.playerClub.lastOurTransId);
        this.rechargeTicketBoard_.loadData();
        var turntableBoard = CMM.current.ui.GetComponentInChildren<TurntableCardDebrisBoard>();
        if (turntableBoard != null)
        {
            turntableBoard.OnUpdata();
        }
    }
}
