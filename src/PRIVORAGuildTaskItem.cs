/*
 * One task slot on the guild board: it shows a task's progress, a finished marker and a can-finish
 * effect, and handles clicks. loadData parses taskParameter2 as "type_id", finds that item in the
 * player's inventory and treats the task as ready when the held count reaches taskParameter1. A
 * click always selects this task on the parent board, then either claims the reward through a
 * server request or shows why it cannot. The isExe flag keeps a second claim from starting while
 * one is pending.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildTaskItem : MonoBehaviour
{
	[SerializeField]
	protected Text TimesText_;

	[SerializeField]
	protected Button selectBtn_;

	[SerializeField]
	protected GameObject finish_;

	[SerializeField]
	protected GameObject fxCanFinish_;

	/// <summary>
	/// Task from the last loadData; the board reads it to match slots against the selected task.
	/// </summary>
	public PRIVORASocietyTask stask_;

	public PRIVORATaskSocietyDaily taskSocietyDaily_;

	/// <summary>
	/// Readiness computed in loadData and reused by click.
	/// </summary>
	private bool isComplateTrue;

	/// <summary>
	/// Guards OnComplateClick against overlapping runs; reset on enable so a run cut off before its
	/// reset does not leave the slot blocked.
	/// </summary>
	private bool isExe;

	private void OnEnable()
	{
		isExe = false;
	}

	private void Awake()
	{
		// Registered once in Awake, so repeated enables add no duplicate listeners.
		selectBtn_.onClick.AddListener(click);
	}

	public void loadData(PRIVORASocietyTask stask, PRIVORATaskSocietyDaily taskSocietyDaily)
	{
        {
            stask_ = stask;
            taskSocietyDaily_ = taskSocietyDaily;
            int finishCount = stask.totalFinish;
            int totalCount = stask.totalCount;
            TimesText_.text = string.Format("{0}/{1}", finishCount, totalCount);
            // The finished marker shows only when the finished and total counts are equal.
            finish_.SetActive(finishCount == totalCount);
            // For example "3_101" gives type 3 and item id 101; a missing underscore or a
            // non-numeric part throws.
            string[] typeAndId = stask.societyTaskRule.taskParameter2.Split('_');
            PRIVORAClassType itemType = (PRIVORAClassType)System.Convert.ToInt32(typeAndId[0]);
            int itemId = System.Convert.ToInt32(typeAndId[1]);
            PRIVORAItem agD = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault(a => a.type == itemType && a.id == itemId);
            // Ready when at least taskParameter1 items are held; with a need of 5, holding 4 is
            // not ready and holding 5 is.
            isComplateTrue = agD != null && !(agD.number < stask.societyTaskRule.taskParameter1);
        }
        // The effect needs all three: enough items, executions left and a task still Uncompleted.
        fxCanFinish_.SetActive(isComplateTrue && DFCGM.current.PRIVORAPlayerClub.canComplete && stask.state == PRIVORASocietyTaskState.Uncompleted);
	}

	private void click()
	{
		PRIVORAGuildTaskBoard cMP = transform.PRIVORAFindInParents<PRIVORAGuildTaskBoard>();
		cMP.doSelectItem(stask_, taskSocietyDaily_);
		// The selection changes before the claim, so effect sizes follow the click even when the
		// claim is refused.
		cMP.refreshAllItemsFxsState();
		if (isComplateTrue && DFCGM.current.PRIVORAPlayerClub.canComplete && stask_.state == PRIVORASocietyTaskState.Uncompleted)
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			StartCoroutine(OnComplateClick());
		}
		else
		{
			CMM.current.playSoundEffect("Audio/waringEffect");
			// Checked in order and only the first failing reason is shown; only an item shortage
			// opens the item-source popup.
			if (stask_.state == PRIVORASocietyTaskState.Completed)
			{
				CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("该任务已全部完成!")), 1.5f);
				return;
			}
			if (!DFCGM.current.PRIVORAPlayerClub.canComplete)
			{
				CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("执行任务次数已用完!")), 1.5f);
				return;
			}
			if (!isComplateTrue)
			{
				CMM.current.ui.show<PRIVORASocietyTaskItemOutputBoard>("Prefabs/UI/Guild/", cMP.transform).loadData(stask_, taskSocietyDaily_);
			}
		}
	}

	private IEnumerator OnComplateClick()
	{
		// A second click while a request is pending ends here.
		if (isExe)
		{
			yield break;
		}
		isExe = true;
		if (stask_ != null)
		{
			PRIVORAGetRewardSocietyTaskWrapper SocietyTask_ = new PRIVORAGetRewardSocietyTaskWrapper();
			SocietyTask_.taskId = stask_.taskId;
			yield return StartCoroutine(SocietyTask_.sync());
			// On a server error the flag is cleared and nothing is refreshed, so the click can be
			// retried.
			if (SocietyTask_.hasServerError)
			{
				isExe = false;
				yield break;
			}
			SocietyTask_.syncToMemory();
			// The reward popup opens only when the response carried an item group.
			if (SocietyTask_.itemGroupStr != null)
			{
				PRIVORACommonConfirmBoard cMP_ = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
				cMP_.setIsPlay(false);
				StartCoroutine(cMP_.loadData(SocietyTask_.itemGroupStr));
			}
			// The enclosing info board is refreshed after the response is applied to memory.
			transform.PRIVORAFindInParents<PRIVORAGuildInfoBoard>().RefreshAll();
			SocietyTask_ = null;
		}
		else
		{
			CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("未选中任何任务!")), 1.5f);
		}
		isExe = false;
	}

	public void refreshItemsFxsState(bool isSelect = false)
	{
		ParticleSystem componentInChildren = fxCanFinish_.GetComponentInChildren<ParticleSystem>();
		if (componentInChildren != null)
		{
			// The selected slot's particles start at size 5, all others at 3.
			componentInChildren.startSize = (isSelect ? 5f : 3f);
		}
	}
}
