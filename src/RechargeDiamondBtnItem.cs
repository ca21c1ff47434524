/*
 * Sets one diamond recharge button's subtitle from a Recharge record, and on click asks the server
 * whether paying is allowed before starting a diamond payment. loadData picks the text: for ids 1
 * and 9 it compares a player end time with server time and shows firstMemo once that time has
 * passed, or memo with the remaining days filled in; other ids use firstMemo unless the id is in
 * the player's first-largess list. A click runs IsCanPay, which either shows an error board or
 * goes on to OnRechargeDiamondItemClick. That method shows a payment mask under the parent
 * RechargeDiamondBoard and hooks OnPaySuccess so that a finished payment reloads that board.
 */
using System.Collections;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class RechargeDiamondBtnItem : MonoBehaviour
{
    [SerializeField]
    protected Text subTitle_;

    [SerializeField]
    protected Button itemButton_;

    Recharge recharge_;
    private RechargeDiamondBoard rechargeDiamondBoard_;
    private PaymentMaskBoard paymentMaskBoard;
    void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

    public void loadData(Recharge recharge)
    {
        var iFirstLargess = GM.current.playerClub.getiFirstLargess();
        recharge_ = recharge;
        RectTransform rt = (RectTransform)subTitle_.transform;
        // The height grows by 10 on every call, so calling loadData twice on the same item adds
        // 20.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y + 10.0f);
        subTitle_.alignment = TextAnchor.MiddleCenter;

        if (recharge.id == 1)
        {
            // A result below zero means the end time is earlier than server time, so firstMemo is
            // shown.
            if (System.DateTime.Compare(GM.current.playerClub.monthOfCardEndTime, GM.current.playerClub.serverCurrentTime) < 0)
            {
                subTitle_.text = recharge.firstMemo;
            }
            else
            {
                string startStr = "[";
                string endStr = "]";
                string subStr = null;
                // The placeholder runs from the first '[' to the first ']' in memo, both included,
                // so in "left [n] days" the text "[n]" is replaced.
                int start = recharge.memo.IndexOf(startStr);
                int end = recharge.memo.IndexOf(endStr);
                subStr = recharge.memo.Substring(start, end - start + 1);

                string replace = null;
                System.TimeSpan endTime = new System.TimeSpan(GM.current.playerClub.monthOfCardEndTime.Ticks);
                System.TimeSpan locateTime = new System.TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
                System.TimeSpan вот = endTime.Subtract(locateTime);
                // Duration makes the span positive, and Days keeps only whole days, so 2 days 20
                // hours shows as 2.
                System.TimeSpan диапазономне = вот.Duration();
                int pom = диапазономне.Days;
                replace = pom.ToString();
                subTitle_.text = recharge.memo.Replace(subStr, replace);
            }
        }
        else if (recharge.id == 9)
        {
            if (System.DateTime.Compare(GM.current.playerClub.endPayToFreeTime, GM.current.playerClub.serverCurrentTime) < 0)
            {
                subTitle_.text = recharge.firstMemo;
            }
            else
            {
                System.TimeSpan endTime = new System.TimeSpan(GM.current.playerClub.endPayToFreeTime.Ticks);
                System.TimeSpan locateTime = new System.TimeSpan(GM.current.playerClub.serverCurrentTime.Ticks);
                System.TimeSpan вот = endTime.Subtract(locateTime);
                System.TimeSpan диапазономне = вот.Duration();
                int pom = диапазономне.Days;
                var replace = pom.ToString();
                // Here only the literal "[]" in memo is replaced by the day count.
                subTitle_.text = recharge.memo.Replace("[]", replace);
            }
        }
        else
        {
            bool isFirst = true;
            if (iFirstLargess.Length > 0)
            {
                for (int i = 0; i < iFirstLargess.Length; i++)
                {
                    // Each list entry is converted to int and compared with the id, and the first
                    // match switches the text to memo.
                    int index = System.Convert.ToInt32(iFirstLargess[i]);
                    if (recharge.id == index)
                    {
                        isFirst = false;
                        break;
                    }
                }
            }
            subTitle_.text = isFirst == true ? recharge.firstMemo : recharge.memo;
        }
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
        // A value of 1 blocks the payment and shows the returned pay code. Any other value goes on
        // to payment.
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
        rechargeDiamondBoard_ = UIExtend.CCFindInParents<RechargeDiamondBoard>(transform);
        // The mask is created once per item, under the parent board, and reused on later clicks.
        if (paymentMaskBoard == null) paymentMaskBoard = CMM.current.ui.show<PaymentMaskBoard>(rechargeDiamondBoard_.transform);
        CMM.current.isPaying = true;
        // The success callback is set again on each payment, so the mask always calls back into
        // this item.
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        CMM.current.payment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, ExchangeType.Diamond);
        CMM.current.sumitChannelData(UPayGameGloableParams.PAY_TAG);
        // The coroutine waits for the end of the current frame and then ends. The payment result
        // arrives later through OnPaySuccess.
        yield return new WaitForEndOfFrame();
    }

    void OnPaySuccess()
    {
        Debug.Log("RechargeDiamondBtnItem OnChargeSuccess : " + GM.current.playerClub.lastOurTransId);
        rechargeDiamondBoard_.loadData();
    }

}
