/*
 * Shows the accumulated-strength reward list for activity 8. Every enable fetches the activity
 * from the server again and shows its date range. It then hands the returned steps to a
 * DFCUIWarpContent, which calls onInitializeItem to fill each row with the step at its index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStrengthAwardBoard : MonoBehaviour {

    [SerializeField] protected RectTransform content_;
    [SerializeField] protected Button ruleBtn_;//说明
    [SerializeField] protected Text monoText_;
    [SerializeField] protected Scrollbar bar_;
    private DFCUIWarpContent warpContent;
    /// <summary>
    /// Steps from the last successful fetch; onInitializeItem indexes into this array, so it must
    /// be set before Init is called.
    /// </summary>
    private PRIVORAAsyncActivities[] steps_;
    private void Start()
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
    private IEnumerator received()
    {
        var _discount = new PRIVORAStrengthForAccumulatedWrapper();
        // Activity 8 must match the id used for claiming in PRIVORAStrengthAwardItem.
        _discount.activityId = 8;
        yield return StartCoroutine(_discount.sync());
        if (_discount.hasServerError)
        {
            yield break;
        }
        _discount.syncToMemory();
        // endTimeType 1 hides the date line; any other value shows the start and end times.
        if (_discount.endTimeType == 1)
        {
            monoText_.gameObject.SetActive(false);
        }
        else
        {
            monoText_.text = string.Format("{0} 至 {1}", _discount.startTime, _discount.endTime);
        }
        // 奖励信息
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        // Old rows are removed and the scrollbar is set to 1 before the list is rebuilt for the
        // new step count.
        bar_.value = 1;
        steps_ = _discount.steps;
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(steps_.Length);
    }
    private void onInitializeItem(GameObject go, int i)
    {
        go.transform.GetComponent<PRIVORAStrengthAwardItem>().loadData(steps_[i]);
    }

    private void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        PRIVORARuleBoard _rule = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        _rule.load(PRIVORARuleType.StrengthAward);
        _rule.setTitleText(DFCI.DFClocalize("活动说明"));
    }
}
