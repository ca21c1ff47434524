/*
 * Shows the recharge gift activity each time the board is enabled. It fetches the steps for
 * activity 2 and stores them in memory. Then it shows or hides the date range and rebuilds one row
 * per step. onload is public so the reward confirm popup can refresh the board after a claim.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARechargeGiftBoard : MonoBehaviour
{
    [SerializeField] protected RectTransform content_;
    [SerializeField] protected Button ruleBtn_;
    [SerializeField] protected Text monoText_;

    void Start()
    {
        ruleBtn_.onClick.AddListener(ruleClick);
    }

    void OnEnable()
    {
        onload();
    }
    public void onload()
    {
        StartCoroutine(received());
    }
    private IEnumerator received()
    {
        var act = new PRIVORAPaymentForEveryDayWrapper();
        act.activityId = 2;
        yield return StartCoroutine(act.sync());
        // On a server error the board keeps the rows and text from its previous load.
        if (act.hasServerError)
        {
            yield break;
        }
        act.syncToMemory();
        // An endTimeType of 1 hides the date range. Any other value shows the start and end joined
        // by "至".
        if (act.endTimeType==1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = string.Format("{0} 至 {1}", act.startTime, act.endTime);
        }
        // Old rows are cleared first, so repeated enables and reloads never duplicate steps.
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        for (int i = 0; i < act.steps.Length; i++)
        {
            // The step index is passed to each row, which uses it to pick which reward slot to
            // reveal.
            CMM.current.ui.show<PRIVORARechargeGiftItem>("Prefabs/UI/Active/", content_).loadData(act.steps[i], i);
        }       
    }
    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        ruleBoard.load(PRIVORARuleType.RechargeGift);
        ruleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
    }

    public void closeFx()
    {
    }
}
