/*
 * Guild member row that adds a manage button and an online or offline label to
 * PRIVORAGuildMemberItem; ManageClick stores the member on the enclosing PRIVORAGuildInfoBoard and
 * opens a PRIVORAGuildCheekTip under it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildMemberViewItem : PRIVORAGuildMemberItem
{
	[SerializeField]
	protected Button buttonManage_;
	[SerializeField]
	protected Text offlineTime_;


	private void Start()
	{
		buttonManage_.onClick.AddListener(ManageClick);
	}
	
	public void loadData(PRIVORASocietyClub societyClub)
	{
		
		base.loadData(societyClub, 0);
		bool isManager = DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3;
		// A lower privilege id outranks a higher one: viewer 1 and member 2 gives true, while
		// equal ids give false.
		bool bird = (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < (int)societyClub_.societyPrivilegeId);
		// True when the row is not under a PRIVORAGuildInfoBoard; then neither the button nor the time
		// is shown, and ManageClick relies on that board existing.
		bool isGuildCheck = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform) == null;
		

		buttonManage_.gameObject.SetActive(isManager && bird && !isGuildCheck);
		//显示离线时间
		if (isManager && !isGuildCheck)
		{
			// When serverCurrentTime equals this fixed value, the label keeps whatever text it
			// already had.
			if (DFCGM.current.PRIVORAPlayerClub.serverCurrentTime != new DateTime(2010, 1, 1, 1, 1, 1))
			{
				if (societyClub.isOnline)
				{
					offlineTime_.text = DFCI.DFClocalize("在线");
				}
				else
				{
					offlineTime_.text = DFCGM.current.PRIVORAPlayerClub.GetOffLineTime(societyClub.exitGameTime);
				}
				offlineTime_.color = offlineTime_.text.Equals("在线") ? Color.white : Color.grey;
			}
		}
		else
		{
			offlineTime_.text = "";
		}
	}

	protected void ManageClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		// Looked up again at click time; loadData shows the button only when this board exists.
		guildInfoBoard_ = UIDFCExtend.PRIVORAFindInParents<PRIVORAGuildInfoBoard>(transform);
		guildInfoBoard_.selGuilMember = societyClub_;
		CMM.current.ui.show<PRIVORAGuildCheekTip>("Prefabs/UI/Guild/", guildInfoBoard_.gameObject.transform).loadData(societyClub_);
	}

	

}
