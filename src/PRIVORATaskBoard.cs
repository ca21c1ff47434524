/*
 * Runs a task panel with three tabs (daily, main and a seven-day newcomer list), chosen through
 * the shared flagOfTask value: 0 is daily, 1 is main and 2 is newcomer. Each tab load starts a
 * coroutine that syncs a server wrapper and copies it to memory. It then marks tasks as new by
 * comparing them with ids saved on local disk, and passes a sorted task array to a reload
 * coroutine. That coroutine clears both content containers and spawns one item prefab per frame.
 * Every reload entry point stops both stored coroutine handles before starting its own, so one
 * list builds at a time. The panel also refreshes its red dots from player club state and offers
 * jumps to the guild, qualifying and practice boards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IFix;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LitJson;
using UniLinq;

public class PRIVORATaskBoard : PRIVORATabs, IDFCRedPoint
{
	[SerializeField]
	protected RectTransform contentTrans_;
	[SerializeField]
	protected ScrollRect scrollRect_;
	[SerializeField]
	protected GameObject taskDailyRedPoint_;
	[SerializeField]
	protected GameObject taskMainRedPoint_;
	[SerializeField]
	protected GameObject taskDailyAwardRedPoint_;
	[SerializeField]
	protected GameObject leftImageButtons_;
	[SerializeField]
	protected GameObject rightBoard_;
	[SerializeField]
	protected Text noMoreTaskDailyText_; //没有更过日常任务的提示
	[SerializeField]
	protected Text noMoreTaskDailyAwardText_; //没有更过新手任务的提示
	[SerializeField]
	protected Text noMoreTaskMainText_; //没有更过主线任务的提示
	[SerializeField]
	protected GameObject mainBtnSelect_; //主线任务选中
	[SerializeField]
	protected GameObject dailyBtnSelect_; //日常任务选中
	[SerializeField]
	protected GameObject dailyAwardBtnSelect_; //新手任务选中
	[SerializeField]
	protected GameObject dailtyAwardBtn_; //新手任务按钮
	[SerializeField]
	protected RectTransform awardContentTrans_;
	[SerializeField]
	protected PRIVORATaskDailyAward taskDailyAwardBoard_;
	[SerializeField]
	protected GameObject scrollPanel_;
	[SerializeField]
	protected GameObject scrollPanelAward_;
    [SerializeField]
    protected Text title_;
	[SerializeField]
	protected Scrollbar scrollBar_;
	[SerializeField]
	protected Scrollbar awardScrollBar_;

    /// <summary>
    /// The last synced wrappers. The daily and newcomer loads both assign taskDailyWrapper_, so it
    /// holds whichever of them finished last.
    /// </summary>
    private PRIVORATaskDailyWrapper taskDailyWrapper_;
    private PRIVORATaskMainWrapper taskMainWrapper_;

    /// <summary>
    /// Handles of the running list builders. The daily and newcomer reloads share
    /// reloadTaskDailyIEnumerator_, and each reload entry point stops both handles first so two
    /// builders never add items to the containers on interleaved frames.
    /// </summary>
    private IEnumerator reloadTaskMainIEnumerator_;
	private IEnumerator reloadTaskDailyIEnumerator_;

	/// <summary>
	/// Only refreshTaskDialyItems sets this to both true and false. The newcomer load only sets it
	/// to true, together with scoreCount_ and taskDailyAward_.
	/// </summary>
	private bool isNewSeven_; //是否7天乐任务
	private PRIVORAAsyncTaskDailyAward[] taskDailyAward_; //7天乐奖励
	private bool isClick;
    //获得场数新手奖励
    int scoreCount_ = -99;

	/// <summary>
	/// Scrollbar positions applied at the end of each list build. Both start at 1, and OnUpdata
	/// either keeps the current values or resets them to 1.
	/// </summary>
	float lastScrollBarValue = 1f;
	float lastAwardScrollBarValue = 1f;

	/// <summary>
	/// Hides every red dot, tab selection marker, empty-list text and the newcomer award board, so
	/// nothing shows until a tab load turns the right parts back on.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		noMoreTaskDailyText_.gameObject.SetActive(false);
		noMoreTaskDailyAwardText_.gameObject.SetActive(false);
		noMoreTaskMainText_.gameObject.SetActive(false);
		taskDailyRedPoint_.gameObject.SetActive(false);
        taskDailyAwardRedPoint_.gameObject.SetActive(false);
        taskMainRedPoint_.gameObject.SetActive(false);
		mainBtnSelect_.SetActive(false);
		dailyBtnSelect_.SetActive(false);
		dailyAwardBtnSelect_.SetActive(false);
		taskDailyAwardBoard_.gameObject.SetActive(false);
	}

	/// <summary>
	/// Picks one of three guide states. Between Guide1013 and Guide1106 it shows the guide speech
	/// with ids 1102 and 1103. Between Guide1106 and Guide1108, when not waiting in a qualifying
	/// queue, it runs IEGuide. In every other case it plays the left and right entry animations.
	/// </summary>
	void Start(){
		if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1013) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)) {
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak> ("Prefabs/UI/Guide/").loadData (new int[]{ 1102, 1103 }); 
		} else if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106) 
			&& !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1108) && !DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
			StartCoroutine (IEGuide ());
		} else {
			leftImageButtons_.transform.PRIVORAPlayLeftAnimator();
			rightBoard_.transform.PRIVORAPlayRightAnimator();
		}

	}

	/// <summary>
	/// Syncs the non-forced guide ids "1107,1108" to the server and stops silently on a server
	/// error. Only after a successful sync does it store the result and send guide task 1108.
	/// </summary>
	IEnumerator IEGuide(){
		PRIVORAGuideNotForceWrapper wrapper = new PRIVORAGuideNotForceWrapper ();
		wrapper.guideIds = "1107,1108";
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();
		DFCGM.current.SendGuideTaskId (1108);
	}

	/// <summary>
	/// Reloads on every enable, so reopening the panel always fetches fresh server data before any
	/// tab is shown.
	/// </summary>
	private void OnEnable(){ 
		LoadAllTaskData (); 
	}

	private void LoadAllTaskData()
	{
		StartCoroutine(IELoadAllTaskData());
	}

	/// <summary>
	/// Resets flagOfTask to 0, syncs the daily wrapper, then opens the newcomer tab when isNewSeven
	/// is 1 and the daily tab otherwise. On a server error the flag stays 0 and no list is built.
	/// </summary>
	IEnumerator IELoadAllTaskData(){
		DFCGM.current.PRIVORAPlayerClub.flagOfTask = 0;

		PRIVORATaskDailyWrapper wrapper = new PRIVORATaskDailyWrapper();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		if (wrapper.isNewSeven == 1) {
			DFCGM.current.PRIVORAPlayerClub.flagOfTask = 2;
		} else {
			DFCGM.current.PRIVORAPlayerClub.flagOfTask = 0;
		}

		// The flag was assigned just above without a yield in between, so only the 0 and 2
		// branches can be taken here. lastSelectedBtn_ is pointed at the tab index matching the
		// list being loaded (1 daily, 0 main, 2 newcomer).
		if (DFCGM.current.PRIVORAPlayerClub.flagOfTask == 0) {
			getTaskDailyData ();
			lastSelectedBtn_ = tabButtons_ [1];
		} else if (DFCGM.current.PRIVORAPlayerClub.flagOfTask == 1) {
			getTaskMainData ();
			lastSelectedBtn_ = tabButtons_ [0];
		} else if (DFCGM.current.PRIVORAPlayerClub.flagOfTask == 2) {
			getTaskDailyAwardData();
			lastSelectedBtn_ = tabButtons_ [2];
		}
	}

	/// <summary>
	/// Marks each main task as new when its id is missing from the comma-separated list saved on
	/// disk. For example, a saved "3,5" makes task 4 new and task 5 not new. When there is no disk
	/// data or the saved list is empty, the isNew flags are left unchanged.
	/// </summary>
	void RefreshNewMainTaskState(PRIVORAAsyncTaskMain[] asyncTaskMains){ 
		
		// The disk record is keyed per channel, area and account, in the form
		// channelId_areaId_accountId_PRIVORAUserLocalDiskData.
		PRIVORAUserLocalDiskData localDiskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData> (string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORAUserLocalDiskData");
		if (localDiskData != null && localDiskData.newTaskMains != "") {
			string[] ids = localDiskData.newTaskMains.Split(',');
			for (int i = 0; i < asyncTaskMains.Length; i++) {
				PRIVORAAsyncTaskMain tm = asyncTaskMains [i];
				bool isExit = false;
				for (int j = 0; j < ids.Length; j++) {
					if (ids [j].Equals (tm.taskId.ToString())) {
						isExit = true;
						break;
					}
				}
				tm.taskMainTabs.isNew = !isExit;
			}
		}

	}

	/// <summary>
	/// Works like RefreshNewMainTaskState, but reads the saved newTaskDailys list. It checks ids
	/// from the sorted array and writes isNew on the entry with the same taskId in the second
	/// array.
	/// </summary>
	void RefreshNewDailyTaskState(PRIVORAAsyncTaskDaily[] asyncTaskDailys, PRIVORAAsyncTaskDaily[] allAsyncTaskDailys){ 
		
		PRIVORAUserLocalDiskData localDiskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData> (string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORAUserLocalDiskData");
		if (localDiskData != null && localDiskData.newTaskDailys != "") {
			string[] ids = localDiskData.newTaskDailys.Split(',');
			for (int i = 0; i < asyncTaskDailys.Length; i++) {
				PRIVORAAsyncTaskDaily tm = asyncTaskDailys [i];
				bool isExit = false;
				for (int j = 0; j < ids.Length; j++) {
					if (ids [j].Equals (tm.taskId.ToString())) {
						isExit = true;
						break;
					}
				}
				// Looks the task up by taskId in the wrapper's full array. When no entry matches,
				// nothing is written for that task.
				PRIVORAAsyncTaskDaily tmd = allAsyncTaskDailys.FirstOrDefault(a=>a.taskId == tm.taskId);
				if(tmd != null){
					tmd.taskDailyTabs.isNew = !isExit;
				}
			}
		}

	}

	/// <summary>
	/// Same matching as RefreshNewDailyTaskState, but compares against the saved
	/// newTaskRewardDailys list used by the newcomer tab.
	/// </summary>
	void RefreshNewDailyRewardTaskState(PRIVORAAsyncTaskDaily[] asyncTaskDailys, PRIVORAAsyncTaskDaily[] allAsyncTaskDailys){ 

		PRIVORAUserLocalDiskData localDiskData = PRIVORADiskDataFactory.createFromDisk<PRIVORAUserLocalDiskData> (string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_PRIVORAUserLocalDiskData");
		if (localDiskData != null && localDiskData.newTaskRewardDailys != "") {
			string[] ids = localDiskData.newTaskRewardDailys.Split(',');
			for (int i = 0; i < asyncTaskDailys.Length; i++) {
				PRIVORAAsyncTaskDaily tm = asyncTaskDailys [i];
				bool isExit = false;
				for (int j = 0; j < ids.Length; j++) {
					if (ids [j].Equals (tm.taskId.ToString())) {
						isExit = true;
						break;
					}
				}
				PRIVORAAsyncTaskDaily tmd = allAsyncTaskDailys.FirstOrDefault(a=>a.taskId == tm.taskId);
				if(tmd != null){
					tmd.taskDailyTabs.isNew = !isExit;
				}
			}
		}

	}

	public void getTaskDailyAwardData()
	{
        title_.text = "新手";
        StartCoroutine(refreshTaskDialyAwardItems());
	}

	/// <summary>
	/// Syncs the daily wrapper, marks new newcomer tasks, and stores the score count and award
	/// array when the seven-day event is active. It then starts the newcomer list build. On a
	/// server error it stops without touching the list.
	/// </summary>
	IEnumerator refreshTaskDialyAwardItems()
	{
		PRIVORATaskDailyWrapper wrapper = new PRIVORATaskDailyWrapper();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		taskDailyWrapper_ = wrapper;
		RefreshNewDailyRewardTaskState(DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailysAward(), taskDailyWrapper_.taskDaily);

		if (taskDailyWrapper_.isNewSeven == 1) {
			isNewSeven_ = true;
			scoreCount_ = taskDailyWrapper_.scoreCount;
			taskDailyAward_ = taskDailyWrapper_.taskDailyAward;
		}
		reloadTaskDialyAward();
	}

	/// <summary>
	/// Stops both running list builders before building the newcomer list from the player club's
	/// sorted newcomer tasks.
	/// </summary>
	protected void reloadTaskDialyAward()
	{
		if(reloadTaskDailyIEnumerator_ != null){
			StopCoroutine (reloadTaskDailyIEnumerator_);
		}
		if(reloadTaskMainIEnumerator_ != null){
			StopCoroutine (reloadTaskMainIEnumerator_);
		}
		reloadTaskDailyIEnumerator_ = reloadTaskDialyAward(DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailysAward());
		StartCoroutine (reloadTaskDailyIEnumerator_);
	}

	/// <summary>
	/// A null array ends the build with the panel unchanged. An empty array shows the no-more-tasks
	/// text, but the build still goes on and clears the containers, so the empty text stays visible
	/// over an empty list.
	/// </summary>
	protected IEnumerator reloadTaskDialyAward(PRIVORAAsyncTaskDaily[] asyncTaskDailys)
	{
		if(asyncTaskDailys == null)
		{
			yield break;
		}
		if(asyncTaskDailys.Length == 0){
			noMoreTaskDailyAwardText_.gameObject.SetActive (true);
		}

		mainBtnSelect_.SetActive(false);
		dailyAwardBtnSelect_.SetActive(true);
		dailyBtnSelect_.SetActive(false);
		contentTrans_.PRIVORARemoveAllChildren();
		awardContentTrans_.PRIVORARemoveAllChildren();

		scrollPanel_.SetActive(false);
		scrollPanelAward_.SetActive(true);
		// The receive red point state is changed only when no task is in the Completed state. The
		// new red point state is always changed, and ShowRedPoint then reads both back.
		if (asyncTaskDailys.FirstOrDefault (a => a.state == PRIVORATaskDailyState.Completed) == null) {
			DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskLimitRecive);
		}
		DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskLimitNew);
		ShowRedPoint ();

        // One item per frame: each WaitForEndOfFrame spreads the prefab spawning over frames. This
        // is also why a second builder must be stopped before the next one starts.
        foreach (PRIVORAAsyncTaskDaily atd in asyncTaskDailys)
        {
            CMM.current.ui.show<PRIVORATaskDailyAwardItem>("Prefabs/UI/Task/", awardContentTrans_).loadData(atd, isNewSeven_);
            yield return new WaitForEndOfFrame();
        }


		DFCGM.current.PRIVORAPlayerClub.saveTaskDailyAward ();

		// The award board appears only in the seven-day event with at least one award entry. Its
		// scoreCount_ and awards come from the last newcomer sync in which the event was active.
		if (isNewSeven_ && taskDailyAward_.Length != 0) {
			taskDailyAwardBoard_.gameObject.SetActive (true);
			taskDailyAwardBoard_.load (scoreCount_, taskDailyAward_);
		}
		// The saved position is applied after all items exist, so it holds for the full content
		// height.
		awardScrollBar_.value = lastAwardScrollBarValue;

	}

	public void getTaskDailyData()
	{
        title_.text = "日常";
        StartCoroutine(refreshTaskDialyItems());
	}

	/// <summary>
	/// Syncs the daily wrapper, marks new daily tasks, and hides the newcomer tab button and its
	/// marker when the seven-day event is off. It then starts the daily list build.
	/// </summary>
	IEnumerator refreshTaskDialyItems()
	{
		PRIVORATaskDailyWrapper wrapper = new PRIVORATaskDailyWrapper();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		taskDailyWrapper_ = wrapper;
		RefreshNewDailyTaskState(DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailys(), taskDailyWrapper_.taskDaily);

		if (taskDailyWrapper_.isNewSeven == 1) {
			isNewSeven_ = true;
		} else {
			isNewSeven_ = false;
			dailyAwardBtnSelect_.gameObject.SetActive(false);
			dailtyAwardBtn_.gameObject.SetActive (false);
		}
		reloadTaskDaily ();
	}

	protected void reloadTaskDaily()
	{
		if(reloadTaskDailyIEnumerator_ != null){
			StopCoroutine (reloadTaskDailyIEnumerator_);
		}
		if(reloadTaskMainIEnumerator_ != null){
			StopCoroutine (reloadTaskMainIEnumerator_);
		}
		reloadTaskDailyIEnumerator_ = reloadTaskDaily(DFCGM.current.PRIVORAPlayerClub.getSortedTaskDailys());
		StartCoroutine (reloadTaskDailyIEnumerator_);
	}

	/// <summary>
	/// Switches the markers and panels to the daily list, then fills contentTrans_. When the
	/// LanternRiddles activity is active, a riddle item may be added among the tasks. This builder
	/// is the only one that accepts a null task array.
	/// </summary>
	protected IEnumerator reloadTaskDaily(PRIVORAAsyncTaskDaily[] asyncTaskDailys)
	{
		mainBtnSelect_.SetActive(false);
		dailyAwardBtnSelect_.SetActive(false);
		dailyBtnSelect_.SetActive(true);
		contentTrans_.PRIVORARemoveAllChildren();
		awardContentTrans_.PRIVORARemoveAllChildren();
		taskDailyAwardBoard_.gameObject.SetActive (false);

		scrollPanel_.SetActive(true);
		scrollPanelAward_.SetActive(false);
		// A null array counts the same as having no Completed task for the receive red point.
		if (asyncTaskDailys == null || asyncTaskDailys.FirstOrDefault (a => a.state == PRIVORATaskDailyState.Completed) == null) {
			DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskDailyRecive);
		}
		DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskDailyNew);
		ShowRedPoint ();

		PRIVORAAnswerDailyItem item;
		// The riddle item needs its own server sync. A server error here ends the build after the
		// containers were cleared, leaving the list empty.
		if (DFCGM.current.PRIVORAPlayerClub.GetActiveState (PRIVORAActiveType.LanternRiddles)) {
			PRIVORAGetAnswerWrapper wrapper = new PRIVORAGetAnswerWrapper ();
			wrapper.type = (int)PRIVORAActiveType.LanternRiddles;
			yield return StartCoroutine (wrapper.sync ());
			if (wrapper.hasServerError) {
				yield break;
			}
			wrapper.syncToMemory ();

            // minLv becomes the index just after the last limitWeekPackage or MonthCard task. For
            // the tasks [week, month, A, B] it is 2, so the riddle item goes right before A. With
            // no such task it stays 0 and the riddle item goes first.
            int minLv = 0;
            if (asyncTaskDailys != null)
            {
                for (int j = 0, length = asyncTaskDailys.Length; j < length; j++)
                {
                    PRIVORAAsyncTaskDaily atd = asyncTaskDailys[j];
                    //判断是否达到免费周补礼包指定档位
                    if (atd.taskDailyTabs.reachType == PRIVORATaskDailyType.limitWeekPackage
                        || atd.taskDailyTabs.reachType == PRIVORATaskDailyType.MonthCard
                       )
                    {
                        minLv = j + 1;
                    }
                }

                for (int i = 0, length = asyncTaskDailys.Length; i < length; i++)
                {
                    var atd = asyncTaskDailys[i];

                    //插入灯谜模块
                    if (minLv == i && wrapper.award == 0)
                    {
                        // The riddle item is added only while wrapper.award is 0, and at most
                        // once, because i equals minLv on a single pass.
                        item = CMM.current.ui.show<PRIVORAAnswerDailyItem>("Prefabs/UI/Task/", contentTrans_);
                        item.load(wrapper, PRIVORAAnswerType.LanternRiddles);
                    }

                    CMM.current.ui.show<PRIVORATaskDailyItem>("Prefabs/UI/Task/", contentTrans_).loadData(atd, false);
                    yield return new WaitForEndOfFrame();
                }
                // When the last task is a weekly or month-card entry, minLv equals the array
                // length, so the loop never matched it and the riddle item is added at the end
                // instead.
                if (minLv >= asyncTaskDailys.Length &&
                    wrapper.award == 0)
                {
                    item = CMM.current.ui.show<PRIVORAAnswerDailyItem>("Prefabs/UI/Task/", contentTrans_);
                    item.load(wrapper, PRIVORAAnswerType.LanternRiddles);
                }
            }
			else if (wrapper.award == 0) {
                // With no task array at all, the riddle item is the only entry when award is 0.
                item = CMM.current.ui.show<PRIVORAAnswerDailyItem>("Prefabs/UI/Task/", contentTrans_);
                item.load(wrapper, PRIVORAAnswerType.LanternRiddles);
            }
		} else {
            if (asyncTaskDailys != null)
            {
                for (int j = 0, length = asyncTaskDailys.Length; j < length; j++)
                {
                    var atd = asyncTaskDailys[j];
                    CMM.current.ui.show<PRIVORATaskDailyItem>("Prefabs/UI/Task/", contentTrans_).loadData(atd, false);
                    yield return new WaitForEndOfFrame();
                }
            }
		}

		// The empty text depends on the children actually spawned, so a riddle item alone also
		// counts as content.
		if(contentTrans_.childCount == 0){
			noMoreTaskDailyText_.gameObject.SetActive (true);
		}

		DFCGM.current.PRIVORAPlayerClub.saveTaskDaily ();

		// Before Guide1106 is passed, scrolling is locked and the click-task-to-qualify guide is
		// shown on the uiStay layer. OnUpdata clears that layer again before the next daily load.
		if(!DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.Guide1106)) {
			scrollRect_.enabled = false;
			CMM.current.ui.show<PRIVORAGuideClickTaskToQualify>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
		}
		scrollBar_.value = lastScrollBarValue;

	}

	public void getTaskMainData()
	{
        title_.text = "主线";
		StartCoroutine (refreshTaskMainItems (false));
	}

	IEnumerator updateToServer(String ids){
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Syncs the main task wrapper and marks new main tasks. When isStartEx is true it only
	/// refreshes the data and builds no list. This panel always passes false.
	/// </summary>
	IEnumerator refreshTaskMainItems(bool isStartEx)
	{
		PRIVORATaskMainWrapper wrapper = new PRIVORATaskMainWrapper();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

        taskMainWrapper_ = wrapper;
		RefreshNewMainTaskState(wrapper.taskMain);
		if (!isStartEx) {
			reloadTaskMain (); 
		}
	}

	/// <summary>
	/// Stops both running list builders before building the main list from the player club's sorted
	/// main tasks.
	/// </summary>
	protected void reloadTaskMain()
	{
		if(reloadTaskDailyIEnumerator_ != null){
			StopCoroutine (reloadTaskDailyIEnumerator_);
		}
		if(reloadTaskMainIEnumerator_ != null){
			StopCoroutine (reloadTaskMainIEnumerator_);
		}
		reloadTaskMainIEnumerator_ = reloadTaskMain(DFCGM.current.PRIVORAPlayerClub.getSortedTaskMain());
		StartCoroutine (reloadTaskMainIEnumerator_);
	}

	/// <summary>
	/// A null array ends the build with the panel unchanged. An empty array shows the no-more-tasks
	/// text, and the build still clears the containers.
	/// </summary>
	protected IEnumerator reloadTaskMain(PRIVORAAsyncTaskMain[] asyncTaskMains)
	{
		if(asyncTaskMains == null)
		{
			yield break;
		}
		if(asyncTaskMains.Length == 0){
			noMoreTaskMainText_.gameObject.SetActive (true);
		}

		mainBtnSelect_.SetActive(true);
		dailyBtnSelect_.SetActive(false);
		dailyAwardBtnSelect_.SetActive(false);
		contentTrans_.PRIVORARemoveAllChildren();
		awardContentTrans_.PRIVORARemoveAllChildren();
		taskDailyAwardBoard_.gameObject.SetActive (false);

		scrollPanel_.SetActive(true);
		scrollPanelAward_.SetActive(false);
		if (asyncTaskMains.FirstOrDefault (a => a.state == PRIVORATaskMainState.Completed) == null) {
			DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskMainRecive);
		}  
		DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.TaskMainNew);
		ShowRedPoint ();

		// The first pass walks the array backwards and shows only the tasks with ids 249 and 219,
		// so they sit above all others in reverse sorted order.
		for(int i = 0, length = asyncTaskMains.Length; i < length; i++)
		{
			PRIVORAAsyncTaskMain asyncTaskMain = asyncTaskMains[length - 1 - i];
            if (asyncTaskMain.taskMainTabs.id == 249 ||
                asyncTaskMain.taskMainTabs.id == 219)
			{
		        CMM.current.ui.show<PRIVORATaskMainItem>("Prefabs/UI/Task/", contentTrans_).loadData(asyncTaskMain); 
				yield return new WaitForEndOfFrame ();
			}
		}

		// The second pass adds every other task in its sorted order, so no task is added twice.
		for(int j = 0, length = asyncTaskMains.Length; j < length; j++)
		{
			PRIVORAAsyncTaskMain asyncTaskMain = asyncTaskMains[j];
            if (asyncTaskMain.taskMainTabs.id != 249 &&
                asyncTaskMain.taskMainTabs.id != 219)
			{
		        CMM.current.ui.show<PRIVORATaskMainItem>("Prefabs/UI/Task/", contentTrans_).loadData(asyncTaskMain); 
				yield return new WaitForEndOfFrame ();
			}
		} 
		DFCGM.current.PRIVORAPlayerClub.saveTaskMain ();

		scrollBar_.value = lastScrollBarValue;
	}

	/// <summary>
	/// Each tab's dot is shown when either its receive state or its new state is set in the player
	/// club.
	/// </summary>
	public void ShowRedPoint(bool fromServer = false)
	{
		taskDailyRedPoint_.gameObject.SetActive (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskDailyRecive) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskDailyNew));
		taskDailyAwardRedPoint_.gameObject.SetActive (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskLimitRecive) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskLimitNew));
		taskMainRedPoint_.gameObject.SetActive (DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskMainRecive) || DFCGM.current.PRIVORAPlayerClub.GetRedPointState(PRIVORARedPointType.TaskMainNew));
	}

	/// <summary>
	/// Before Guide1106 is passed, a tab whose task type is not 0 is ignored entirely, and
	/// lastSelectedBtn_ is not updated. Otherwise the empty-list texts are hidden, the flag is set
	/// to the tab's task type, and the matching list reloads.
	/// </summary>
	protected override void OnTabClick (PRIVORATabButton tabBtn)
	{
        DFCITaskTypeData data = tabBtn as DFCITaskTypeData;
		if (data != null) {
			if (!DFCGM.current.PRIVORAPlayerClub.passGuide (PRIVORAGuideStateType.Guide1106)) {
				if (data.getTaskTye () != 0) {
					return;
				}
			}
			noMoreTaskDailyText_.gameObject.SetActive (false);
			noMoreTaskMainText_.gameObject.SetActive (false);
			noMoreTaskDailyAwardText_.gameObject.SetActive (false);
			DFCGM.current.PRIVORAPlayerClub.flagOfTask = data.getTaskTye ();

                OnUpdata ();
		}
		// This is also set for buttons that carry no task type data.
		lastSelectedBtn_ = tabBtn;
	}

	/// <summary>
	/// notMove true keeps the current scrollbar positions, so a list rebuilt after an action stays
	/// where it was. false resets both positions to 1. It then reloads the tab chosen by
	/// flagOfTask; any other flag value loads nothing.
	/// </summary>
	public void OnUpdata(bool notMove=false)
	{
		if (notMove) {
			lastScrollBarValue = scrollBar_.value;
			lastAwardScrollBarValue = awardScrollBar_.value;
		} else {
			lastScrollBarValue = 1;
			lastAwardScrollBarValue = 1;
		}
		if ( DFCGM.current.PRIVORAPlayerClub.flagOfTask == 0) {
			if (!DFCGM.current.PRIVORAPlayerClub.passGuide (PRIVORAGuideStateType.Guide1106)) {
				CMM.current.uiStay.transform.PRIVORARemoveAllChildren ();
			}
			getTaskDailyData ();
		} else if ( DFCGM.current.PRIVORAPlayerClub.flagOfTask == 1) {
			getTaskMainData ();
		} else if ( DFCGM.current.PRIVORAPlayerClub.flagOfTask == 2) {
			getTaskDailyAwardData();
		}
	}

	/// <summary>
	/// Stops any earlier guild jump still waiting on the server, so only the latest request opens a
	/// board.
	/// </summary>
	public void GotoGuild(PRIVORAGuildGoto guildGoto = PRIVORAGuildGoto.GuildInfo)
	{
		if(gotoGuildIEnumerator != null){
			StopCoroutine (gotoGuildIEnumerator);
		}
		gotoGuildIEnumerator = IEGotoGuild(guildGoto);
		StartCoroutine (gotoGuildIEnumerator);
	}

	IEnumerator gotoGuildIEnumerator;
	IEnumerator IEGotoGuild(PRIVORAGuildGoto guildGoto = PRIVORAGuildGoto.GuildInfo){
		PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
		if(constData == null){
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("表数据为空"), 1.5f);
			yield break;
		}
		// Blocked only when both the VIP level and the club level are below their thresholds, so
		// reaching either one opens the guild.
		if (DFCGM.current.PRIVORAPlayerClub.vipLevel < constData.societyOpenVipLv && DFCGM.current.PRIVORAPlayerClub.level < constData.societyOpenLv) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize(string.Format("俱乐部等级达到{0}级或VIP等级达到{1}级后开放此功能！",constData.societyOpenLv, constData.societyOpenVipLv)),
				1.5f);
			yield break;
		}
		PRIVORAGetClubSocietyIdWrapper wrapper = new PRIVORAGetClubSocietyIdWrapper();
		yield return StartCoroutine (wrapper.sync ());
		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		// A societyId of -99 after the sync is treated as bad data. A value of -1 opens the base
		// info board, and any other id opens the guild info board at the requested section.
		if (DFCGM.current.PRIVORAPlayerClub.societyId == -99) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("公会数据不对"), 1.5f);
			yield break;
		}

		if (DFCGM.current.PRIVORAPlayerClub.societyId == -1) {
			CMM.current.ui.show<PRIVORAGuildBaseInfoBoard>("Prefabs/UI/Guild/");
		} else {
			CMM.current.ui.show<PRIVORAGuildInfoBoard>("Prefabs/UI/Guild/").Show(guildGoto);
		} 
	}

	public void GotoQualitying()
	{
		StartCoroutine(IEGotoQualitying());
	}

	/// <summary>
	/// Checks the qualifying level first. The last-shown board is reset and set to the qualify
	/// board before the queue check, so it changes even when the player is already queued and only
	/// a message appears.
	/// </summary>
	IEnumerator IEGotoQualitying(){
		PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
		if(DFCGM.current.PRIVORAPlayerClub.level < constData.qualifingLv){
			CMM.current.ui.showSingletonMessage (string.Format(DFCI.DFClocalize("俱乐部等级达到{0}级后开放此功能"), constData.qualifingLv),
				1.5f);
			yield break;
		}
		DFCGM.current.resetLastShowBoard();
		DFCGM.current.lastShowBoard = "PRIVORAQualifyBoard";
		DFCGM.current.lastShowBoardPath = "Prefabs/UI/Lineup/";
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("已经在排位中"),
				1.5f);
		} else {
			CMM.current.ui.show<PRIVORAQualifyBoard> ("Prefabs/UI/Lineup/");
			yield return new WaitForEndOfFrame ();
		}
	}

	public void GotoQualityingDouble()
	{
		StartCoroutine(IEGotoQualityingDouble());
	}

	/// <summary>
	/// Same level and queue checks as IEGotoQualitying, but it records and opens the all-match
	/// board from the DoubleRow prefabs.
	/// </summary>
	IEnumerator IEGotoQualityingDouble(){
		PRIVORAConstData constData = PRIVORAEntityFactory.create<PRIVORAConstData>(1);
		if(DFCGM.current.PRIVORAPlayerClub.level < constData.qualifingLv){
			CMM.current.ui.showSingletonMessage (string.Format(DFCI.DFClocalize("俱乐部等级达到{0}级后开放此功能"), constData.qualifingLv),
				1.5f);
			yield break;
		}
        DFCGM.current.resetLastShowBoard();
		DFCGM.current.lastShowBoard = "PRIVORAAllMatchBoard";
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("已经在排位中"),
				1.5f);
		} else {
            CMM.current.ui.show<PRIVORAAllMatchBoard> ("Prefabs/UI/DoubleRow/");
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Maps the task's type to a practice level. Main tasks use 1, 6 and 7 for low, mid and hight;
	/// daily tasks use 7, 12 and 13. The same number can differ by list: type 7 gives hight for a
	/// main task and low for a daily one. Any other type keeps low. Nothing opens while a
	/// qualifying wait is active.
	/// </summary>
	public void GotoPractice(int type, int id, bool isMainTask)
	{
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("已经在排位中"), 1.5f);
			return;
		}

		PracticeLevel mode = PracticeLevel.low;
		//我要战斗任务跳转（主线任务）
		if (isMainTask) {
			//新手比赛
			if (type == 1) {
                mode = PracticeLevel.low;
			}
			//经验比赛
			else if (type == 6) {
                mode = PracticeLevel.mid;
			}
			//资源比赛
			else if (type == 7) {
                mode = PracticeLevel.hight;
			}
		}
		//我要战斗任务跳转（日常任务）
		else {
			//新手比赛
			if (type == 7) {
                mode = PracticeLevel.low;
			}
			//经验比赛
			else if (type == 12) {
                mode = PracticeLevel.mid;
			}
			//资源比赛
			else if (type == 13) {
                mode = PracticeLevel.hight;
			}
		}

		// The match type is set to Practice before the board opens, and the board name and path
		// are recorded afterwards.
		DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Practice;
        CMM.current.ui.show<PRIVORAPracticeBoard>("Prefabs/UI/Practice/").loadLevel(mode, id);

		DFCGM.current.lastShowBoard = "PRIVORAPracticeBoard";
        DFCGM.current.lastShowBoardPath = "Prefabs/UI/Practice/";
	}

	/// <summary>
	/// Closes this panel through the UI extension helper, passing true.
	/// </summary>
	public void OnCloseClick()
	{
		UIDFCExtend.PRIVORAClose(transform, true);
	}
}
