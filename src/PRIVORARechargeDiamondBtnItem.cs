/*
 * Drives one diamond recharge button: loadData fills the subtitle from a recharge entry and player
 * club data, and a click walks a coroutine chain. IsCanPay asks the server whether payment is
 * allowed, then either shows an error board with the returned code or goes through SelectPayType
 * to OnRechargeDiamondItemClick. That step starts the payment with a reusable mask board whose
 * success callback reloads the parent recharge board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORARechargeDiamondBtnItem : MonoBehaviour
{
    [SerializeField]
    protected Text subTitle_;
    [SerializeField]
    protected Button itemButton_;

    PRIVORARecharge recharge_;
    private PRIVORARechargeDiamondBoard rechargeDiamondBoard_;

    private PRIVORAPaymentMaskBoard paymentMaskBoard;

    // Use this for initialization
    void Start()
    {
        itemButton_.onClick.AddListener(click);
    }

    /// <summary>
    /// Picks the subtitle text by recharge id: id 1 and id 9 show remaining days against an end
    /// time, and every other id shows firstMemo or memo.
    /// </summary>
    public void loadData(PRIVORARecharge recharge)
    {
        string[] array = DFCGM.current.PRIVORAPlayerClub.getiFirstLargess();
        recharge_ = recharge;
        RectTransform rt = (subTitle_.transform as RectTransform);
        // Each call adds 10 to the subtitle height, so calling loadData again on the same item
        // makes it taller again.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y + 10);
        subTitle_.alignment = TextAnchor.MiddleLeft;

        if (recharge.id == 1)//月卡
        {
            // An end time earlier than the server time counts as never bought, so firstMemo is
            // shown; an equal time falls to the else branch and shows 0 days.
            if (DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime, DFCGM.current.PRIVORAPlayerClub.serverCurrentTime) < 0)
            { //没有购买过月卡
                subTitle_.text = recharge.firstMemo;

            }
            else
            {
                string ca = "[";
                string cb = "]";
                string replaceString = null;
                // memo must contain '[' before ']'; the whole bracketed part, brackets included,
                // is replaced by the day count.
                int indexa = recharge.memo.IndexOf(ca);
                int indexb = recharge.memo.IndexOf(cb);
                replaceString = recharge.memo.Substring(indexa, indexb - indexa + 1);
                string num = null;

                // Only whole days are kept: an end time 10 days 5 hours after server time gives
                // Days = 10, so "[x] days left" becomes "10 days left".
                TimeSpan t1 = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.monthOfCardEndTime.Ticks);
                TimeSpan t2 = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.serverCurrentTime.Ticks);
                TimeSpan t_leftTime = t1.Subtract(t2);
                TimeSpan t = t_leftTime.Duration();
                int day = t.Days;
                num = day.ToString();
                subTitle_.text = recharge.memo.Replace(replaceString, num);
            }
        }
        else if(recharge.id == 9)
        {
            if (DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime, DFCGM.current.PRIVORAPlayerClub.serverCurrentTime) < 0)
            {
                subTitle_.text = recharge.firstMemo;
            }
            else
            {             
                TimeSpan t1 = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime.Ticks);
                TimeSpan t2 = new TimeSpan(DFCGM.current.PRIVORAPlayerClub.serverCurrentTime.Ticks);
                TimeSpan t_leftTime = t1.Subtract(t2);
                TimeSpan t = t_leftTime.Duration();
                int day = t.Days;
                string num = day.ToString();
                // Unlike id 1, the day count here replaces the literal "[]" only.
                subTitle_.text = recharge.memo.Replace("[]", num);
            }
        }
        else
        {
            // An id listed in the player club's first-largess array counts as already charged and
            // shows memo; otherwise firstMemo is shown. Each entry is parsed as an integer and
            // compared with recharge.id.
            bool isFirstCharge = true;
            if (array.Length > 0)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    int id = Convert.ToInt32(array[i]);
                    if (recharge.id == id)
                    {
                        isFirstCharge = false;
                        break;
                    }
                }
            }
            subTitle_.text = isFirstCharge ? recharge.firstMemo : recharge.memo;
        }
    }

    protected void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IsCanPay());
    }

    IEnumerator IsCanPay()
    {
        PRIVORAIsCanPay lst = new PRIVORAIsCanPay();
        yield return StartCoroutine(lst.sync());
        if (lst.hasServerError)
            yield break;
        lst.syncToMemory();
        // isCanPay == 1 blocks payment and shows the server error board with paycode; any other
        // value goes on to payment.
        if (lst.isCanPay == 1)
        {
            CMM.current.ui.show<PRIVORAServerErrorBoard>(
                "Prefabs/Common/",
                CMM.current.uiPomeloErrorBoard.gameObject.transform)
                .setCode(lst.paycode);
        }
        else
        {
            SelectPayType();
        }

    }

    protected void SelectPayType()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    /// <summary>
    /// 支付
    /// </summary>
    void OnPay()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    protected IEnumerator OnRechargeDiamondItemClick()
    {
        rechargeDiamondBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORARechargeDiamondBoard>(transform);
        // The mask board is created once under the parent recharge board and reused on later
        // clicks.
        if (paymentMaskBoard == null)
        {
            paymentMaskBoard = CMM.current.ui.show<PRIVORAPaymentMaskBoard>("Prefabs/UI/RechargeDiamond/", rechargeDiamondBoard_.transform);
        }
        CMM.current.isPaying = true;
        // The callback is reassigned on each payment so a success always reloads this item's
        // parent board.
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        CMM.current.PRIVORAPayment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, PRIVORAExchangeType.Diamond, 0, 0);

        yield return new WaitForEndOfFrame();
    }

    void OnPaySuccess()
    {
        rechargeDiamondBoard_.LoadData();
    }
}
