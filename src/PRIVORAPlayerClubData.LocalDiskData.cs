using System;
using System.Collections.Generic;
using UniLinq;
using Object = UnityEngine.Object;
using IFix.Core;

public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
	public PRIVORAAsyncTaskDaily[] getSortedTaskDailysAward()
	{
		List<PRIVORAAsyncTaskDaily> list = new List<PRIVORAAsyncTaskDaily>();
		// Task 100 goes first only while uncompleted; once completed it falls into the general
		// completed group. States other than Uncompleted, Completed and Rewarded land in no group
		// and are dropped.
		PRIVORAAsyncTaskDaily[] arr1 = taskDailysAward.Where(a => a.taskId == 100 && a.state == PRIVORATaskDailyState.Uncompleted).ToArray(); 
		PRIVORAAsyncTaskDaily[] arr2 = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Completed).ToArray();
		PRIVORAAsyncTaskDaily[] arr3 = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Uncompleted && !(a.taskId == 100)).ToArray();
		PRIVORAAsyncTaskDaily[] arr4 = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Rewarded).ToArray(); 
		
		// Array.Sort is not stable, so only the comparer that runs last decides the final order of
		// each group; ties under it may come out in any order.
		Array.Sort(arr2, new PRIVORATaskDailyOrderComparer());
		Array.Sort(arr2, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(arr3, new PRIVORATaskDailyOrderComparer());
		Array.Sort(arr3, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(arr4, new PRIVORATaskDailyOrderComparer());
		Array.Sort(arr4, new PRIVORATaskDailyOrderComparerById());
		list.AddRange(arr1);
		list.AddRange(arr2);
		list.AddRange(arr3);
		list.AddRange(arr4);
		return list.ToArray();
	}

	public PRIVORAAsyncTaskDaily[] getSortedTaskDailys()
	{
		List<PRIVORAAsyncTaskDaily> list = new List<PRIVORAAsyncTaskDaily>();


		PRIVORAAsyncTaskDaily[] limitWeekPackageTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.limitWeekPackage && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] monthCardTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.MonthCard && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] dayRankTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] cityMatchSignUpTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] completeSingleTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		// Rewarded tasks are left out of every group, so this method never returns them; each task
		// must have a non-null taskDailyTabs or the filters throw.
		PRIVORAAsyncTaskDaily[] arr1 = taskDailys.Where(a => a.state == PRIVORATaskDailyState.Completed && a.state != PRIVORATaskDailyState.Rewarded && a.taskDailyTabs.reachType != PRIVORATaskDailyType.limitWeekPackage && a.taskDailyTabs.reachType != PRIVORATaskDailyType.MonthCard && a.taskDailyTabs.reachType != PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH  && a.taskDailyTabs.reachType != PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE)).ToArray();
		PRIVORAAsyncTaskDaily[] arr2 = taskDailys.Where(a => a.state != PRIVORATaskDailyState.Completed && a.state != PRIVORATaskDailyState.Rewarded && a.taskDailyTabs.reachType != PRIVORATaskDailyType.limitWeekPackage && a.taskDailyTabs.reachType != PRIVORATaskDailyType.MonthCard && a.taskDailyTabs.reachType != PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH && a.taskDailyTabs.reachType != PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE)).ToArray();

		Array.Sort(limitWeekPackageTaskDailys, new PRIVORATaskDailyOrderComparer());
		Array.Sort(limitWeekPackageTaskDailys, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(monthCardTaskDailys, new PRIVORATaskDailyOrderComparer());
		Array.Sort(monthCardTaskDailys, new PRIVORATaskDailyOrderComparerById());

		// Groups are shown in this fixed order: limitWeekPackage, MonthCard, daily rank match,
		// city match sign-up, complete single, then other completed tasks, then other unfinished
		// ones. Only the first two groups are sorted; the rest keep the order they have in
		// taskDailys.
		list.AddRange(limitWeekPackageTaskDailys);
		list.AddRange(monthCardTaskDailys);
		list.AddRange(dayRankTaskDailys);
		list.AddRange(cityMatchSignUpTaskDailys);
		list.AddRange(completeSingleTaskDailys);
		list.AddRange(arr1);
		list.AddRange(arr2);
		return list.ToArray();
	}

	public PRIVORAAsyncTaskMain[] getSortedTaskMain()
	{
		List<PRIVORAAsyncTaskMain> list = new List<PRIVORAAsyncTaskMain>();
		PRIVORAAsyncTaskMain[] arr1 = taskMains.Where(a => a.state == PRIVORATaskMainState.Completed).ToArray();
		PRIVORAAsyncTaskMain[] arr2 = taskMains.Where(a => !(a.state == PRIVORATaskMainState.Completed)).ToArray();
		Array.Sort(arr1, new PRIVORATaskMainOrderComparer());
		Array.Sort(arr1, new PRIVORATaskMainOrderComparerById());
		list.AddRange(arr1);
		list.AddRange(arr2);
		return list.ToArray();
	}

	public void saveTaskMain()
	{
		// Reads the club from DFCGM.current rather than this instance, so the ids saved are those
		// of the global club.
		PRIVORAAsyncTaskMain[] sortedTaskMain = DFCGM.current.PRIVORAPlayerClub.getSortedTaskMain();
		// The disk entry is per channel, area and account, so each login keeps its own seen lists.
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			// When nothing is on disk yet, every current task id is stored as comma-separated
			// text, for example "12,15,20".
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < sortedTaskMain.Length; i++)
			{
				PRIVORAAsyncTaskMain asyncTaskMain = sortedTaskMain[i];
				if (diskData.newTaskMains == "")
				{
					diskData.newTaskMains = asyncTaskMain.taskId.ToString();
				}
				else
				{
					diskData.newTaskMains = diskData.newTaskMains + "," + asyncTaskMain.taskId.ToString();
				}
			}
			diskData.saveResponse(key);
			return;
		}


		if (diskData.newTaskMains == "")
		{
			for (int i = 0; i < sortedTaskMain.Length; i++)
			{
				PRIVORAAsyncTaskMain asyncTaskMain2 = sortedTaskMain[i];
				if (diskData.newTaskMains == "")
				{
					diskData.newTaskMains = asyncTaskMain2.taskId.ToString();
				}
				else
				{
					diskData.newTaskMains = diskData.newTaskMains + "," + asyncTaskMain2.taskId.ToString();
				}
			}
		}
		else
		{
			
			// Ids already stored are kept and only unseen ones are appended, so the list only
			// grows. For example, "3,5" with tasks 5 and 7 becomes "3,5,7". Matching is done on
			// the decimal text of the id.
			string[] array = diskData.newTaskMains.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskMain.Length; j++)
			{
				PRIVORAAsyncTaskMain asyncTaskMain3 = sortedTaskMain[j];
				bool flag = false;
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k].Equals(asyncTaskMain3.taskId.ToString()))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					diskData.newTaskMains = diskData.newTaskMains + "," + asyncTaskMain3.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	public void saveTaskDailyAward()
	{
		PRIVORAAsyncTaskDaily[] sortedTaskDailysAward = DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailysAward();
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < sortedTaskDailysAward.Length; i++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily = sortedTaskDailysAward[i];
				if (diskData.newTaskRewardDailys == "")
				{
					diskData.newTaskRewardDailys = asyncTaskDaily.taskId.ToString();
				}
				else
				{
					diskData.newTaskRewardDailys = diskData.newTaskRewardDailys + "," + asyncTaskDaily.taskId.ToString();
				}
			}
			diskData.saveResponse(key);
			return;
		}
		if (diskData.newTaskRewardDailys == "")
		{
			for (int i = 0; i < sortedTaskDailysAward.Length; i++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily2 = sortedTaskDailysAward[i];
				if (diskData.newTaskRewardDailys == "")
				{
					diskData.newTaskRewardDailys = asyncTaskDaily2.taskId.ToString();
				}
				else
				{
					diskData.newTaskRewardDailys = diskData.newTaskRewardDailys + "," + asyncTaskDaily2.taskId.ToString();
				}
			}
		}
		else
		{
			string[] array = diskData.newTaskRewardDailys.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskDailysAward.Length; j++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily3 = sortedTaskDailysAward[j];
				bool flag = false;
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k].Equals(asyncTaskDaily3.taskId.ToString()))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					diskData.newTaskRewardDailys = diskData.newTaskRewardDailys + "," + asyncTaskDaily3.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	public void saveTaskDaily()
	{
		PRIVORAAsyncTaskDaily[] sortedTaskDailys = DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailys();
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < sortedTaskDailys.Length; i++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily = sortedTaskDailys[i];
				if (diskData.newTaskDailys == "")
				{
					diskData.newTaskDailys = asyncTaskDaily.taskId.ToString();
				}
				else
				{
					diskData.newTaskDailys = diskData.newTaskDailys + "," + asyncTaskDaily.taskId.ToString();
				}
			}
			diskData.saveResponse(key);
			return;
		}
		if (diskData.newTaskDailys == "")
		{
			for (int i = 0; i < sortedTaskDailys.Length; i++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily2 = sortedTaskDailys[i];
				if (diskData.newTaskDailys == "")
				{
					diskData.newTaskDailys = asyncTaskDaily2.taskId.ToString();
				}
				else
				{
					diskData.newTaskDailys = diskData.newTaskDailys + "," + asyncTaskDaily2.taskId.ToString();
				}
			}
		}
		else
		{
			string[] array = diskData.newTaskDailys.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskDailys.Length; j++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily3 = sortedTaskDailys[j];
				bool flag = false;
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k].Equals(asyncTaskDaily3.taskId.ToString()))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					diskData.newTaskDailys = diskData.newTaskDailys + "," + asyncTaskDaily3.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	public void SaveCoachNewState()
	{
		
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
		}

		if (diskData.newCoachs != "")
        {
			// The coach list is rebuilt from scratch, so coaches no longer in coachs are removed
			// from it. An empty coachs array stores an empty string.
			diskData.newCoachs = "";
		}

		for (int i = 0; i < this.coachs.Length; i++)
		{
			PRIVORACoach coach = this.coachs[i];
			if (diskData.newCoachs == "")
			{
				diskData.newCoachs = coach.id.ToString();
			}
			else
			{
				diskData.newCoachs = diskData.newCoachs + "," + coach.id.ToString();
			}
		}
		diskData.saveResponse(key);
	}

	public void RefreshCoachNewState()
	{
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		// With no saved list, the isNew flags are left as they are, so no coach is marked new
		// before SaveCoachNewState has run once. This method only reads the disk and never writes
		// to it.
		if (diskData != null && diskData.newCoachs != "")
		{
			string[] array = diskData.newCoachs.Split(new char[] { ',' });
		
			for (int i = 0; i < this.coachs.Length; i++)
			{
				PRIVORACoach coach = this.coachs[i];
				bool flag = false;
				for (int j = 0; j < array.Length; j++)
				{
					if (array[j].Equals(coach.id.ToString()))
					{
						flag = true;
						break;
					}
				}
				// A coach counts as new when its id is not in the saved list.
				coach.isNew = !flag;
			}
		}
	}

	public void initSecretaryClothsLocal()
	{
		int[] cloths = DFCGM.current.PRIVORAPlayerClub.secretaryCloths;
		PRIVORASecretaryFashionCloth[] secretaryFashionCloths = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths;
		int[] cloths2 = DFCGM.current.PRIVORAPlayerClub.cloths;
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
		    diskData = new PRIVORAUserLocalDiskData();
            for (int i = 0; i < cloths.Length; i++)
			{
				int num = cloths[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = num.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + num.ToString();
				}
			}

			if (secretaryFashionCloths != null)
			{
				for (int i = 0; i < secretaryFashionCloths.Length; i++)
				{
					int num = secretaryFashionCloths[i].id;
					if (diskData.localSecretaryFashionCloths == "")
					{
						diskData.localSecretaryFashionCloths = num.ToString();
					}
					else
					{
						diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + num.ToString();
					}
				}
			}

			for (int i = 0; i < cloths2.Length; i++)
			{
				int num = cloths2[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = num.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + num.ToString();
				}
			}

			diskData.saveResponse(key);
			return;
	    }

		// Each list is filled only while it is still empty. Existing lists are never merged here,
		// unlike in saveSecretaryClothsToLocal. secretaryFashionCloths may be null; the other two
		// arrays must not be.
		if (diskData.localSecretaryCloths == "")
		{
			for (int i = 0; i < cloths.Length; i++)
			{
				int num2 = cloths[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = num2.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + num2.ToString();
				}
			}
		}

		if (diskData.localSecretaryFashionCloths == "" && secretaryFashionCloths != null)
		{
			for (int i = 0; i < secretaryFashionCloths.Length; i++)
			{
				int num3 = secretaryFashionCloths[i].id;
				if (diskData.localSecretaryFashionCloths == "")
				{
					diskData.localSecretaryFashionCloths = num3.ToString();
				}
				else
				{
					diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + num3.ToString();
				}
			}
		}

		if (diskData.localSecretaryBoyCloths == "")
		{
			for (int i = 0; i < cloths2.Length; i++)
			{
				int num4 = cloths2[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = num4.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + num4.ToString();
				}
			}
		}
		diskData.saveResponse(key);
		return;
	}

	public void saveSecretaryClothsToLocal()
	{
		int[] cloths = DFCGM.current.PRIVORAPlayerClub.secretaryCloths;
		PRIVORASecretaryFashionCloth[] secretaryFashionCloths = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths;
		int[] cloths2 = DFCGM.current.PRIVORAPlayerClub.cloths;
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < cloths.Length; i++)
			{
				int num = cloths[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = num.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + num.ToString();
				}
			}

			if (secretaryFashionCloths != null)
			{
				for (int i = 0; i < secretaryFashionCloths.Length; i++)
				{
					int num = secretaryFashionCloths[i].id;
					if (diskData.localSecretaryFashionCloths == "")
					{
						diskData.localSecretaryFashionCloths = num.ToString();
					}
					else
					{
						diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + num.ToString();
					}
				}
			}

			for (int i = 0; i < cloths2.Length; i++)
			{
				int num = cloths2[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = num.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + num.ToString();
				}
			}

			diskData.saveResponse(key);
			return;
		}
		if (diskData.localSecretaryCloths == "")
		{
			for (int i = 0; i < cloths.Length; i++)
			{
				int num2 = cloths[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = num2.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + num2.ToString();
				}
			}
		}
		else
		{
			// The stored ids are split before any are appended, so each owned id is checked only
			// against what was on disk.
			string[] array = diskData.localSecretaryCloths.Split(new char[] { ',' });
			for (int j = 0; j < cloths.Length; j++)
			{
				int num2 = cloths[j];
				bool flag = false;
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k].Equals(num2.ToString()))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + num2.ToString();
				}
			}
		}

		// The fashion list is replaced on every call rather than merged, so outfits that are gone
		// drop out. The plain and boy lists only gain new ids.
		diskData.localSecretaryFashionCloths = "";

		if (secretaryFashionCloths != null)
		{
			for (int i = 0; i < secretaryFashionCloths.Length; i++)
			{
				PRIVORASecretaryFashionCloth fashionCloth = secretaryFashionCloths[i];
				if (diskData.localSecretaryFashionCloths == "")
				{
					diskData.localSecretaryFashionCloths = fashionCloth.id.ToString();
				}
				else
				{
					diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + fashionCloth.id.ToString();
				}
			}
		}

		if (diskData.localSecretaryBoyCloths == "")
		{
			for (int j = 0; j < cloths2.Length; j++)
			{
				int num2 = cloths2[j];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = num2.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + num2.ToString();
				}
			}

		}
		else
		{
			string[] array = diskData.localSecretaryBoyCloths.Split(new char[] { ',' });
			for (int j = 0; j < cloths2.Length; j++)
			{
				int num2 = cloths2[j];
				bool flag = false;
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k].Equals(num2.ToString()))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + num2.ToString();
				}
			}
		}
		diskData.saveResponse(key);
		return;
	}

	public void saveNewCard(PRIVORACard[] allCards, PRIVORACardPostionMini cardPostionMini , bool isAll)
	{
		PRIVORACard[] array = allCards;
		// When isAll is false, only cards whose first position maps to cardPostionMini through
		// mini() are cleared. Only the in-memory flag changes.
		if (!isAll)
		{
			array = (from a in allCards
					 where a.footballerPosition1.mini() == cardPostionMini
					 select a).ToArray<PRIVORACard>();
		}
		for (int i = 0; i < array.Length; i++)
		{
			array[i].isNew = 0;
		}
	}


	public PRIVORACard[] getSortedChallengeCards()
	{
		// Sorts curChallengeCards in place, so the field keeps the new order. The caller gets a
		// separate copy, and a null field throws.
		Array.Sort(curChallengeCards, new PRIVORACurChallengeCardsOrderComparer());
		return curChallengeCards.ToArray();
	}

	public bool needSignToday()
	{
		// Compares calendar dates only. A sign at 23:59 makes this true again at 00:01 the next
		// day, and it stays false while the server date is not later than the sign date. Both
		// times must use the same time basis.
		return serverTime.Date > signTime.Date;
	}




	public bool canPay(PRIVORAClassType classType, int itemNumber)
	{
		if (classType == PRIVORAClassType.Money)
		{
			// The check is inclusive, so an exact balance can pay: 50 diamonds cover a cost of 50.
			return money >= itemNumber;
		}
		else if (classType == PRIVORAClassType.Diamond)
		{
			return diamond >= itemNumber;
		}
		else if (classType == PRIVORAClassType.PopularityNumbers)
		{
			return popularityNumbers >= itemNumber;
		}
		else if (classType == PRIVORAClassType.ExpeditionMoney)
		{
			return expedition >= itemNumber;
		}
		else if (classType == PRIVORAClassType.SocietyCount)
		{
			return societyCount >= itemNumber;
		}
		else if (classType == PRIVORAClassType.LeagueCount)
		{
			return leagueNumbers >= itemNumber;
		}
		else if( classType == PRIVORAClassType.GoldenAwardsCount)
        {
			return goldenAwardsNumber >= itemNumber;
		}
		else
        {
			// A class type not listed here can never be paid.
			return classType == PRIVORAClassType.TacticsMoney && tacticsMoneyNumber >= itemNumber;
		}
	}

    [IFix.Core.IDTagAttribute(0)]
    public void refreshBallerInfo()
    {
        // Sets a global flag and nothing else.
        PRIVORAGlobalVariable.isFinishAllBallers_ = true;
    }
}
