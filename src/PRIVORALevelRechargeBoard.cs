/*
 * Fetches the level recharge activity each time the board is enabled and shows its period unless
 * endTimeType is 1. Each returned step is passed to a PRIVORALevelRechargeItem already placed
 * under content_.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALevelRechargeBoard : MonoBehaviour
{
	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text monoText_;

	PRIVORALevelRechargeItem[] levelRechargeItem_;

	void Start()
	{
		ruleBtn_.onClick.AddListener(ruleClick);
	}

	/// <summary>
	/// Reloading on every enable keeps the steps current whenever the board is shown again.
	/// </summary>
	void OnEnable()
	{
		onload();
	}

	public void onload()
	{
		StartCoroutine(received());
	}

	IEnumerator received()
	{
		PRIVORALevelRechargeWrapper syncData = new PRIVORALevelRechargeWrapper();
		syncData.activityId = 26;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
			yield break;
		syncData.syncToMemory();

		if (syncData.endTimeType == 1)
		{
			monoText_.gameObject.SetActive(false);
		}
		else
		{
			monoText_.text = string.Format("{0} 至 {1}", syncData.startTime, syncData.endTime);
		}
		// Steps and items are paired by position, so content_ must hold at least steps.Length
		// items.
		levelRechargeItem_ = content_.GetComponentsInChildren<PRIVORALevelRechargeItem>();
		for (int i = 0; i < syncData.steps.Length; i++)
		{
			levelRechargeItem_[i].loadData(syncData.steps[i]);
		}
	}

	void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		PRIVORARuleBoard ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
		ruleBoard.load(PRIVORARuleType.LevelRecharge);
		ruleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
	}
}
