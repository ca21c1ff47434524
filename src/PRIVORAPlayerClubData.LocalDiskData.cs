/*
 * Orders the club's daily, award and main tasks for display, and records which task, coach and
 * secretary cloth ids are already known in a per-user disk record as comma-joined id strings.
 * Every disk method builds one key from the channel, area and account ids and loads
 * PRIVORAUserLocalDiskData from key + "_PRIVORAUserLocalDiskData", making a fresh record when the
 * load returns null. It then fills or extends one or more id lists and writes the record with
 * saveResponse(key). The task save methods take their id order from the getSorted methods through
 * DFCGM.current.PRIVORAPlayerClub rather than this instance. RefreshCoachNewState reads the coach
 * list that SaveCoachNewState writes and marks coaches whose ids are missing from it as new.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using Object = UnityEngine.Object;
using IFix.Core;

public partial class PRIVORAPlayerClubData : PRIVORATeamData, IDFCDataEventListener
{
	/// <summary>
	/// Builds the award list in four groups: uncompleted task 100, then completed, then other
	/// uncompleted, then rewarded. A task in any other state is left out. For example, with states
	/// {100 Uncompleted, 7 Rewarded, 4 Completed, 9 Uncompleted}, the result is 100, 4, 9, 7,
	/// before sorting inside each group.
	/// </summary>
	public PRIVORAAsyncTaskDaily[] getSortedTaskDailysAward()
	{
		List<PRIVORAAsyncTaskDaily> list = new List<PRIVORAAsyncTaskDaily>();
		// Only an uncompleted task 100 is pulled ahead; a completed task 100 falls into
		// completedTasks and is sorted with the others.
		PRIVORAAsyncTaskDaily[] uncompletedTask100 = taskDailysAward.Where(a => a.taskId == 100 && a.state == PRIVORATaskDailyState.Uncompleted).ToArray(); 
		PRIVORAAsyncTaskDaily[] completedTasks = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Completed).ToArray();
		PRIVORAAsyncTaskDaily[] uncompletedTasks = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Uncompleted && !(a.taskId == 100)).ToArray();
		PRIVORAAsyncTaskDaily[] rewardedTasks = taskDailysAward.Where(a => a.state == PRIVORATaskDailyState.Rewarded).ToArray(); 
		
		// Array.Sort is not stable, so the final order of each group comes from the ById comparer.
		// Ties under that comparer are not guaranteed to keep the order from the first pass.
		Array.Sort(completedTasks, new PRIVORATaskDailyOrderComparer());
		Array.Sort(completedTasks, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(uncompletedTasks, new PRIVORATaskDailyOrderComparer());
		Array.Sort(uncompletedTasks, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(rewardedTasks, new PRIVORATaskDailyOrderComparer());
		Array.Sort(rewardedTasks, new PRIVORATaskDailyOrderComparerById());
		list.AddRange(uncompletedTask100);
		list.AddRange(completedTasks);
		list.AddRange(uncompletedTasks);
		list.AddRange(rewardedTasks);
		return list.ToArray();
	}

	/// <summary>
	/// Puts the five special reach types first, in a fixed order: limit week package, month card,
	/// daily rank match, city match sign-up, complete single. Then come the other completed tasks,
	/// then the other unfinished ones. A Rewarded task matches no filter, so it never appears in
	/// the result.
	/// </summary>
	public PRIVORAAsyncTaskDaily[] getSortedTaskDailys()
	{
		List<PRIVORAAsyncTaskDaily> list = new List<PRIVORAAsyncTaskDaily>();


		PRIVORAAsyncTaskDaily[] limitWeekPackageTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.limitWeekPackage && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] monthCardTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.MonthCard && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] dayRankTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] cityMatchSignUpTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		PRIVORAAsyncTaskDaily[] completeSingleTaskDailys = taskDailys.Where(a => a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE && !(a.state == PRIVORATaskDailyState.Rewarded)).ToArray();
		// The state != Rewarded test is already implied by state == Completed; the rest of the
		// filter excludes the five special reach types.
		PRIVORAAsyncTaskDaily[] otherCompletedTaskDailys = taskDailys.Where(a => a.state == PRIVORATaskDailyState.Completed && a.state != PRIVORATaskDailyState.Rewarded && a.taskDailyTabs.reachType != PRIVORATaskDailyType.limitWeekPackage && a.taskDailyTabs.reachType != PRIVORATaskDailyType.MonthCard && a.taskDailyTabs.reachType != PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH  && a.taskDailyTabs.reachType != PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE)).ToArray();
		PRIVORAAsyncTaskDaily[] otherUnfinishedTaskDailys = taskDailys.Where(a => a.state != PRIVORATaskDailyState.Completed && a.state != PRIVORATaskDailyState.Rewarded && a.taskDailyTabs.reachType != PRIVORATaskDailyType.limitWeekPackage && a.taskDailyTabs.reachType != PRIVORATaskDailyType.MonthCard && a.taskDailyTabs.reachType != PRIVORATaskDailyType.EVERY_DAY_RANK_MATCH && a.taskDailyTabs.reachType != PRIVORATaskDailyType.CITY_MATCH_SIGN_UP && !(a.taskDailyTabs.reachType == PRIVORATaskDailyType.COMPLETE_SINGLE)).ToArray();

		// Only the limit-week-package and month-card groups are sorted. The other five groups keep
		// the order they have in taskDailys.
		Array.Sort(limitWeekPackageTaskDailys, new PRIVORATaskDailyOrderComparer());
		Array.Sort(limitWeekPackageTaskDailys, new PRIVORATaskDailyOrderComparerById());
		Array.Sort(monthCardTaskDailys, new PRIVORATaskDailyOrderComparer());
		Array.Sort(monthCardTaskDailys, new PRIVORATaskDailyOrderComparerById());

		list.AddRange(limitWeekPackageTaskDailys);
		list.AddRange(monthCardTaskDailys);
		list.AddRange(dayRankTaskDailys);
		list.AddRange(cityMatchSignUpTaskDailys);
		list.AddRange(completeSingleTaskDailys);
		list.AddRange(otherCompletedTaskDailys);
		list.AddRange(otherUnfinishedTaskDailys);
		return list.ToArray();
	}

	/// <summary>
	/// Completed main tasks come first, sorted; every other state follows in taskMains order,
	/// unsorted.
	/// </summary>
	public PRIVORAAsyncTaskMain[] getSortedTaskMain()
	{
		List<PRIVORAAsyncTaskMain> list = new List<PRIVORAAsyncTaskMain>();
		PRIVORAAsyncTaskMain[] completedTaskMains = taskMains.Where(a => a.state == PRIVORATaskMainState.Completed).ToArray();
		PRIVORAAsyncTaskMain[] unfinishedTaskMains = taskMains.Where(a => !(a.state == PRIVORATaskMainState.Completed)).ToArray();
		Array.Sort(completedTaskMains, new PRIVORATaskMainOrderComparer());
		Array.Sort(completedTaskMains, new PRIVORATaskMainOrderComparerById());
		list.AddRange(completedTaskMains);
		list.AddRange(unfinishedTaskMains);
		return list.ToArray();
	}

	/// <summary>
	/// Records every current main task id in newTaskMains. Ids are only ever added, never removed,
	/// so the string lists every main task id this account has seen.
	/// </summary>
	public void saveTaskMain()
	{
		PRIVORAAsyncTaskMain[] sortedTaskMain = DFCGM.current.PRIVORAPlayerClub.getSortedTaskMain();
		// The key is "channel_area_account". It is loaded with the "_PRIVORAUserLocalDiskData"
		// suffix but passed to saveResponse without it, so the naming on write is left to
		// saveResponse.
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		// No record on disk: build the id list from scratch in sorted order, save it, and stop.
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < sortedTaskMain.Length; i++)
			{
				PRIVORAAsyncTaskMain asyncTaskMain = sortedTaskMain[i];
				// The first id is written bare and later ones get a leading comma, so the string
				// never starts with a comma. For ids 3, 5, 7 it becomes "3,5,7".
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


		// An existing record whose list is empty is filled the same way as a new one.
		if (diskData.newTaskMains == "")
		{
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
		}
		else
		{
			
			// Merges the current ids into the stored list: existing ids keep their place and new
			// ids are appended in sorted order. For example, stored "3,5" plus current 5, 7 gives
			// "3,5,7".
			string[] savedIds = diskData.newTaskMains.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskMain.Length; j++)
			{
				PRIVORAAsyncTaskMain asyncTaskMain = sortedTaskMain[j];
				bool isSaved = false;
				for (int k = 0; k < savedIds.Length; k++)
				{
					// Ids are matched as decimal text, one whole entry at a time, so "5" does not
					// match "15". The check runs against savedIds taken before this loop, which
					// stays correct because each task id appears once per task.
					if (savedIds[k].Equals(asyncTaskMain.taskId.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				if (!isSaved)
				{
					diskData.newTaskMains = diskData.newTaskMains + "," + asyncTaskMain.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Same load, merge and save steps as saveTaskMain, applied to newTaskRewardDailys. The order
	/// comes from getSortedTaskDailysAward, so tasks in a state outside its four groups are never
	/// recorded.
	/// </summary>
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
		}
		else
		{
			// Appends award task ids not already in the stored list, keeping earlier entries
			// unchanged.
			string[] savedIds = diskData.newTaskRewardDailys.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskDailysAward.Length; j++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily = sortedTaskDailysAward[j];
				bool isSaved = false;
				for (int k = 0; k < savedIds.Length; k++)
				{
					if (savedIds[k].Equals(asyncTaskDaily.taskId.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				if (!isSaved)
				{
					diskData.newTaskRewardDailys = diskData.newTaskRewardDailys + "," + asyncTaskDaily.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Same load, merge and save steps for newTaskDailys, using getSortedTaskDailys. That method
	/// skips Rewarded tasks, so a task first seen while already rewarded is not recorded here.
	/// </summary>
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
		}
		else
		{
			// Appends daily task ids that are missing from the stored list; ids from tasks that no
			// longer exist stay in the string.
			string[] savedIds = diskData.newTaskDailys.Split(new char[] { ',' });
			for (int j = 0; j < sortedTaskDailys.Length; j++)
			{
				PRIVORAAsyncTaskDaily asyncTaskDaily = sortedTaskDailys[j];
				bool isSaved = false;
				for (int k = 0; k < savedIds.Length; k++)
				{
					if (savedIds[k].Equals(asyncTaskDaily.taskId.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				if (!isSaved)
				{
					diskData.newTaskDailys = diskData.newTaskDailys + "," + asyncTaskDaily.taskId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Unlike the task lists, newCoachs is rebuilt rather than merged. After this call it holds
	/// exactly the ids in this.coachs, in array order.
	/// </summary>
	public void SaveCoachNewState()
	{
		
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
		}

		// Clearing first means the loop below starts a fresh string instead of extending the old
		// one.
		if (diskData.newCoachs != "")
        {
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
		// A missing record is created and saved here too, even when coachs is empty, which leaves
		// newCoachs empty.
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Sets isNew on each coach from the stored list. If there is no record or newCoachs is empty,
	/// no isNew flag is changed, so coaches keep whatever value they already had.
	/// </summary>
	public void RefreshCoachNewState()
	{
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData != null && diskData.newCoachs != "")
		{
			string[] savedIds = diskData.newCoachs.Split(new char[] { ',' });
		
			for (int i = 0; i < this.coachs.Length; i++)
			{
				PRIVORACoach coach = this.coachs[i];
				bool isSaved = false;
				for (int j = 0; j < savedIds.Length; j++)
				{
					// With a stored "2,8" and coaches 2, 5, 8, only coach 5 gets isNew = true, and
					// coaches 2 and 8 get false.
					if (savedIds[j].Equals(coach.id.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				coach.isNew = !isSaved;
			}
		}
	}

	/// <summary>
	/// Fills each of the three secretary cloth lists only when it is empty; a list that already has
	/// ids is left as it is. The record is saved at the end even when nothing changed.
	/// </summary>
	public void initSecretaryClothsLocal()
	{
		int[] plainClothIds = DFCGM.current.PRIVORAPlayerClub.secretaryCloths;
		PRIVORASecretaryFashionCloth[] secretaryFashionCloths = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths;
		int[] boyClothIds = DFCGM.current.PRIVORAPlayerClub.cloths;
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
		    diskData = new PRIVORAUserLocalDiskData();
            for (int i = 0; i < plainClothIds.Length; i++)
			{
				int plainClothId = plainClothIds[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = plainClothId.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + plainClothId.ToString();
				}
			}

			// Fashion cloths may be null, and then their list stays empty. The plain and boy cloth
			// arrays are read without a null check.
			if (secretaryFashionCloths != null)
			{
				for (int i = 0; i < secretaryFashionCloths.Length; i++)
				{
					int fashionClothId = secretaryFashionCloths[i].id;
					if (diskData.localSecretaryFashionCloths == "")
					{
						diskData.localSecretaryFashionCloths = fashionClothId.ToString();
					}
					else
					{
						diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + fashionClothId.ToString();
					}
				}
			}

			for (int i = 0; i < boyClothIds.Length; i++)
			{
				int boyClothId = boyClothIds[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = boyClothId.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + boyClothId.ToString();
				}
			}

			diskData.saveResponse(key);
			return;
	    }

		// An existing record only gets a list filled here if that list is still empty, so ids
		// added later are handled by saveSecretaryClothsToLocal, not by this method.
		if (diskData.localSecretaryCloths == "")
		{
			for (int i = 0; i < plainClothIds.Length; i++)
			{
				int plainClothId = plainClothIds[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = plainClothId.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + plainClothId.ToString();
				}
			}
		}

		if (diskData.localSecretaryFashionCloths == "" && secretaryFashionCloths != null)
		{
			for (int i = 0; i < secretaryFashionCloths.Length; i++)
			{
				int fashionClothId = secretaryFashionCloths[i].id;
				if (diskData.localSecretaryFashionCloths == "")
				{
					diskData.localSecretaryFashionCloths = fashionClothId.ToString();
				}
				else
				{
					diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + fashionClothId.ToString();
				}
			}
		}

		if (diskData.localSecretaryBoyCloths == "")
		{
			for (int i = 0; i < boyClothIds.Length; i++)
			{
				int boyClothId = boyClothIds[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = boyClothId.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + boyClothId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
		return;
	}

	/// <summary>
	/// Updates the local cloth lists with the current ids. Plain and boy cloth ids are merged and
	/// only ever grow, while the fashion cloth list is replaced each time to mirror the current
	/// fashion cloths.
	/// </summary>
	public void saveSecretaryClothsToLocal()
	{
		int[] plainClothIds = DFCGM.current.PRIVORAPlayerClub.secretaryCloths;
		PRIVORASecretaryFashionCloth[] secretaryFashionCloths = DFCGM.current.PRIVORAPlayerClub.secretaryFashionCloths;
		int[] boyClothIds = DFCGM.current.PRIVORAPlayerClub.cloths;
		string key = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
		PRIVORAUserLocalDiskData diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData>(key + "_PRIVORAUserLocalDiskData");
		if (diskData == null)
		{
			diskData = new PRIVORAUserLocalDiskData();
			for (int i = 0; i < plainClothIds.Length; i++)
			{
				int plainClothId = plainClothIds[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = plainClothId.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + plainClothId.ToString();
				}
			}

			if (secretaryFashionCloths != null)
			{
				for (int i = 0; i < secretaryFashionCloths.Length; i++)
				{
					int fashionClothId = secretaryFashionCloths[i].id;
					if (diskData.localSecretaryFashionCloths == "")
					{
						diskData.localSecretaryFashionCloths = fashionClothId.ToString();
					}
					else
					{
						diskData.localSecretaryFashionCloths = diskData.localSecretaryFashionCloths + "," + fashionClothId.ToString();
					}
				}
			}

			for (int i = 0; i < boyClothIds.Length; i++)
			{
				int boyClothId = boyClothIds[i];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = boyClothId.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + boyClothId.ToString();
				}
			}

			diskData.saveResponse(key);
			return;
		}
		if (diskData.localSecretaryCloths == "")
		{
			for (int i = 0; i < plainClothIds.Length; i++)
			{
				int plainClothId = plainClothIds[i];
				if (diskData.localSecretaryCloths == "")
				{
					diskData.localSecretaryCloths = plainClothId.ToString();
				}
				else
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + plainClothId.ToString();
				}
			}
		}
		else
		{
			// Appends plain cloth ids missing from the stored list. For example, stored "1,4" plus
			// current 4, 6 gives "1,4,6".
			string[] savedIds = diskData.localSecretaryCloths.Split(new char[] { ',' });
			for (int j = 0; j < plainClothIds.Length; j++)
			{
				int plainClothId = plainClothIds[j];
				bool isSaved = false;
				for (int k = 0; k < savedIds.Length; k++)
				{
					if (savedIds[k].Equals(plainClothId.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				if (!isSaved)
				{
					diskData.localSecretaryCloths = diskData.localSecretaryCloths + "," + plainClothId.ToString();
				}
			}
		}

		// The fashion list is reset before it is rebuilt, so a fashion cloth that is no longer
		// present drops out of the saved string.
		diskData.localSecretaryFashionCloths = "";

		// When secretaryFashionCloths is null the fashion list is saved as empty.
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
			for (int j = 0; j < boyClothIds.Length; j++)
			{
				int boyClothId = boyClothIds[j];
				if (diskData.localSecretaryBoyCloths == "")
				{
					diskData.localSecretaryBoyCloths = boyClothId.ToString();
				}
				else
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + boyClothId.ToString();
				}
			}

		}
		else
		{
			// Boy cloth ids are merged the same way as plain ones: stored entries are kept and
			// only missing ids are appended.
			string[] savedIds = diskData.localSecretaryBoyCloths.Split(new char[] { ',' });
			for (int j = 0; j < boyClothIds.Length; j++)
			{
				int boyClothId = boyClothIds[j];
				bool isSaved = false;
				for (int k = 0; k < savedIds.Length; k++)
				{
					if (savedIds[k].Equals(boyClothId.ToString()))
					{
						isSaved = true;
						break;
					}
				}
				if (!isSaved)
				{
					diskData.localSecretaryBoyCloths = diskData.localSecretaryBoyCloths + "," + boyClothId.ToString();
				}
			}
		}
		diskData.saveResponse(key);
		return;
	}

	/// <summary>
	/// Resets isNew to 0 on the chosen cards in memory only; nothing is read from or written to
	/// disk. When isAll is false, only cards whose footballerPosition1.mini() equals
	/// cardPostionMini are changed.
	/// </summary>
	public void saveNewCard(PRIVORACard[] allCards, PRIVORACardPostionMini cardPostionMini , bool isAll)
	{
		PRIVORACard[] targetCards = allCards;
		if (!isAll)
		{
			targetCards = (from a in allCards
					 where a.footballerPosition1.mini() == cardPostionMini
					 select a).ToArray<PRIVORACard>();
		}
		for (int i = 0; i < targetCards.Length; i++)
		{
			targetCards[i].isNew = 0;
		}
	}


	/// <summary>
	/// Sorts the curChallengeCards field in place, so the field itself is reordered, and returns a
	/// separate array copied from it.
	/// </summary>
	public PRIVORACard[] getSortedChallengeCards()
	{
		Array.Sort(curChallengeCards, new PRIVORACurChallengeCardsOrderComparer());
		return curChallengeCards.ToArray();
	}

	/// <summary>
	/// Compares calendar dates only, ignoring time of day. For example, signTime at 23:59 on day 1
	/// and serverTime at 00:01 on day 2 give true, and two times on the same day give false.
	/// </summary>
	public bool needSignToday()
	{
		return serverTime.Date > signTime.Date;
	}




	/// <summary>
	/// Checks the balance that matches classType against itemNumber. A balance equal to the cost
	/// counts as payable, so diamond 50 with itemNumber 50 gives true. Any class type not listed,
	/// including one other than TacticsMoney in the last branch, returns false.
	/// </summary>
	public bool canPay(PRIVORAClassType classType, int itemNumber)
	{
		if (classType == PRIVORAClassType.Money)
		{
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
			return classType == PRIVORAClassType.TacticsMoney && tacticsMoneyNumber >= itemNumber;
		}
	}

    /// <summary>
    /// Sets only the shared static flag isFinishAllBallers_ to true; no state of this instance is
    /// touched.
    /// </summary>
    [IFix.Core.IDTagAttribute(0)]
    public void refreshBallerInfo()
    {
        PRIVORAGlobalVariable.isFinishAllBallers_ = true;
    }
}
