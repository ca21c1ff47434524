/*
 * Shows the seven-day recharge activity. Each time the board is enabled it fetches activity 3 from
 * the server, shows the date range, and passes each of the seven step records to the item
 * components under content_. If no step is claimable it clears the seven-day recharge red point
 * and hides the red point on the parent activity board. Both effects are shown only while the
 * first step still has the default state. The two buttons open the diamond recharge board and the
 * rules board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORARechargeSevenDayBoard : MonoBehaviour
{

    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button ruleBtn_;
    [SerializeField]
    protected Button rechargeBtn_;
    [SerializeField]
    protected Text monoText_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject shouzhiFx_;
    private PRIVORARechargeSevenDayItem[] rechargeSevenDayItems_;

    void Start()
    {
        rechargeBtn_.onClick.AddListener(rechargeClick);
        ruleBtn_.onClick.AddListener(ruleClick);
    }
    void OnEnable()
    {
        onload();
    }
    /// <summary>
    /// Public so a day item can refresh the whole board after a successful claim.
    /// </summary>
    public void onload()
    {
        StartCoroutine(received());
    }
    IEnumerator received()
    {
        PRIVORAPaymentForSevenDayWrapper paymentForSevenDayWrapper = new PRIVORAPaymentForSevenDayWrapper();
        paymentForSevenDayWrapper.activityId = 3;
        yield return StartCoroutine(paymentForSevenDayWrapper.sync());
        if (paymentForSevenDayWrapper.hasServerError)
        {
            // On a server error the board keeps whatever it showed before.
            yield break;
        }
        paymentForSevenDayWrapper.syncToMemory();
        if (paymentForSevenDayWrapper.endTimeType == 1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = string.Format("{0} 至 {1}", paymentForSevenDayWrapper.startTime, paymentForSevenDayWrapper.endTime);
        }
        rechargeSevenDayItems_ = content_.GetComponentsInChildren<PRIVORARechargeSevenDayItem>();
        bool isfirst = false;
        bool isFininsh = false;
        // Indexes seven items and seven steps directly, so content_ must hold at least seven
        // PRIVORARechargeSevenDayItem children in hierarchy order.
        for (int i = 0; i < 7; i++)
        {
            rechargeSevenDayItems_[i].loadData(paymentForSevenDayWrapper.steps[i]);
            // default(PRIVORAActiveState) is the enum's zero value; only the first step's state
            // decides whether the effects show.
            if (i == 0 && paymentForSevenDayWrapper.steps[0].state == default(PRIVORAActiveState))
            {
                isfirst = true;
            }
            if (paymentForSevenDayWrapper.steps[i].state == PRIVORAActiveState.getted)
            {
                isFininsh = true;
            }
        }
        if (!isFininsh)
        {
            DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivitySevenDayRecharge);
            PRIVORAAllActivityBoard activityBoard = transform.CCFindInParents<PRIVORAAllActivityBoard>();
            if (activityBoard != null)
            {
                activityBoard.ShowRedPoint(false);
            }
        }
        shouzhiFx_.SetActive(isfirst);
        fx_.SetActive(isfirst);

    }

    private void rechargeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
    }

    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        ruleBoard.load(PRIVORARuleType.RechargeSevenDay);
        ruleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
    }
}
