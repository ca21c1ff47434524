/*
 * Lists the single-recharge reward tiers. Each enable calls onload, which fetches the tiers, shows
 * the event period and rebuilds one RechargeGiftItem per step, passing its position. Items call
 * closeFx to remove upgrade effects spawned under the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单次充值达成额度界面
/// </summary>
public class RechargeGiftBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform content_;
    [SerializeField]
    protected Button ruleBtn_;
    [SerializeField]
    protected Text monoText_;

    void Start()
    {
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

    IEnumerator received()
    {
        PaymentForEveryDayWrapper activity = new PaymentForEveryDayWrapper();
        activity.activityId = WrapperBase.EVERY_DAY_RECHARGE_REACH;
        yield return StartCoroutine(activity.sync());
        if (activity.hasServerError)
        {
            yield break;
        }
        activity.syncToMemory();

        // An endTimeType of 1 hides the period text instead of showing a date range.
        if (activity.endTimeType == 1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = string.Format("{0} 至 {1}", activity.startTime, activity.endTime);
        }
        // Clearing before rebuilding keeps repeated enables from duplicating rows. The index i
        // also picks each row's avatar and number graphic.
        content_.CCRemoveAllChildren();
        for (int i = 0; i < activity.steps.Length; i++)
        {
            CMM.current.ui.show<RechargeGiftItem>(content_).loadData(activity.steps[i], i);
        }
    }
    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<RuleBoard>().onload(7);
    }

    public void closeFx()
    {
        // The search covers all descendants, so it closes effects on every row, not only the
        // caller's.
        foreach (StepUpgradeFX fx in GetComponentsInChildren<StepUpgradeFX>())
        {
            fx.transform.CCClose(true);
        }
    }
}
