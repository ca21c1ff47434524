/*
 * Shows a guild match log. LoadData stores a team id and starts a coroutine that fetches match
 * statistics from the server, fills the round label and both guild headers, and then lists
 * per-club statistics for the player's own side. Each header entry receives this board and can
 * call LoadLog to switch the list between sides. LoadLog reuses the cached wrapper instead of
 * fetching again. LoadLog depends on LoadStatisticsData having finished, because it reads
 * statisticsWrapper_ without a null check.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildMatchLogBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    protected PRIVORAGuildLeagueLogPlayerInfo myGuild_;

    [SerializeField]
    protected PRIVORAGuildLeagueLogPlayerInfo pkGuild_;

    [SerializeField]
    protected Text round_;

    [SerializeField]
    protected RectTransform statisticsGuildContentTrans_;

    [SerializeField]
    protected RectTransform statisticsContentTrans_;

    [SerializeField]
    protected Button btnClose_;

    /// <summary>
    /// Handle of the running list-building coroutine, kept so that a side switch can stop it before
    /// starting another.
    /// </summary>
    protected Coroutine loadCoroutine_;
    /// <summary>
    /// Last successfully synced statistics; it stays null until a fetch returns without a server
    /// error.
    /// </summary>
    private PRIVORAGuildMatchStatisticsWrapper statisticsWrapper_;
    private int showTeamId_;
    void Awake()
    {
        btnClose_.onClick.AddListener(CloseClick);
    }

    public void LoadData(int showTeamId)
    {
        showTeamId_ = showTeamId;
        StartCoroutine(LoadStatisticsData());
    }

    void CloseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        this.transform.PRIVORAClose(true);
    }

	IEnumerator LoadStatisticsData()
	{
	    PRIVORAGuildMatchStatisticsWrapper wrapper = new PRIVORAGuildMatchStatisticsWrapper();
        wrapper.teamId = showTeamId_;
        yield return StartCoroutine(wrapper.sync());

	    // On a server error the board keeps its current layout, with no round text, headers or
	    // list filled in.
	    if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        statisticsWrapper_ = wrapper;
	    // A round of zero or less leaves the round label's existing text in place.
	    if (wrapper.battleRound > 0)
	    {
	        round_.text = string.Format("ROUND <i>{0}</i>", wrapper.battleRound);
	    }

    
	    myGuild_.Show(wrapper.mySociety, this);
	    pkGuild_.Show(wrapper.enemySociety, this);
	   
	    loadCoroutine_ = StartCoroutine(reload(statisticsWrapper_.myClubStatisticsDatas, statisticsWrapper_.mySociety));
	}
    
	public void LoadLog(PRIVORAMatchSociety matchSociety)
	{
	    if (loadCoroutine_ != null)
	    {
	        StopCoroutine(loadCoroutine_);
	    }
	    // The own side is chosen only when the society id matches the player's society and the
	    // team id matches the shown team. Any other society shows the enemy data, including the
	    // player's own society under a different team.
	    if (matchSociety.id == DFCGM.current.PRIVORAPlayerClub.societyId && matchSociety.teamId == showTeamId_)
	    {
	        loadCoroutine_ = StartCoroutine(reload(statisticsWrapper_.myClubStatisticsDatas, statisticsWrapper_.mySociety));
	    }
	    else
	    {
	        loadCoroutine_ = StartCoroutine(reload(statisticsWrapper_.enemyClubStatisticsDatas, statisticsWrapper_.enemySociety));
	    }
	}

	protected IEnumerator reload(PRIVORAClubStatisticsData[] clubStatisticsData,PRIVORAMatchSociety matchSociety)
    {
        // A null array leaves the previous rows in place, because clearing happens only after this
        // check.
        if (clubStatisticsData == null)
        {
            yield break;
        }

        statisticsContentTrans_.CCRemoveAllChildren();
        statisticsGuildContentTrans_.CCRemoveAllChildren();

        // One summary row for the whole guild goes into its own container, and then one row per
        // club follows in array order.
        CMM.current.ui.show<PRIVORAGuildStatisticsDataItem>("Prefabs/UI/Guild/", statisticsGuildContentTrans_).loadData(clubStatisticsData, matchSociety);
        for (int i = 0, imax = clubStatisticsData.Length; i < imax; i++)
	    {
	        var statistics = clubStatisticsData[i];

	        CMM.current.ui.show<PRIVORAClubStatisticsDataItem>("Prefabs/UI/Guild/", statisticsContentTrans_).loadData(statistics);
	    }
    }  
}
