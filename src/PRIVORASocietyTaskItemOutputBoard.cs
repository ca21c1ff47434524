/*
 * Popup opened from a task slot when the player lacks the items; for item-type tasks its button
 * opens the item-source board for the required item and closes this popup. loadData stores the
 * selection and parses taskParameter2 as type and id only for item tasks, and the other listed
 * task types do nothing on click. Goto shows a board of the given type and, when a task board is
 * found among the parents, first calls its showTopLine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASocietyTaskItemOutputBoard : PRIVORAMaskBehaviour
{
	[SerializeField]
	protected Button GoToButton_;

	[SerializeField]
	protected Text GoToText_;

	public PRIVORASocietyTask selectTask;

	public PRIVORATaskSocietyDaily selectTaskSocietyDaily;

	private bool isComplateTrue = true;

	private int itemId;

	private PRIVORAClassType itemType;

	private PRIVORAGuildTaskBoard guildTaskBoard_;

	private void Awake()
	{
		GoToButton_.onClick.AddListener(GoToClick);
		// Null when no task board is among the parents; Goto checks for that.
		guildTaskBoard_ = GetComponentInParent<PRIVORAGuildTaskBoard>();
	}

	private void OnEnable()
	{
	}

	public void loadData(PRIVORASocietyTask stask, PRIVORATaskSocietyDaily taskSocietyDaily)
	{
		if (stask == null || stask.societyTaskRule == null)
		{
			return;
		}
		selectTask = stask;
		selectTaskSocietyDaily = taskSocietyDaily;
		GoToText_.text = "前往";
		if (stask.societyTaskRule.taskType == PRIVORASocietyTaskType.PRIVORAItem)
		{
			GoToText_.text = "获取途径";
			string[] typeAndId = stask.societyTaskRule.taskParameter2.Split('_');
			itemType = (PRIVORAClassType)Convert.ToInt32(typeAndId[0]);
			itemId = Convert.ToInt32(typeAndId[1]);
		}
	}

	private void GoToClick()
	{
		// Requires loadData to have stored a task first.
		switch (selectTask.societyTaskRule.taskType)
		{
		case PRIVORASocietyTaskType.PRIVORAItem:
		{
			PRIVORAItemOutputBoard cMP_ = CMM.current.ui.show<PRIVORAItemOutputBoard>("Prefabs/UI/Compose/", base.transform.parent);
			// The item board's own Image is disabled, and it is moved last so it draws above its
			// siblings under this popup's parent.
			cMP_.GetComponent<Image>().enabled = false;
			cMP_.transform.SetAsLastSibling();
			PRIVORAItem taskItem = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
			cMP_.loadData(taskItem);
			// This popup closes once the item board has been loaded.
			base.transform.PRIVORAClose(true);
			break;
		}
		case PRIVORASocietyTaskType.Arena_Rank:
		case PRIVORASocietyTaskType.PVE_Add:
		case PRIVORASocietyTaskType.PVE_Goal:
		case PRIVORASocietyTaskType.PVE_Win:
		case PRIVORASocietyTaskType.Arena_Win:
		case PRIVORASocietyTaskType.PVE_S_Goal:
		case PRIVORASocietyTaskType.PVE_Add_Goal:
		case PRIVORASocietyTaskType.Card_Step:
		case PRIVORASocietyTaskType.Card_Exp:
		case PRIVORASocietyTaskType.Arena_Goal:
		case PRIVORASocietyTaskType.Arena_Add:
			// These task types have no action here.
			break;
		}
	}

	public void Goto<T>() where T : Component
	{
		if (guildTaskBoard_ != null)
		{
			guildTaskBoard_.showTopLine();
		}
		CMM.current.ui.show<T>();
	}
}
