/*
 * Detail panel for the selected guild task: it shows the target or progress by task type, the
 * personal and society rewards, and an item tip for item tasks. loadData stores the task and daily
 * record as the selection, which the board reads to match slots by taskId. For item tasks it
 * parses taskParameter2 as type and id, takes name, icon and quality frame from a template, and
 * shows the held count against taskParameter1. Both reward lists are rebuilt from scratch on every
 * call.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASelectGuildTask : MonoBehaviour
{
	[SerializeField]
	protected Text NameText_;

	[SerializeField]
	protected Text Num_;

	[SerializeField]
	protected Image qulity_;

	[SerializeField]
	protected Image avatar_;

	[SerializeField]
	protected Button BtnItem_;

	[SerializeField]
	protected RectTransform personRewardContentTrans_;

	[SerializeField]
	protected RectTransform societyRewardContentTrans_;

	[SerializeField]
	protected Button GoToButton_;

	[SerializeField]
	protected Text GoToText_;

	[SerializeField]
	protected Button ComplateButton_;

	[SerializeField]
	protected Button PostButton_;

	public PRIVORASocietyTask selectTask;

	public PRIVORATaskSocietyDaily selectTaskSocietyDaily;

	/// <summary>
	/// Set only for item and arena-rank tasks; other task types leave the earlier value in place.
	/// </summary>
	private bool isComplateTrue = true;

	/// <summary>
	/// Set only by item-type tasks; ItemClick reads them.
	/// </summary>
	private int itemId;

	private PRIVORAClassType itemType;

	private PRIVORAGuildTaskBoard guildTaskBoard_;

	private void Awake()
	{
		BtnItem_.onClick.AddListener(ItemClick);
		guildTaskBoard_ = GetComponentInParent<PRIVORAGuildTaskBoard>();
	}

	private void OnEnable()
	{
	}

	public void loadData(PRIVORASocietyTask stask, PRIVORATaskSocietyDaily taskSocietyDaily)
	{
		// A null task or rule leaves the panel and the selection unchanged.
		if (stask == null || stask.societyTaskRule == null)
		{
			return;
		}
		selectTask = stask;
		selectTaskSocietyDaily = taskSocietyDaily;
		// Made visible again here because the default branch hides it.
		Num_.gameObject.SetActive(value: true);
		// Default button text; item tasks replace it below.
		GoToText_.text = "前往";
		switch (stask.societyTaskRule.taskType)
		{
		case PRIVORASocietyTaskType.PRIVORAItem:
		{
			string[] typeAndId = stask.societyTaskRule.taskParameter2.Split('_');
			itemType = (PRIVORAClassType)Convert.ToInt32(typeAndId[0]);
			itemId = Convert.ToInt32(typeAndId[1]);
			PRIVORAItem agD = DFCGM.current.PRIVORAPlayerClub.items.FirstOrDefault((PRIVORAItem a) => a.type == itemType && a.id == itemId);
			PRIVORAItem itemTemplate = PRIVORAEntityFactory.create(itemType, itemId) as PRIVORAItem;
			NameText_.text = itemTemplate.name;
			if (agD != null)
			{
				Num_.text = string.Format("{0}/{1}", agD.number, stask.societyTaskRule.taskParameter1);
			}
			else
			{
				// An item not held at all shows as 0 against the target.
				Num_.text = string.Format("{0}/{1}", 0, stask.societyTaskRule.taskParameter1);
			}
			avatar_.sprite = CMM.current.ui.createSprite(itemType, itemTemplate.resId);
			qulity_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.NewItemColor, itemTemplate.qualityId);
			isComplateTrue = agD != null && !(agD.number < stask.societyTaskRule.taskParameter1);
			GoToText_.text = "获取途径";
			break;
		}
		case PRIVORASocietyTaskType.Arena_Rank:
			Num_.text = string.Format("当前名次：{0} 目标名次：{1}", DFCGM.current.PRIVORAPlayerClub.rank, stask.societyTaskRule.taskParameter1);
			// Compares rank with <= against taskParameter1 as the completion test for this type.
			isComplateTrue = DFCGM.current.PRIVORAPlayerClub.rank <= stask.societyTaskRule.taskParameter1;
			break;
		case PRIVORASocietyTaskType.PVE_Add:
		case PRIVORASocietyTaskType.PVE_Goal:
		case PRIVORASocietyTaskType.PVE_Win:
		case PRIVORASocietyTaskType.Arena_Win:
		case PRIVORASocietyTaskType.Card_Step:
		case PRIVORASocietyTaskType.Card_Exp:
		case PRIVORASocietyTaskType.Arena_Goal:
		case PRIVORASocietyTaskType.Arena_Add:
			// These types show only taskParameter1 as a target, with no current progress.
			Num_.text = string.Format("目标：{0}", stask.societyTaskRule.taskParameter1);
			break;
		case PRIVORASocietyTaskType.PVE_S_Goal:
		case PRIVORASocietyTaskType.PVE_Add_Goal:
			// Shows both taskParameter1 and taskParameter2 in one label.
			Num_.text = string.Format("世巡赛关卡：{0} 目标：{1}", stask.societyTaskRule.taskParameter1, stask.societyTaskRule.taskParameter2);
			break;
		default:
			// Task types not listed above hide the count label.
			Num_.gameObject.SetActive(value: false);
			break;
		}
        // Old reward icons are removed first so repeated selections do not stack icons; the
        // society list below follows the same pattern.
        personRewardContentTrans_.PRIVORARemoveAllChildren();
        {
            int rewardCount = stask.societyTaskRule.groupItems.Length;
            for (int i = 0; i < rewardCount; i++)
            {
                PRIVORADisplayNoBgItem cMP = CMM.current.ui.show<PRIVORADisplayNoBgItem>("Prefabs/Common/", personRewardContentTrans_);
                cMP.loadData(stask.societyTaskRule.groupItems[i], true, false);
                cMP.Changecount();
            }
        }
        societyRewardContentTrans_.PRIVORARemoveAllChildren();

        {
            int societyRewardCount = stask.societyTaskRule.societyGroupItems.Length;
            for (int j = 0; j < societyRewardCount; j++)
            {
                PRIVORADisplayNoBgItem cMP2 = CMM.current.ui.show<PRIVORADisplayNoBgItem>("Prefabs/Common/", societyRewardContentTrans_);
                cMP2.loadData(stask.societyTaskRule.societyGroupItems[j], true, false);
                cMP2.Changecount();
            }
        }
	}

	private void ItemClick()
	{
		// Uses the type and id parsed by the last item-type task.
		CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(itemType, itemId);
	}
}
