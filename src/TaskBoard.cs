/*
 * Shows a tabbed task board with three lists: daily tasks, daily reward tasks and main tasks. On
 * enable it fetches daily and main task data from the server, works out which tasks are new
 * against a per-account record on disk, and opens the tab stored in playerClub.flagOfTask. Each
 * tab goes fetch, then refresh the new-task state, then rebuild the list one item per frame. The
 * daily and reward lists share one coroutine field, so starting either one cancels the other.
 * Leaving a tab or destroying the board saves that tab's state and clears its global new flag.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class TaskBoard : CCTabs
{
    /// <summary>
    /// contentTrans_ is the scroll content that holds both daily and main items. Each rebuild
    /// clears it first.
    /// </summary>
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected GameObject taskDailyRedPoint_;
    [SerializeField]
    protected GameObject taskMainRedPoint_;
    [SerializeField]
    protected GameObject taskDailyAwardRedPoint_;
    [SerializeField]
    protected GameObject leftImageButtons_;
    [SerializeField]
    protected Text noMoreTaskDailyText_;
    [SerializeField]
    protected Text noMoreTaskDailyAwardText_;
    [SerializeField]
    protected Text noMoreTaskMainText_;
    [SerializeField]
    protected GameObject mainBtnSelect_;
    [SerializeField]
    protected GameObject dailyBtnSelect_;
    [SerializeField]
    protected GameObject dailyAwardBtnSelect_;
    /// <summary>
    /// Hidden when the daily wrapper reports isNewSeven other than 1.
    /// </summary>
    [SerializeField]
    protected GameObject dailtyAwardBtn_;
    /// <summary>
    /// Container for the reward-task items, kept apart from contentTrans_ so the reward tab can use
    /// its own scroll panel.
    /// </summary>
    [SerializeField]
    protected RectTransform awardContentTrans_;
    /// <summary>
    /// Summary board shown on the reward tab only when isNewSeven_ is true and taskDailyAward_ is
    /// non-empty.
    /// </summary>
    [SerializeField]
    protected TaskDailyAward taskDailyAwardBoard_;
    [SerializeField]
    protected GameObject scrollPanel_;
    [SerializeField]
    protected GameObject scrollPanelAward_;

    GuideStep5_75 guideStep5_75;
    /// <summary>
    /// Cached server results. The refresh coroutines reuse them when called with needLoad false, so
    /// each one must already be set before such a call.
    /// </summary>
    TaskDailyWrapper taskDailyWrapper_;
    TaskMainWrapper taskMainWrapper_;
    /// <summary>
    /// Handles to the running list-building coroutines, kept so a new rebuild can stop a
    /// half-finished one. Daily and reward rebuilds share reloadTaskDailyIEnumerator_.
    /// </summary>
    IEnumerator reloadTaskMainIEnumerator_;
    IEnumerator reloadTaskDailyIEnumerator_;
    bool isNewSeven_;
    AsyncTaskDailyAward[] taskDailyAward_;
    GuideSpeakRenWu3 guideSpeakRenWu3;
    /// <summary>
    /// Set once the guide-573 branch in getTaskMainData has run, so that branch fires at most once
    /// per board instance.
    /// </summary>
    bool isClick;
    /// <summary>
    /// Clears every empty-state text, red point and tab highlight. The loaded tab turns on the ones
    /// it needs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Shows one of two guide speeches, chosen by playerClub checks. At most one of them is
        // shown.
        if (GM.current.playerClub.isCloseZhuXianRenWuXunLianSaiKaiQi()&& GM.current.playerClub.isCloseZhuXianRenWuXunLianSai())
        {
            CMM.current.ui.show<GuideSpeakRenWu2>();
        }
        else if(GM.current.playerClub.isCloseZhuXianRenWuXunLianSaiLingQu())
        {
            CMM.current.ui.show<GuideSpeakRenWu22>();
           
        }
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
    void OnEnable()
    {
        // Runs each time the board becomes active, so reopening it always fetches fresh task data.
        LoadAllTaskData();
    }
    void LoadAllTaskData()
    {
        StartCoroutine(IELoadAllTaskData());
    }

    /// <summary>
    /// Fetches daily data, then main data. A server error in either stops the coroutine, so no tab
    /// is drawn. An error in the daily fetch also skips the main fetch.
    /// </summary>
    private IEnumerator IELoadAllTaskData()
    {
        TaskDailyWrapper getTaskDailyAwardWrapper = new TaskDailyWrapper();
        yield return StartCoroutine(getTaskDailyAwardWrapper.sync());
        if (getTaskDailyAwardWrapper.hasServerError)
        yield break;
        getTaskDailyAwardWrapper.syncToMemory();
        taskDailyWrapper_ = getTaskDailyAwardWrapper;
        // The new-state passes must run after syncToMemory, because the sorted arrays come from
        // playerClub.
        RefreshNewDailyTaskState(GM.current.playerClub.getSortedTaskDailys(), taskDailyWrapper_.taskDaily);
        RefreshNewDailyRewardTaskState(GM.current.playerClub.getSortedTaskDailysAward(), taskDailyWrapper_.taskDaily);
        TaskMainWrapper getTaskMainWrapper = new TaskMainWrapper();
        yield return StartCoroutine(getTaskMainWrapper.sync());
        if (getTaskMainWrapper.hasServerError)
            yield break;
        getTaskMainWrapper.syncToMemory();
        taskMainWrapper_ = getTaskMainWrapper;
        RefreshNewMainTaskState(getTaskMainWrapper.taskMain);
        // Draws the stored tab with needLoad false, reusing the wrappers fetched above.
        // lastSelectedBtn_ is set by index: flag 0 to tabButtons_[1], 1 to [0], 2 to [2]. Any
        // other flag draws nothing.
        if (GM.current.playerClub.flagOfTask == 0)
        {
            getTaskDailyData(false);
            lastSelectedBtn_ = tabButtons_[1];
        }
        else if (GM.current.playerClub.flagOfTask == 1)
        {
            getTaskMainData(false);
            lastSelectedBtn_ = tabButtons_[0];
        }
        else if (GM.current.playerClub.flagOfTask == 2)
        {
            getTaskDailyAwardData(false);
            lastSelectedBtn_ = tabButtons_[2];
        }
    }

    /// <summary>
    /// Sets the global main-task new flag and each tab's isNew by comparing task ids with the
    /// comma-separated list stored in the per-account disk record.
    /// </summary>
    void RefreshNewMainTaskState(AsyncTaskMain[] asyncTaskMains)
    {
        CCGlobalVariable.isHasNewMainTasks_ = false;
        // The record key is channelId_areaId_accountId_UserLocalDiskData, so each account on each
        // area keeps its own list.
        UserLocalDiskData udld = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");

        // With no record on disk, everything counts as new, but no single tab is marked.
        if (udld == null)
        {
            CCGlobalVariable.isHasNewMainTasks_ = true;
            return;
        }

        // An empty stored list raises the flag only when there are tasks. No single tab is marked,
        // and zero tasks leave the flag false.
        if (udld.newTaskMains == "")
        {
            if (asyncTaskMains.Length != 0)
            {
                CCGlobalVariable.isHasNewMainTasks_ = true;
                return;
            }

        }
        else
        {
            string[] strArray = udld.newTaskMains.Split(',');
            for (int i = 0; i < asyncTaskMains.Length; i++)
            {
                AsyncTaskMain tm = asyncTaskMains[i];
                // isNew here is true when the id is already in the stored list. The tab gets the
                // negation, so only unlisted ids are marked new. Example: stored "3,7", tasks 3
                // and 5: task 5 is marked new and the global flag becomes true.
                bool isNew = false;
                for (int j = 0; j < strArray.Length; j++)
                {
                    if (strArray[j].Equals(tm.taskId.ToString()))
                    {
                        isNew = true;
                        break;
                    }
                }
                if (!isNew)
                {
                    CCGlobalVariable.isHasNewMainTasks_ = true;
                }
                tm.taskMainTabs.isNew = !isNew;
            }
        }
    }

    /// <summary>
    /// Same comparison as the main-task version, using the stored daily list. Unlike the main
    /// version, an empty stored string raises the flag even when there are no tasks.
    /// </summary>
    void RefreshNewDailyTaskState(AsyncTaskDaily[] asyncTaskDailys, AsyncTaskDaily[] allAsyncTaskDailys)
    {
        CCGlobalVariable.isHasDailyTasks_ = false;
        UserLocalDiskData udld = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");
        if (udld == null)
        {
            CCGlobalVariable.isHasDailyTasks_ = true;
            return;
        }

        if (udld.newTaskDailys == "")
        {
            CCGlobalVariable.isHasDailyTasks_ = true;
            return;
        }

        string[] strArray = udld.newTaskDailys.Split(',');
        for (int i = 0; i < asyncTaskDailys.Length; i++)
        {
            AsyncTaskDaily tm = asyncTaskDailys[i];
            bool isNew = false;
            for (int j = 0; j < strArray.Length; j++)
            {
                if (strArray[j].Equals(tm.taskId.ToString()))
                {
                    isNew = true;
                    break;
                }
            }
            if (!isNew)
            {
                CCGlobalVariable.isHasDailyTasks_ = true;
            }
            // The flag is written onto the matching entry of the full task array, found by taskId,
            // not onto the sorted entry. Sorted entries with no match are skipped.
            AsyncTaskDaily atd = allAsyncTaskDailys.FirstOrDefault(a => a.taskId == tm.taskId);
            if (atd != null)
            {
                atd.taskDailyTabs.isNew = !isNew;
            }
        }
    }

    /// <summary>
    /// Mirrors RefreshNewDailyTaskState, but uses the stored reward list and the reward flag.
    /// </summary>
    void RefreshNewDailyRewardTaskState(AsyncTaskDaily[] asyncTaskDailys, AsyncTaskDaily[] allAsyncTaskDailys)
    {
        CCGlobalVariable.isHasDailyRewardTasks_ = false;
        UserLocalDiskData udld = DiskDataFactory.createFromDisk<UserLocalDiskData>(string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");
        if (udld == null)
        {
            CCGlobalVariable.isHasDailyRewardTasks_ = true;
            return;
        }

        if (udld.newTaskRewardDailys == "")
        {
            CCGlobalVariable.isHasDailyRewardTasks_ = true;
            return;
        }

        string[] strArray = udld.newTaskRewardDailys.Split(',');
        for (int i = 0; i < asyncTaskDailys.Length; i++)
        {
            AsyncTaskDaily tm = asyncTaskDailys[i];
            bool isNew = false;
            for (int j = 0; j < strArray.Length; j++)
            {
                if (strArray[j].Equals(tm.taskId.ToString()))
                {
                    isNew = true;
                    break;
                }
            }
            if (!isNew)
            {
                CCGlobalVariable.isHasDailyRewardTasks_ = true;
            }
            AsyncTaskDaily atd = allAsyncTaskDailys.FirstOrDefault(a => a.taskId == tm.taskId);
            if (atd != null)
            {
                atd.taskDailyTabs.isNew = !isNew;
            }
        }
    }

    public void getTaskDailyAwardData(bool needLoad = true)
    {
        // Records the reward tab as current, so the next OnEnable reopens it.
        GM.current.playerClub.flagOfTask = 2;
        StartCoroutine(refreshTaskDialyAwardItems(needLoad));
    }

    /// <summary>
    /// Optionally refetches, then reads the reward extras. Without a refetch, taskDailyWrapper_
    /// must already be set.
    /// </summary>
    private IEnumerator refreshTaskDialyAwardItems(bool needLoad = true)
    {
        if (needLoad)
        {
            TaskDailyWrapper getTaskDailyAwardWrapper = new TaskDailyWrapper();
            yield return StartCoroutine(getTaskDailyAwardWrapper.sync());
            if (getTaskDailyAwardWrapper.hasServerError)
                yield break;
            getTaskDailyAwardWrapper.syncToMemory();
            taskDailyWrapper_ = getTaskDailyAwardWrapper;
            RefreshNewDailyRewardTaskState(GM.current.playerClub.getSortedTaskDailysAward(), taskDailyWrapper_.taskDaily);
        }
        // Only when isNewSeven is 1 are isNewSeven_, scoreCount_ and taskDailyAward_ replaced.
        // Otherwise they keep their earlier values.
        if (taskDailyWrapper_.isNewSeven == 1) 
        {
            isNewSeven_ = true;
            scoreCount_ = taskDailyWrapper_.scoreCount;
            taskDailyAward_ = taskDailyWrapper_.taskDailyAward;
        }
        reloadAward();
    }

    /// <summary>
    /// Stops any daily or reward rebuild still in progress, then starts a new reward rebuild. The
    /// main-list coroutine is not stopped here.
    /// </summary>
    [IFix.Core.IDTag(1)]
    protected void reloadAward()
    {
        if (reloadTaskDailyIEnumerator_ != null)
            StopCoroutine(reloadTaskDailyIEnumerator_);
        reloadTaskDailyIEnumerator_ = reloadAward(GM.current.playerClub.getSortedTaskDailysAward());
        StartCoroutine(reloadTaskDailyIEnumerator_);
    }

    /// <summary>
    /// Rebuilds the reward tab. A null array exits before any UI changes. An empty array shows the
    /// empty text and still clears and switches panels.
    /// </summary>
    [IFix.Core.IDTag(0)]
    protected IEnumerator reloadAward(AsyncTaskDaily[] asyncTaskDailys)
    {
        if (asyncTaskDailys == null)
            yield break;
        if (asyncTaskDailys.Length == 0)
            noMoreTaskDailyAwardText_.gameObject.SetActive(true);
        mainBtnSelect_.SetActive(false);
        dailyAwardBtnSelect_.SetActive(true);
        dailyBtnSelect_.SetActive(false);
        UIExtend.CCRemoveAllChildren(contentTrans_);
        UIExtend.CCRemoveAllChildren(awardContentTrans_);
        scrollPanel_.SetActive(false);
        scrollPanelAward_.SetActive(true);
        // showRedImage runs before the reward flag is cleared, so the tab's red point still shows
        // the state from before this visit.
        showRedImage();
        CCGlobalVariable.isHasDailyRewardTasks_ = false;
        for (int i = 0, iMax = asyncTaskDailys.Length; i < iMax; i++)
        {
            var tm = asyncTaskDailys[i];
            CMM.current.ui.show<TaskDailyAwardItem>(awardContentTrans_).loadData(tm, isNewSeven_);
            // Waiting a frame between items spreads the instantiation cost across frames. It is
            // also why a later rebuild may need to stop this one partway.
            yield return new WaitForEndOfFrame();
        }
        // The board is shown only after every item is placed. A stopped rebuild never reaches this
        // point.
        if (isNewSeven_ && taskDailyAward_.Length !=0)
        {
            taskDailyAwardBoard_.gameObject.SetActive(true);
            taskDailyAwardBoard_.load(scoreCount_, taskDailyAward_);
        }     
    }

    public void getTaskDailyData(bool needLoad = true)
    {
        // Records the daily tab as current for the next OnEnable.
        GM.current.playerClub.flagOfTask = 0;
        StartCoroutine(refreshTaskDialyItems(needLoad));
    }

    /// <summary>
    /// Optionally refetches daily data, then updates isNewSeven_ both ways before rebuilding.
    /// Without a refetch, taskDailyWrapper_ must already be set.
    /// </summary>
    IEnumerator refreshTaskDialyItems(bool needLoad = true)
    {
        if (needLoad)
        {
            TaskDailyWrapper getTaskDailyWrapper = new TaskDailyWrapper();
            yield return StartCoroutine(getTaskDailyWrapper.sync());
            if (getTaskDailyWrapper.hasServerError)
                yield break;

            getTaskDailyWrapper.syncToMemory();
            taskDailyWrapper_ = getTaskDailyWrapper;
            RefreshNewDailyTaskState(GM.current.playerClub.getSortedTaskDailys(), taskDailyWrapper_.taskDaily);
        }

        if (taskDailyWrapper_.isNewSeven == 1)
            isNewSeven_ = true;
        else
        {
            isNewSeven_ = false;
            dailyAwardBtnSelect_.gameObject.SetActive(false);
            dailtyAwardBtn_.gameObject.SetActive(false);
        }
        reload();
    }

    /// <summary>
    /// May show a guide, then stops both list coroutines and starts the daily rebuild from
    /// playerClub's sorted daily tasks.
    /// </summary>
    [IFix.Core.IDTag(1)]
    protected void reload()
    {
        if (GM.current.playerClub.needGuide(572) && !GM.current.playerClub.needGuide(573))
            CMM.current.ui.show<GuideStep5_73>();
        if (reloadTaskDailyIEnumerator_ != null)
            StopCoroutine(reloadTaskDailyIEnumerator_);
        if (reloadTaskMainIEnumerator_ != null)
            StopCoroutine(reloadTaskMainIEnumerator_);
        reloadTaskDailyIEnumerator_ = reload(GM.current.playerClub.getSortedTaskDailys());
        StartCoroutine(reloadTaskDailyIEnumerator_);
    }

    /// <summary>
    /// Rebuilds the daily tab. It can insert a riddle quiz among the tasks and can append a normal
    /// quiz, each fetched from the server before it is placed.
    /// </summary>
    [IFix.Core.IDTag(0)]
    protected IEnumerator reload(AsyncTaskDaily[] asyncTaskDailys)
    {
        mainBtnSelect_.SetActive(false);
        dailyAwardBtnSelect_.SetActive(false);
        dailyBtnSelect_.SetActive(true);
        UIExtend.CCRemoveAllChildren(contentTrans_);
        UIExtend.CCRemoveAllChildren(awardContentTrans_);
        // The reward summary board must be hidden here, because the daily and reward tabs share
        // this screen.
        taskDailyAwardBoard_.gameObject.SetActive(false);
        scrollPanel_.SetActive(true);
        scrollPanelAward_.SetActive(false);
        showRedImage();
        CCGlobalVariable.isHasDailyTasks_ = false;
        if (CCGlobalVariable.activeLanternRiddles)
        {
            // type 2 asks for the riddle quiz. A server error ends the rebuild here, so the normal
            // quiz and the empty-text check are skipped.
            GetAnswerWrapper getAnswerWrapper = new GetAnswerWrapper();
            getAnswerWrapper.type = 2;
            yield return StartCoroutine(getAnswerWrapper.sync());

            if (getAnswerWrapper.hasServerError)
                yield break;
            getAnswerWrapper.syncToMemory();
            int quizIndex = 0;
            if (asyncTaskDailys != null)
            {
                for (int i = 0, iMax = asyncTaskDailys.Length; i < iMax; i++)
                {
                    var atd = asyncTaskDailys[i];
                    // quizIndex ends one past the last week-package or month-card entry. The riddle quiz
                    // is then inserted right after that block, or first when no such entry exists.
                    // Example: with those types at indexes 0 and 2 of 5 tasks, quizIndex is 3 and the
                    // quiz goes before task 3.
                    if (atd.taskDailyTabs.reachType == TaskDailyType.limitWeekPackage ||
                        atd.taskDailyTabs.reachType == TaskDailyType.MonthCard)
                    {
                        quizIndex = i + 1;
                    }
                }
                for (int i = 0, iMax = asyncTaskDailys.Length; i < iMax; i++)
                {
                    var tm = asyncTaskDailys[i];
                    if (quizIndex == i && getAnswerWrapper.award == 0)
                    {
                        CMM.current.ui.show<AnswerDailyItem>(contentTrans_).load(getAnswerWrapper, AnswerType.LanternRiddles);
                    }
                    CMM.current.ui.show<TaskDailyItem>(contentTrans_).loadData(tm, false);
                    yield return new WaitForEndOfFrame();
                }
                // When the last such entry is the final task, quizIndex equals the length and the loop
                // never inserts the quiz, so it is appended here. award 0 means the quiz reward
                // has not been claimed yet.
                if (quizIndex >= asyncTaskDailys.Length && getAnswerWrapper.award == 0)
                {
                    CMM.current.ui.show<AnswerDailyItem>(contentTrans_).load(getAnswerWrapper, AnswerType.LanternRiddles);
                }
            }
            else
            {
                // With no daily tasks, only the unclaimed riddle quiz is added.
                if (getAnswerWrapper.award == 0)
                {
                    CMM.current.ui.show<AnswerDailyItem>(contentTrans_).load(getAnswerWrapper, AnswerType.LanternRiddles);
                }
            }
            getAnswerWrapper = null;
        }
        else
        {
            if (asyncTaskDailys != null)
            {
                for (int i = 0, iMax = asyncTaskDailys.Length; i < iMax; i++)
                {
                    var tm = asyncTaskDailys[i];
                    CMM.current.ui.show<TaskDailyItem>(contentTrans_).loadData(tm, false);
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        // Above level 12, a type 1 quiz is fetched and appended after all tasks if its award is
        // still 0.
        if (GM.current.playerClub.level > 12)
        {
            GetAnswerWrapper getAnswerWrapper = new GetAnswerWrapper();
            getAnswerWrapper.type = 1;
            yield return StartCoroutine(getAnswerWrapper.sync());

            if (getAnswerWrapper.hasServerError)
                yield break;
            getAnswerWrapper.syncToMemory();
            if (getAnswerWrapper.award == 0)
            {
                CMM.current.ui.show<AnswerDailyItem>(contentTrans_).load(getAnswerWrapper,AnswerType.Normal);
            }
            getAnswerWrapper = null;
        }
        // Every task and quiz is a child of contentTrans_, so zero children means nothing at all
        // was added.
        if (contentTrans_.childCount == 0)
            noMoreTaskDailyText_.gameObject.SetActive(true);
    }

    /// <summary>
    /// Score passed to the reward summary board. It starts at -99 and changes only when the wrapper
    /// reports isNewSeven 1.
    /// </summary>
    private int scoreCount_ = -99;

    /// <summary>
    /// Sets the three tab red points from the current globals. Each point shows when its server
    /// notify flag or its local new flag is set.
    /// </summary>
    void showRedImage()
    {
        // The coroutine yields on the request before syncToMemory, so the points below use the
        // values from before this refresh. A changed notify flag shows on a later call.
        StartCoroutine(rushRedImage());
        taskDailyRedPoint_.gameObject.SetActive(CCGlobalVariable.notifyTaskDaily || CCGlobalVariable.isHasDailyTasks_);
        taskDailyAwardRedPoint_.gameObject.SetActive(CCGlobalVariable.notifyTaskLimit || CCGlobalVariable.isHasDailyRewardTasks_);
        taskMainRedPoint_.gameObject.SetActive(CCGlobalVariable.notifyTaskMain || CCGlobalVariable.isHasNewMainTasks_);
    }

    IEnumerator rushRedImage()
    {
        RedPointNotifyWrapper redPointNotifyWrapper = new RedPointNotifyWrapper();
        yield return StartCoroutine(redPointNotifyWrapper.sync());
        if (redPointNotifyWrapper.hasServerError)
            yield break;
        redPointNotifyWrapper.syncToMemory();
    }

    /// <summary>
    /// Runs guide steps and may send guide ids to the server. It then records the main tab as
    /// current and refreshes the main list.
    /// </summary>
    public void getTaskMainData(bool needLoad = true)
    {
        if (GM.current.playerClub.isCloseZhuXianRenWuXunLianSaiKaiQi() && GM.current.playerClub.isCloseZhuXianRenWuXunLianSai())
        {
            GM.current.playerClub.closeZhuXianRenWuXunLianSai();
            guideSpeakRenWu3 = CMM.current.ui.show<GuideSpeakRenWu3>();
        }
        else if(GM.current.playerClub.isCloseZhuXianRenWuXunLianSaiLingQu())
        {
            GM.current.playerClub.closeZhuXianRenWuXunLianSaiLingQuZhuXianNiu();
            // Reports these guide ids to the server in the background. The list refresh does not
            // wait for it.
            StartCoroutine(updateToServer("564,565,566"));
        }
        // Runs at most once per instance because of isClick, and only after guide 573 is no longer
        // needed.
        if (!GM.current.playerClub.needGuide(573) && !isClick )
        {
            GM.current.playerClub.closeGuide(573);
            isClick = true;
            if(!GM.current.playerClub.needGuide(574))
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 574 });
        }
        GM.current.playerClub.flagOfTask = 1;
        // isStartEx false means the list is always rebuilt.
        StartCoroutine(refreshTaskMainItems(false,needLoad));
    }

    IEnumerator updateToServer(string ids) 
    {
        GuideNotForceWrapper guideNotForceWrapper = new GuideNotForceWrapper();
        guideNotForceWrapper.guideIds = ids;
        yield return StartCoroutine(guideNotForceWrapper.sync());
        if (guideNotForceWrapper.hasServerError)
            yield break;
        guideNotForceWrapper.syncToMemory();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Optionally refetches main data, then rebuilds the list unless isStartEx is set. A server
    /// error skips both the rebuild and the guide update.
    /// </summary>
    IEnumerator refreshTaskMainItems(bool isStartEx, bool needLoad = true)
    {
        if (needLoad)
        {
            TaskMainWrapper getTaskMainWrapper = new TaskMainWrapper();
            yield return StartCoroutine(getTaskMainWrapper.sync());
            if (getTaskMainWrapper.hasServerError)
                yield break;
            getTaskMainWrapper.syncToMemory();
            taskMainWrapper_ = getTaskMainWrapper;
            RefreshNewMainTaskState(getTaskMainWrapper.taskMain);
        }

        if (!isStartEx)
            reloadTaskMain();
        // guideSpeakRenWu3 is set only when getTaskMainData showed it. It receives the first
        // sorted main task, when one exists.
        if(this.guideSpeakRenWu3 != null)
        {
            AsyncTaskMain[] asyncTaskMains = GM.current.playerClub.getSortedTaskMain();
            if(asyncTaskMains.Length >= 1)
                this.guideSpeakRenWu3.loadData(asyncTaskMains[0]);
        }
    }

    /// <summary>
    /// Stops both list coroutines, so no daily items keep arriving into contentTrans_. Then it
    /// starts the main-list rebuild.
    /// </summary>
    [IFix.Core.IDTag(1)]
    protected void reloadTaskMain()
    {
        if (reloadTaskDailyIEnumerator_ != null)
            StopCoroutine(reloadTaskDailyIEnumerator_);
        if (reloadTaskMainIEnumerator_ != null)
            StopCoroutine(reloadTaskMainIEnumerator_);
        reloadTaskMainIEnumerator_ = reloadTaskMain(GM.current.playerClub.getSortedTaskMain());
        StartCoroutine(reloadTaskMainIEnumerator_);
    }

    /// <summary>
    /// Rebuilds the main tab. A null array exits before any UI changes. An empty array shows the
    /// empty text.
    /// </summary>
    [IFix.Core.IDTag(0)]
    protected IEnumerator reloadTaskMain(AsyncTaskMain[] asyncTaskMains)
    {
        if (asyncTaskMains == null)
            yield break;
        if (asyncTaskMains.Length == 0)
            noMoreTaskMainText_.gameObject.SetActive(true);
        mainBtnSelect_.SetActive(true);
        dailyBtnSelect_.SetActive(false);
        dailyAwardBtnSelect_.SetActive(false);
        UIExtend.CCRemoveAllChildren(contentTrans_);
        UIExtend.CCRemoveAllChildren(awardContentTrans_);
        taskDailyAwardBoard_.gameObject.SetActive(false);
        scrollPanel_.SetActive(true);
        scrollPanelAward_.SetActive(false);
        showRedImage();
        CCGlobalVariable.isHasNewMainTasks_ = false;
        // First pass walks the array backwards and places only ids 249 and 219. The second pass
        // places every other task in order. Example: sorted [A(219), B, C(249), D] shows C, A, B,
        // D.
        for (int i = 0, iMax = asyncTaskMains.Length; i < iMax; i++)
        {
            var tm = asyncTaskMains[iMax - 1 - i];
            if (tm.taskMainTabs.id != 249 && tm.taskMainTabs.id != 219)
                continue;
            CMM.current.ui.show<TaskMainItem>(contentTrans_).loadData(tm);
            yield return new WaitForEndOfFrame();
        }
        for (int i = 0, iMax = asyncTaskMains.Length; i < iMax; i++)
        {
            var tm = asyncTaskMains[i];
            if (tm.taskMainTabs.id == 249 || tm.taskMainTabs.id == 219)
                continue;
            CMM.current.ui.show<TaskMainItem>(contentTrans_).loadData(tm);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Before switching, saves the tab being left and clears its new flag, so its red point goes
    /// off. lastSelectedBtn_ must implement ITaskTypeData, or the getTaskTye call fails.
    /// </summary>
    protected override void OnTabClick(CCTabButton tabBtn)
    {
        if (lastSelectedBtn_ != null)
        {
            int taskType1 = (lastSelectedBtn_ as ITaskTypeData).getTaskTye();
            if (taskType1 == 1)
            {
                GM.current.playerClub.saveTaskMain();
                CCGlobalVariable.isHasNewMainTasks_ = false;
            }
            else if (taskType1 == 0)
            {
                GM.current.playerClub.saveTaskDaily();
                CCGlobalVariable.isHasDailyTasks_ = false;
            }
            else if (taskType1 == 2)
            {
                GM.current.playerClub.saveTaskDailyAward();
                CCGlobalVariable.isHasDailyRewardTasks_ = false;
            }
        }

        ITaskTypeData taskType = tabBtn as ITaskTypeData;
        if (taskType != null)
        {
            // Every empty-state text is hidden. The rebuild that starts next shows the one for its
            // tab if needed.
            noMoreTaskDailyText_.gameObject.SetActive(false);
            noMoreTaskMainText_.gameObject.SetActive(false);
            noMoreTaskDailyAwardText_.gameObject.SetActive(false);

            // The getters run with needLoad true, so each click, even on the current tab, fetches
            // from the server again.
            switch (taskType.getTaskTye())
            {
                case 0:
                    getTaskDailyData();
                    break;
                case 1:
                    getTaskMainData();
                    break;
                case 2:
                    getTaskDailyAwardData();
                    break;
                default:
                    break;
            }
        }
        // Updated after the switch starts, so the next click saves this tab.
        lastSelectedBtn_ = tabBtn;
    }
    /// <summary>
    /// Saves the tab that was showing when the board is destroyed, using the same rules as
    /// OnTabClick.
    /// </summary>
    void OnDestroy()
    {
        if (lastSelectedBtn_ != null)
        {
            int taskType1 = (lastSelectedBtn_ as ITaskTypeData).getTaskTye();
            if (taskType1 == 1)
            {
                GM.current.playerClub.saveTaskMain();
                CCGlobalVariable.isHasNewMainTasks_ = false;
            }
            else if (taskType1 == 0)
            {
                GM.current.playerClub.saveTaskDaily();
                CCGlobalVariable.isHasDailyTasks_ = false;
            }
            else if (taskType1 == 2)
            {
                GM.current.playerClub.saveTaskDailyAward();
                CCGlobalVariable.isHasDailyRewardTasks_ = false;
            }
        }
    }

    IEnumerator gotoGuildIEnumerator;
    /// <summary>
    /// Stops an earlier guild navigation still waiting on the server, so repeated calls open only
    /// one board.
    /// </summary>
    public void GotoGuild(GuildGoto guildGoto = GuildGoto.GuildInfo)
    {
        if (gotoGuildIEnumerator != null)
            StopCoroutine(gotoGuildIEnumerator);
        gotoGuildIEnumerator = IEGotoGuild(guildGoto);
        StartCoroutine(gotoGuildIEnumerator);
    }

    private IEnumerator IEGotoGuild(GuildGoto guildGoto = GuildGoto.GuildInfo)
    {
        // Below level 10, a localized message shows for 1.5 seconds and nothing is fetched.
        if (GM.current.playerClub.level < 10)
        {
            CMM.current.ui.showSingletonMessage(l.localize("俱乐部等级达到10级后开放此功能"), 1.5f);
            yield break;
        }
        getClubSocietyIdWrapper getsocietyIdW = new getClubSocietyIdWrapper();
        yield return StartCoroutine(getsocietyIdW.sync());
        if (getsocietyIdW.hasServerError)
            yield break;
        getsocietyIdW.syncToMemory();
        // societyId is refreshed by the sync above. When it is -1 the base-info board opens;
        // otherwise the info board opens at the requested section.
        if (GM.current.playerClub.societyId == -1)
            CMM.current.ui.show<GuildBaseInfoBoard>();
        else
            CMM.current.ui.show<GuildInfoBoard>().Show(guildGoto);
    }

    public void GotoQualitying()
    {
        StartCoroutine(IEGotoQualitying());
    }

    private IEnumerator IEGotoQualitying()
    {
        // The required level comes from ConstData.qualifingLv, and the same value is put into the
        // localized message.
        ConstData constData = CCEntityFactory.create<ConstData>((int)Entity_type.constData);
        if (GM.current.playerClub.level < constData.qualifingLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级后开放此功能", constData.qualifingLv)), 1.5f);
            yield break;
        }
        // lastShowBoard is reset and then set to this board's name before the board is shown.
        GM.current.resetLastShowBoard();
        GM.current.lastShowBoard = "QualifyingBoard";
        CMM.current.ui.showScale<QualifyingBoard>();
        yield return new WaitForEndOfFrame();
    }
}
