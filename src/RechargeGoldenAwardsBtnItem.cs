/*
 * Holds the Recharge record for one golden-award button and runs the payment flow on click. The
 * click plays a sound, then IsCanPay asks the server. A value of 1 shows an error board with the
 * pay code, and anything else starts a GoldCard payment through a mask under the parent
 * RechargeGoldenAwardsBoard. On success the board reloads its data, and a PKMatchBorad found under
 * the UI root is refreshed if one exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class RechargeGoldenAwardsBtnItem : MonoBehaviour
{
    [SerializeField]
    protected Button itemButton_;

    Recharge recharge_;
    private RechargeGoldenAwardsBoard rechargeGoldenAwardsBoard_;
    private PKMatchBorad pKMatchBorad_;
    private PaymentMaskBoard paymentMaskBoard;
    void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

    public void loadData(Recharge recharge)
    {
        Debug.Log(recharge);
        // The stored record is read by the payment call, so loadData must run before the button is
        // clicked.
        recharge_ = recharge;
    }
    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IsCanPay());
    }
    IEnumerator IsCanPay()
    {
        var isCanPaySync = new IsCanPay();
        yield return StartCoroutine(isCanPaySync.sync());
        if (isCanPaySync.hasServerError == true)
            yield break;
        isCanPaySync.syncToMemory();
        if (isCanPaySync.isCanPay == 1)
        {
            CMM.current.ui.show<ServerErrorBoard>("Prefabs/UI/DynamicReading/", CMM.current.uiStay.gameObject.transform).setCode(isCanPaySync.paycode);
        }
        else
            SelectPayType();
    }

    protected void SelectPayType()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    private void OnPay()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    protected IEnumerator OnRechargeDiamondItemClick()
    {
        rechargeGoldenAwardsBoard_ = UIExtend.CCFindInParents<RechargeGoldenAwardsBoard>(transform);
        // The mask is made on the first payment only and then reused, with the callback set again
        // each time.
        if (paymentMaskBoard == null) paymentMaskBoard = CMM.current.ui.show<PaymentMaskBoard>(rechargeGoldenAwardsBoard_.transform);
        CMM.current.isPaying = true;
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        CMM.current.payment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, ExchangeType.GoldCard);
        yield return new WaitForEndOfFrame();
    }

    void OnPaySuccess()
    {
        Debug.Log("RechargeGoldenAwardsBtnItem OnChargeSuccess : " + GM.current.playerClub.lastOurTransId);
        rechargeGoldenAwardsBoard_.loadData();
        // The lookup runs on every success, so a match board opened after this item was set up is
        // still updated.
        pKMatchBorad_ = CMM.current.ui.GetComponentInChildren<PKMatchBorad>();
        if (pKMatchBorad_ != null)
        {
            pKMatchBorad_.updateData();
        }
    }




}
