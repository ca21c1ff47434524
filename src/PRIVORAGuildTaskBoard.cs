/*
 * Fills a fixed set of guild task slots from the player club's sorted society task list and keeps
 * one task shown in the selection panel. On enable it subscribes to the "updateGuildTask" push
 * event, fetches tasks from the server, stores the task cap, then runs reload; later push events
 * rerun reload on freshly sorted data. Reload pairs each task with its daily record by taskId,
 * loads it into the slot with the same index, and ends by sizing each slot's effect to match the
 * selection. A flag set by showTopLine lets hideTopLine turn the info board's top line back on at
 * the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildTaskBoard : MonoBehaviour
{
	[SerializeField]
	protected Text LastText_;

	[SerializeField]
	protected PRIVORASelectGuildTask selectGuildTask_;

	[SerializeField]
	protected List<PRIVORAGuildTaskItem> guildTaskItems;

	/// <summary>
	/// Cap on task executions, set from the server's maxTaskCount in Load and used as the
	/// denominator of the remaining-count label.
	/// </summary>
	public int TaskLimit;

    /// <summary>
    /// Set only by showTopLine, so hideTopLine acts only after showTopLine has cleared the top
    /// line.
    /// </summary>
    private bool toBattleFlag_;

    private PRIVORAGuildInfoBoard guildInfoBoard_;

    private PRIVORASocietyTask[] societyTasks_;
    private PRIVORATaskSocietyDaily[] taskSocietyDailys;

    private void OnEnable()
	{
		// Paired with the removal by event name in OnDisable; each push on this name reruns
		// reload.
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateGuildTask", onDataChanged);
        // Looked up on every enable and may be null, which hideTopLine checks.
        guildInfoBoard_ = GetComponentInParent<PRIVORAGuildInfoBoard>();
        hideTopLine();
        StartCoroutine(Load());

    }

	private IEnumerator Load()
	{
		PRIVORAGetSocietyTasksWrapper GetSocietyInfo_ = new PRIVORAGetSocietyTasksWrapper();
		// Waits for the server round trip; on a server error nothing is loaded and the slots keep
		// their previous contents.
		yield return StartCoroutine(GetSocietyInfo_.sync());
		if (!GetSocietyInfo_.hasServerError)
		{
            GetSocietyInfo_.syncToMemory();
			// TaskLimit must be set before reload, because reload builds the remaining-count label
			// from it.
			TaskLimit = GetSocietyInfo_.maxTaskCount;
			StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.SortSocietyTask()));
			yield return new WaitForEndOfFrame();
        }
	}

    protected IEnumerator reload(PRIVORASocietyTask[] societyTasks)
    {
        // Null or empty input leaves the slots, the label and the selection untouched.
        if (societyTasks == null || societyTasks.Length == 0)
            yield break;
        else
        {
            societyTasks_ = societyTasks;
            taskSocietyDailys = DFCGM.current.PRIVORAPlayerClub.taskSocietyDailys;
            // Remaining is TaskLimit minus completedCount; for example a limit of 5 with 2
            // completed shows 3/5.
            LastText_.text = string.Format("剩余执行任务的次数:{0}/{1}", TaskLimit - DFCGM.current.PRIVORAPlayerClub.completedCount, TaskLimit);
            int maxLength = guildTaskItems.Count;
            for (int i = 0, max = societyTasks.Length; i < max; i++)
            {
                // Tasks beyond the number of slots are dropped, and slots beyond the task count
                // are not reloaded.
                if (i >= maxLength)
                    break;
                var task = societyTasks_[i];
                // The daily record is null when no entry has this taskId and is passed on as null.
                var taskSocietyDaily = taskSocietyDailys.FirstOrDefault(a => a.taskId == task.taskId);

                guildTaskItems[i].loadData(task, taskSocietyDaily);

                // With nothing selected, the first task with a rule becomes the selection, and
                // later tasks are selected only if their taskId matches it; an existing selection
                // is reloaded here with fresh data.
                if (selectGuildTask_.selectTask == null)
                    doSelectItem(task, taskSocietyDaily);
                else if (selectGuildTask_.selectTask.taskId == task.taskId)
                    doSelectItem(task, taskSocietyDaily);
            }
            // Runs after the loop so effect sizes follow the final selection.
            refreshAllItemsFxsState();
        }
    }

    public void doSelectItem(PRIVORASocietyTask sTask, PRIVORATaskSocietyDaily taskSocietyDaily)
    {
        selectGuildTask_.loadData(sTask, taskSocietyDaily);
    }

    public void refreshAllItemsFxsState()
    {
        for (int i = 0, max = guildTaskItems.Count; i < max; i++)
        {
            // Slots with no task get the small size; only the slot whose taskId matches the
            // selection gets the large one.
            guildTaskItems[i].refreshItemsFxsState(guildTaskItems[i].stask_ != null && selectGuildTask_.selectTask.taskId == guildTaskItems[i].stask_.taskId);
        }
    }

    private void onDataChanged()
	{
        StartCoroutine(reload(DFCGM.current.PRIVORAPlayerClub.SortSocietyTask()));
    }

	private void OnDisable()
	{
        // Skips removal when the manager or the club is already gone.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateGuildTask");
        }
	}

    public void hideTopLine()
    {
        // Moving the info board to last sibling draws it above its siblings.
        if (toBattleFlag_ && guildInfoBoard_ != null && !guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = true;
            guildInfoBoard_.transform.SetAsLastSibling();
        }
    }

    public void showTopLine()
    {
        // Records that it turned the top line off, so hideTopLine can turn it back on.
        if (guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = false;
            toBattleFlag_ = true;
        }
    }


}
