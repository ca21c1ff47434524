/*
 * Shows one team's guild league reports in two tabs, a match log list and club statistics.
 * LoadData stores the team id, sets the title and opens the log tab. Each tab click highlights its
 * button, shows its panel and starts a coroutine that fetches from the server. Unless the server
 * reports an error, that coroutine rebuilds the panel through a reload overload.
 */
using System.Collections;
using System.Collections.Generic;
using IFix.Core;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class GuildMatchLogBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text Title_;
    [SerializeField]
    protected Button logBtn_;
    [SerializeField]
    protected Button statisticsBtn_;
    [SerializeField]
    protected GameObject logSelect_;
    [SerializeField]
    protected GameObject statisticsSelect_;
    [SerializeField]
    protected RectTransform logContentTrans_;
    [SerializeField]
    protected RectTransform statisticsContentTrans_;
    [SerializeField]
    protected Button BtnClose_;
    [SerializeField]
    protected RectTransform statisticsSelfContentTrans_;

    private int showTeamId_;

    private void Awake()
    {
        BtnClose_.onClick.AddListener(CloseClick);
        logBtn_.onClick.AddListener(LogClick);
        statisticsBtn_.onClick.AddListener(StatisticsClick);
    }

    public void LoadData(int showTeamId)
    {
        showTeamId_ = showTeamId;

        // The title uses the player club's capitalized form of the team number.
        Title_.text = string.Format("{0}队联赛战报", GM.current.playerClub.getCapitalizationNum(showTeamId_));

        LogClick();
    }

    private void CloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        UIExtend.CCClose(transform);
    }


    //是否选中战报Log
    private void buttonSelect(bool log)
    {
        // One highlight is active at a time; true selects the log tab.
        logSelect_.SetActive(log);
        statisticsSelect_.SetActive(!log);
    }

    private void panelSelect(bool log)
    {
        // The grandparent of each content transform is toggled, so the whole container around the
        // list is hidden, not just the list.
        logContentTrans_.parent.parent.gameObject.SetActive(log);
        statisticsContentTrans_.parent.parent.gameObject.SetActive(!log);
    }

    private void LogClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        buttonSelect(true);
        panelSelect(true);
        // Every tab click fetches again, and nothing is cached between clicks.
        StartCoroutine(LoadLogData());
    }

    public void StatisticsClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        buttonSelect(false);
        panelSelect(false);
        StartCoroutine(LoadStatisticsData());
    }

    private IEnumerator LoadLogData()
    {

        var wrapper = new GetGuildMatchLogWrapper();
        wrapper.teamId = showTeamId_;
        yield return StartCoroutine(wrapper.sync());

        // On a server error the panel keeps its earlier content.
        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        StartCoroutine(reload(wrapper.guildMatchLogs));
    }

    [IDTag(0)]
    protected IEnumerator reload(GuildMatchLog[] guildMatchLogs)
    {
        if (guildMatchLogs == null)
            yield break;

        // Sorted newest first by recordTime. Old rows are cleared only after the null check, so a
        // null array leaves earlier rows in place.
        var logs = guildMatchLogs.OrderByDescending(a => a.recordTime.Ticks).ToArray();

        UIExtend.CCRemoveAllChildren(logContentTrans_);
        for (int i = 0, imax = logs.Length; i < imax; ++i)
        {
            var log = logs[i];
            CMM.current.ui.show<GuildMatchLogItem>(logContentTrans_).loadData(log);
        }
    }

    private IEnumerator LoadStatisticsData()
    {
        var wrapper = new GuildMatchStatisticsWrapper();
        wrapper.teamId = showTeamId_;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();
        StartCoroutine(reload(wrapper.clubStatisticsData));
    }

    [IDTag(1)]
    protected IEnumerator reload(ClubStatisticsData[] clubStatisticsData)
    {
        if (clubStatisticsData == null)
        {
            yield break;
        }

        UIExtend.CCRemoveAllChildren(statisticsContentTrans_);
        UIExtend.CCRemoveAllChildren(statisticsSelfContentTrans_);
        // The whole array goes to a single summary item in the self section, then each entry gets
        // its own row in the main list.
        CMM.current.ui.show<GuildStatisticsDataItem>(statisticsSelfContentTrans_).loadData(clubStatisticsData);
        for (int i = 0, imax = clubStatisticsData.Length; i < imax; ++i)
        {
            var log = clubStatisticsData[i];
            CMM.current.ui.show<ClubStatisticsDataItem>(statisticsContentTrans_).loadData(log);
        }
    }
}
