/*
 * Shows a two-tab panel with a guild cup match's log and its statistics. Awake wires the close and
 * tab buttons, and Start opens the log tab. Each tab click updates the tab highlight and the
 * visible panel. It then starts a coroutine that requests data for the player club's matchId,
 * stops on a server error, and passes the result to a reload overload that rebuilds that tab's
 * item list. Data is fetched again on every tab click, and nothing is cached on this board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupMatchGuildLogBoard : CCMaskBehaviour {
    [SerializeField] protected Button logBtn_;
    [SerializeField] protected Button statisticsBtn_;
    [SerializeField] protected GameObject logSelect_;
    [SerializeField] protected GameObject statisticsSelect_;
    [SerializeField] protected RectTransform logContentTrans_;
    [SerializeField] protected RectTransform statisticsContentTrans_;
    [SerializeField] protected Button BtnClose_;
    [SerializeField] protected RectTransform statisticsSelfContentTrans_;
    [SerializeField] protected Text title;
    void Awake() {
        BtnClose_.onClick.AddListener(CloseClick);
        logBtn_.onClick.AddListener(LogClick);
        statisticsBtn_.onClick.AddListener(StatisticsClick);
    }

    void Start() {
        LogClick();
    }

    void CloseClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        GM.current.playerClub.RestoreParticle();
        UIExtend.CCClose(transform, true);
    }

    /// <summary>
    /// The two highlight objects are kept mutually exclusive, so exactly one tab looks selected.
    /// </summary>
    void buttonSelect(bool log) {
        logSelect_.SetActive(log);
        statisticsSelect_.SetActive(!log);
    }

    //自己创建panel名字改为content,通过其父节点的父节点
    void panelSelect(bool log) {
        // This depends on the scene hierarchy being exactly two levels deep. If a level is added
        // or removed, the wrong object is toggled.
        logContentTrans_.parent.parent.gameObject.SetActive(log);
        statisticsContentTrans_.parent.parent.gameObject.SetActive(!log);
    }
    void LogClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        buttonSelect(true);
        panelSelect(true);
        StartCoroutine(LoadLogData());
    }

    public void StatisticsClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        buttonSelect(!true);
        panelSelect(!true);
        StartCoroutine(LoadStatisticsData());
    }

    IEnumerator LoadLogData() {
        GetSocietyCupMatchLog request = new GetSocietyCupMatchLog();
        request.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) { yield break; }
        request.syncToMemory();
        // The overload is chosen by the array's element type, so CupMatchGuildLog[] goes to the
        // log version.
        StartCoroutine(reload(request.guildMatchLogs));
    }

    protected IEnumerator reload(CupMatchGuildLog[] guildMatchLogs) {
        // When the list is null or empty, the title object is shown and the method returns before
        // the log content is cleared.
        if (guildMatchLogs == null || guildMatchLogs.Length <= 0) {
            title.gameObject.SetActive(true);
            yield break;
        }

        title.gameObject.SetActive(false);
        UIExtend.CCRemoveAllChildren(logContentTrans_);
        for (int i = 0, max = guildMatchLogs.Length; i < max; i++) {
            // The array is read from its end. With three logs, the rows are created from index 2,
            // then 1, then 0, which reverses the server's order.
            CupMatchGuildLog item = guildMatchLogs[max - 1 - i];
            CMM.current.ui.show<CupMatchGuildLogItem>(logContentTrans_).loadData(item);
        }
    }

    IEnumerator LoadStatisticsData() {
        GetSocietyCupMatchStatistics request = new GetSocietyCupMatchStatistics();
        request.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError) { yield break; }
        request.syncToMemory();
        StartCoroutine(reload(request.clubStatisticsData));
    }

    protected IEnumerator reload(ClubStatisticsData[] clubStatisticsData) {
        // A null array returns before anything is cleared. An empty array clears both lists and
        // still adds the summary item.
        if (clubStatisticsData == null) { yield break; }
        UIExtend.CCRemoveAllChildren(statisticsContentTrans_);
        UIExtend.CCRemoveAllChildren(statisticsSelfContentTrans_);

        // The summary item receives the whole array, while the loop below adds one row per entry.
        CMM.current.ui.show<GuildStatisticsDataItem>(statisticsSelfContentTrans_).loadData(clubStatisticsData);
        for (int i = 0, max = clubStatisticsData.Length; i < max; i++) {
            ClubStatisticsData item = clubStatisticsData[i];
            CMM.current.ui.show<ClubStatisticsDataItem>(statisticsContentTrans_).loadData(item);
        }
    }
}
