/*
 * Shows the guild task board. On enable it subscribes to player club changes, fetches society
 * tasks from the server through GetSocietyTasksWrapper, stores the task limit, and then starts
 * reload with the club's sorted tasks. reload writes the club's society counters into the header
 * texts. It then either rebuilds the GuildTaskItem list one item per frame when the count differs,
 * or refreshes the existing items in place and reselects the previous task. Selection goes through
 * doSelectItem to the SelectGuildTask panel, and Load and onDataChanged both stop the previous
 * reload through reloadRoutine_ before starting another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GuildTaskBoard : MonoBehaviour, IBackBoard
{

    [SerializeField]
    protected Text SocietyCount_;
    [SerializeField]
    protected Text SocietySum_;
    [SerializeField]
    protected Text SocietyLeaguePoints_;
    [SerializeField]
    protected Text SocietySocietyMoney_;
    [SerializeField]
    protected Text ReputationPoints_;

    [SerializeField]
    protected Button BtnSocietyCount_;
    [SerializeField]
    protected Button BtnSocietySum_;
    [SerializeField]
    protected Button BtnSocietyLeaguePoints_;
    [SerializeField]
    protected Button BtnSocietySocietyMoney_;
    [SerializeField]
    protected Button BtnReputationPoints_;

    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected SelectGuildTask selectGuildTask_;
    [SerializeField]
    protected Text LastText_;

    /// <summary>
    /// Rows currently under contentTrans_, in the same order as the task array given to reload;
    /// their count decides between a rebuild and an in-place refresh.
    /// </summary>
    [SerializeField]
    protected List<GuildTaskItem> guildTaskItems;
    /// <summary>
    /// Maximum task count from the last successful server sync, used in the remaining-count text.
    /// </summary>
    [HideInInspector]
    public int TaskLimit;

    /// <summary>
    /// Set by showTopLine; hideTopLine acts only once this is true.
    /// </summary>
    bool toBattleFlag_ = false;
    /// <summary>
    /// Handle to the running reload, so that it can be stopped before a new one starts.
    /// </summary>
    Coroutine reloadRoutine_;
    void Start()
    {
        BtnSocietyCount_.onClick.AddListener(SocietyCountClick);
        BtnSocietySum_.onClick.AddListener(SocietySumClick);
        BtnSocietyLeaguePoints_.onClick.AddListener(SocietyLeaguePointsClick);
        BtnSocietySocietyMoney_.onClick.AddListener(SocietySocietyMoneyClick);
        BtnReputationPoints_.onClick.AddListener(ReputationPointsClick);
    }


    /// <summary>
    /// Each header button plays the click sound and opens a CommonTip with its ClassType and a
    /// fixed number.
    /// </summary>
    void SocietyCountClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commonTip = CMM.current.ui.show<CommonTip>();
        commonTip.loadData(ClassType.SocietyCount, 8);
    }

    void SocietySumClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commonTip = CMM.current.ui.show<CommonTip>();
        commonTip.loadData(ClassType.SocietySum, 9);
    }

    void SocietyLeaguePointsClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commonTip = CMM.current.ui.show<CommonTip>();
        commonTip.loadData(ClassType.SocietyLeaguePoints, 11);
    }

    void SocietySocietyMoneyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commonTip = CMM.current.ui.show<CommonTip>();
        commonTip.loadData(ClassType.SocietyMoney, 13);
    }

    void ReputationPointsClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CommonTip commonTip = CMM.current.ui.show<CommonTip>();
        commonTip.loadData(ClassType.SocietyReputationPoints, 12);
    }


    IEnumerator Load()
    {
        GetSocietyTasksWrapper wrapper = new GetSocietyTasksWrapper();
        // The request runs as a nested coroutine. On a server error the board keeps what it
        // already showed, and TaskLimit is not updated.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        // Server data is copied to memory before SortSocietyTask reads the club's tasks below.
        wrapper.syncToMemory();
        TaskLimit = wrapper.maxTaskCount;
        if (reloadRoutine_ != null)
        {
            StopCoroutine(reloadRoutine_);
        }
        reloadRoutine_ = StartCoroutine(reload(GM.current.playerClub.SortSocietyTask()));
        yield return new WaitForEndOfFrame();
    }

    protected IEnumerator reload(SocietyTask[] societyTasks)
    {
        SocietyCount_.text = GM.current.playerClub.societyCount.ToString();
        SocietySum_.text = GM.current.playerClub.societySum.ToString();
        SocietyLeaguePoints_.text = GM.current.playerClub.society.leaguePoints.ToString();
        SocietySocietyMoney_.text = GM.current.playerClub.society.societyMoney.ToString();
        ReputationPoints_.text = GM.current.playerClub.society.reputationPoints.ToString();
        // With no tasks, only the header texts change; the list and the remaining-count text stay
        // as they were.
        if (societyTasks == null)
        {
            yield break;
        }
        var taskSocietyDailys = GM.current.playerClub.taskSocietyDailys;
        // Rules are copied into a list once per reload, so that each task's lookup reuses it.
        var societyTaskRules = new List<SocietyTaskRule>(CCEntityFactory.createBySource<SocietyTaskRule>());
        // Rows are rebuilt only when the count changes. An array of the same length reuses rows by
        // index, so row i shows task i.
        if (guildTaskItems.Count != societyTasks.Length)
        {
            // Clearing the selection first lets the first created row become selected in the loop
            // below.
            selectGuildTask_.selectGuildTaskItem_ = null;
            UIExtend.CCRemoveAllChildren(contentTrans_);
            guildTaskItems.Clear();
            for (int i = 0, l = societyTasks.Length; i < l; i++)
            {
                SocietyTask task = societyTasks[i];
                SocietyTaskRule taskRule = societyTaskRules.FirstOrDefault(a => a.id == task.taskId);
                TaskSocietyDaily taskSocietyDaily = taskSocietyDailys.FirstOrDefault(a => a.taskId == task.taskId);
                GuildTaskItem item = CMM.current.ui.show<GuildTaskItem>(contentTrans_);
                item.loadData(taskRule, task, taskSocietyDaily);
                guildTaskItems.Add(item);
                if (selectGuildTask_.selectGuildTaskItem_ == null)
                {
                    doSelectItem(item);
                }
                // One row is created per frame. If this coroutine is stopped partway, the list
                // stays partial, and the next reload rebuilds it when its count differs.
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            // Remembers the selected task id before the rows are reloaded, or -1 if nothing is
            // selected.
            int lastTaskID = (selectGuildTask_.selectGuildTaskItem_ != null) ? selectGuildTask_.selectGuildTaskItem_.stask_.taskId : -1;
            for (int i = 0, l = societyTasks.Length; i < l; i++)
            {
                SocietyTask task = societyTasks[i];
                SocietyTaskRule taskRule = societyTaskRules.FirstOrDefault(a => a.id == task.taskId);
                TaskSocietyDaily taskSocietyDaily = taskSocietyDailys.FirstOrDefault(a => a.taskId == task.taskId);
                guildTaskItems[i].loadData(taskRule, task, taskSocietyDaily);
            }
            if (selectGuildTask_.selectGuildTaskItem_ != null && lastTaskID != -1)
            {
                // If no row has that id any more, FirstOrDefault gives null and that null is
                // passed to the panel.
                GuildTaskItem guildTaskItem = guildTaskItems.FirstOrDefault(a => a.stask_.taskId == lastTaskID);
                doSelectItem(guildTaskItem);
            }
        }
        // Remaining count is TaskLimit minus completed and currently held tasks; for example, a
        // limit of 5, 2 completed and 1 held gives "2/5".
        LastText_.text = string.Format("剩余执行任务的次数:{0}/{1}", TaskLimit - GM.current.playerClub.completedCount - GM.current.playerClub.haveSocietyTaskNum, TaskLimit);
    }
    public void doSelectItem(GuildTaskItem selectItem)
    {
        selectGuildTask_.loadData(selectItem);
    }



    void onDataChanged()
    {
        // Each data change stops any running reload before starting a new one, so reloads do not
        // overlap.
        if (reloadRoutine_ != null)
        {
            StopCoroutine(reloadRoutine_);
        }
        reloadRoutine_ = StartCoroutine(reload(GM.current.playerClub.SortSocietyTask()));
    }
    void OnEnable()
    {
        GM.current.playerClub.addEventListener(onDataChanged);
        // The parent GuildInfoBoard is looked up on every enable, before hideTopLine uses it.
        guildInfoBoard_ = GetComponentInParent<GuildInfoBoard>();
        hideTopLine();
        StartCoroutine(Load());
    }

    void OnDisable()
    {
        // Unsubscribes only while GM is alive and the club is set.
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }
    }
    GuildInfoBoard guildInfoBoard_;
    public void hideTopLine()
    {
        // Restores the parent board's top line only after showTopLine has set toBattleFlag_, and
        // moves the parent last among its siblings so it draws above them.
        if (toBattleFlag_ && guildInfoBoard_ != null && !guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = true;
            guildInfoBoard_.transform.SetAsLastSibling();
        }
    }

    public void showTopLine()
    {
        // Relies on guildInfoBoard_ set in OnEnable. It turns the parent's top line off and sets
        // toBattleFlag_, so that the next OnEnable brings the top line back through hideTopLine.
        if (guildInfoBoard_.displayUponTopLine)
        {
            guildInfoBoard_.displayUponTopLine = false;
            toBattleFlag_ = true;
        }
    }

    public void back()
    {

    }
}
