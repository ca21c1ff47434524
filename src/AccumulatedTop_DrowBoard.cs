/*
 * Fills a list with one row per step of activity 5. Each time the board is enabled it clears the
 * list and fetches the activity from the server. It then shows the date range or hides it, and
 * spawns an AccumulatedTop_DrowItem for each step with type 2 and the player's accumulated total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
public class AccumulatedTop_DrowBoard : MonoBehaviour {
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text time;
    private void Start() {
    }
    void OnDestroy() {
    }
    void OnEnable() {
        onload();
    }
    public void onload() {
        StartCoroutine(reload());
    }
    IEnumerator reload() {
        // Children are cleared before the request, so a request that fails with a server error
        // leaves the list empty.
        UIExtend.CCRemoveAllChildren(contentTrans_);
        AccumlatedConsumeMoneyWrapper accumlatedConsumeMoneyWrapper = new AccumlatedConsumeMoneyWrapper();
        accumlatedConsumeMoneyWrapper.activityId = 5;
        yield return StartCoroutine(accumlatedConsumeMoneyWrapper.sync());
        if (accumlatedConsumeMoneyWrapper.hasServerError) {
            yield break;
        }
        accumlatedConsumeMoneyWrapper.syncToMemory();
        //活动时间
        if(accumlatedConsumeMoneyWrapper.endTimeType == 1) {
            time.gameObject.SetActive(false);
        } 
        else {
            time.text = accumlatedConsumeMoneyWrapper.startTime + " 至 " + accumlatedConsumeMoneyWrapper.endTime;
        }
        
        // Every row gets the same accumulated total, and each row caps its own displayed progress.
        for (int i = 0, s = accumlatedConsumeMoneyWrapper.steps.Length; i < s; i++) {
            CMM.current.ui.show<AccumulatedTop_DrowItem>(contentTrans_).loadData(2, accumlatedConsumeMoneyWrapper.steps[i], accumlatedConsumeMoneyWrapper.accumulatedMoney);
        }
        yield return new WaitForEndOfFrame();
    }
}
