/*
 * Loads this activity's box offer from the server and fills the board with its date range, cost,
 * VIP icon and up to five reward items. Start wires the rule and buy buttons and runs the same
 * fetch that onload reruns to refresh the board. Only the first step of the returned data is used.
 * It is stored so the buy button can hand it to the confirmation board, which therefore gets
 * whatever the last successful fetch stored.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuySoulStoneBoxBoard : MonoBehaviour
{
	[SerializeField] protected RectTransform content_;
	[SerializeField] protected Button ruleBtn_;
	[SerializeField] protected Button buyBtn_;
	[SerializeField] protected Text monoText_;
	[SerializeField] protected Text costText_;
	[SerializeField] private Image vip_;

	private AsyncActivities asyncActivitie_;
	
	void Start()
	{
		ruleBtn_.onClick.AddListener(ruleClick);
		buyBtn_.onClick.AddListener (show);
		StartCoroutine (received ());
	}

	public void onload(){
		StartCoroutine (received ());
	}

	private IEnumerator received(){
		var wrap = new getBuySoulStoneBoxInfoWrapper ();
		wrap.activityId = 15;
		yield return StartCoroutine (wrap.sync ()); //获取数据

		if (wrap.hasServerError) {
			// On a server error the coroutine stops early, so the UI and the stored step keep
			// their previous values.
			yield break;
		}

		wrap.syncToMemory ();

		// An endTimeType of 1 hides the date text instead of showing a start-to-end range.
		if (wrap.endTimeType == 1) {
			monoText_.gameObject.SetActive (false);
		} else {
			monoText_.text = string.Format ("{0} 至 {1}", wrap.startTime, wrap.endTime);
		}

		costText_.text = wrap.steps[0].costCount.ToString ();

		vip_.sprite = CMM.current.ui.createSprite<VIPLevel> (wrap.steps [0].vipNeed);

		BuySoulStoneBoxItem[] items = content_.GetComponentsInChildren<BuySoulStoneBoxItem> ();

		int counts = wrap.steps [0].itemGroupStr.groupItems.Length;

		// Caps the count at five reward slots, the most this board fills.
		counts = counts > 5 ? 5 : counts;

        for (int i = 0;i<counts;i++)
        {
			// Fills slots in reverse. With 3 group items, slot 0 gets item 2 and slot 2 gets item
			// 0. With 8 items, only items 4 down to 0 are shown.
			items[i].loadData(wrap.steps[0].itemGroupStr.groupItems[counts - i -1]);//控制新加奖励出现在最前面
        }

		// Kept for show(), which passes it to the confirmation board.
		asyncActivitie_ = wrap.steps [0];
	}

	private void ruleClick(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		CMM.current.ui.show<RuleBoard> ().onload (7);
	}

	private void show(){
		CMM.current.playSoundEffect ("Audio/hitButton");
		CMM.current.ui.show<BuySoulStoneBoxConfirmBoard> ().loadData (asyncActivitie_);
	}
}
