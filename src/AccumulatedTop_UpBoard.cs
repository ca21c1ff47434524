/*
 * Fills a scrolling list with one reward row per step of an accumulated activity fetched from the
 * server, and opens the recharge board when its button is pressed. Each time the object is
 * enabled, reload clears the list and fetches the activity with a fixed id. It shows the date
 * range unless endTimeType is 1, then creates one AccumulatedTop_UpItem per step, passing type 1
 * and the accumulated money total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccumulatedTop_UpBoard : MonoBehaviour {


	[SerializeField] protected RectTransform contentTrans_;
	[SerializeField] protected Button btn_;
    [SerializeField] protected Text time;




    void Start () {
		btn_.onClick.AddListener (OnAccumulated);
	}
	void OnEnable(){
		onload ();
	}
    void OnDestroy(){

    }
    public void onload() {
        StartCoroutine(reload());

    }
    IEnumerator reload(){

        // Clearing first keeps rows from an earlier enable from piling up when the list reloads.
        UIExtend.CCRemoveAllChildren (contentTrans_);

		var accumlatedwrapper = new AccumlatedChargeMoneyWrapper ();

		accumlatedwrapper.activityId = 4;
		yield return StartCoroutine (accumlatedwrapper.sync ());
        if (accumlatedwrapper.hasServerError)
            yield break;
		accumlatedwrapper.syncToMemory ();
        if (accumlatedwrapper.endTimeType == 1)
        {
            time.gameObject.SetActive(false);
        }
        else {
            time.text = accumlatedwrapper.startTime+ " 至 " +accumlatedwrapper.endTime;
        }
        for (int i = 0; i < accumlatedwrapper.steps.Length; i++)
        {
            CMM.current.ui.show<AccumulatedTop_UpItem>(contentTrans_).loadData(1, accumlatedwrapper.steps[i], accumlatedwrapper.accumulatedMoney);
        }
        yield return new WaitForEndOfFrame();
    }

	void OnAccumulated(){
        CMM.current.playSoundEffect("Audio/hitButton");
		RechargeDiamondBoard wallet = CMM.current.ui.show<RechargeDiamondBoard> ();
	}

}
