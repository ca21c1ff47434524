/*
 * Displays the seven-day recharge activity. Each time the board is enabled, or when a child popup
 * calls onload, it fetches activity 3 from the server and stores it. It then shows the date range
 * and hands one step to each of seven child items. The two effects are lit only while the first
 * day's reward is claimable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RechargeSevenDayBoard : MonoBehaviour
{
    [SerializeField] protected RectTransform content_;
    [SerializeField] protected Button ruleBtn_;
    [SerializeField] protected Button rechargeBtn_;
    [SerializeField] protected Text monoText_;
    [SerializeField] protected GameObject fx_;
    [SerializeField] protected GameObject shouzhiFx_;
    private RechargeSevenDayItem[] rechargeSevenDayItems_;

    private void Start()
    {
        rechargeBtn_.onClick.AddListener(rechargeClick);
        ruleBtn_.onClick.AddListener(ruleClick);
    }

    private void OnEnable()
    {
        onload();
    }

    public void onload()
    {
        StartCoroutine(received());
    }

    private IEnumerator received()
    {
        PaymentForSevenDayWrapper paymentForSevenDay = new PaymentForSevenDayWrapper();
        paymentForSevenDay.activityId = 3;
        // On a server error the coroutine stops, leaving the previously shown dates and items as
        // they were.
        yield return StartCoroutine(paymentForSevenDay.sync());
        if (paymentForSevenDay.hasServerError)
        {
            yield break;
        }

        paymentForSevenDay.syncToMemory();

        if (paymentForSevenDay.endTimeType == 1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = $"{paymentForSevenDay.startTime} 至 {paymentForSevenDay.endTime}";
        }
        // The loop below indexes exactly seven items and seven steps, so the content needs at
        // least seven RechargeSevenDayItem children and the response at least seven steps, or it
        // throws.
        rechargeSevenDayItems_ = content_.GetComponentsInChildren<RechargeSevenDayItem>();
        bool confirmTrue = false;
        
        for (int i = 0; i < 7; i++)
        {
            rechargeSevenDayItems_[i].loadData(paymentForSevenDay.steps[i]);
            if (i == 0 && paymentForSevenDay.steps[0].state == ActiveState.getted)
            {
                confirmTrue = true;
            }
        }
        shouzhiFx_.SetActive(confirmTrue);
        fx_.SetActive(confirmTrue);
    }

    private void rechargeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RechargeDiamondBoard>();
    }
    
    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RuleBoard>().onload(8);
    }


}
