/*
 * Fetches the accumulated strength activity each time the board is enabled and shows its time
 * range unless endTimeType is 1. It then passes the step count to the UIWarpContent child, which
 * calls onInitializeItem to fill each row's StrengthAwardItem with the step at that index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StrengthAwardBoard : MonoBehaviour
{
	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text monoText_;

    [SerializeField]
    protected Scrollbar bar_;

	private UIWarpContent warpContent;

	private AsyncActivities[] steps_;

	private void Start()
	{
		this.ruleBtn_.onClick.AddListener(ruleClick);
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
		var sync = new StrengthForAccumulatedWrapper();
		sync.activityId = 8;
		yield return this.StartCoroutine(sync.sync());
		if (sync.hasServerError) yield break;
		sync.syncToMemory();
		// An endTimeType of 1 hides the time text; any other value shows the start and end times.
		if (sync.endTimeType == 1)
		{
			this.monoText_.gameObject.SetActive(false);
		}
		else {
			this.monoText_.text = string.Format("{0} 至 {1}", sync.startTime, sync.endTime);
		}
        this.content_.CCRemoveAllChildren();
        // The scrollbar is reset to 1 before the list is rebuilt.
        this.bar_.value = 1;
        steps_ = sync.steps;
		warpContent = this.gameObject.transform.GetComponentInChildren<UIWarpContent>();
		// The callback is assigned before Init, so the rows that Init creates receive their data.
		warpContent.onInitializeItem = onInitializeItem;
		warpContent.Init(this.steps_.Length);
	}

	private void onInitializeItem(GameObject go, int i)
	{
		go.transform.GetComponent<StrengthAwardItem>().loadData(this.steps_[i]);
	}

	private void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RuleBoard>().onload(9);
	}
}
