/*
 * Shows the guild ranking board with two tabs, own server and all servers. Each tab click goes
 * through buttonSelect, which increments rankRequestSerial_ and clears the three containers, then
 * starts a coroutine that fetches the list through a request wrapper. When the reply arrives, the
 * coroutine compares the serial it saved with the current one and drops the reply if another tab
 * was clicked meanwhile. Otherwise it stores the data, shows the champion through LoadTop and
 * passes the list to load, which adds one row per frame. Enabling the board opens the own-server
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class GuildRankingsBoard : CCMaskBehaviour {
    [SerializeField]
    protected Button  allServerGuildBtn_;                                         //点击可以切换到全服公会排行榜
    [SerializeField]
    protected Button  myServerGuildBtn_;                                          //点击可以切换到本服公会排行榜
    [SerializeField]
    protected GameObject  myServerGuildSelect_;                                          //本服公会选中状态
    [SerializeField]
    protected GameObject  allServerGuildSelect_;                                         //全服公会排行榜选中状态
    [SerializeField]
    protected Button  GuildRuleButton_;
    [SerializeField]
    private Text tip_;                                                    //排行榜中显示裸服没有数据
    [SerializeField]
    protected GameObject  myServerTitleTop_;
    [SerializeField]
    protected GameObject  allServerTitleTop_;
    [SerializeField]
    protected GameObject  noChampion;//暂无冠军
    [SerializeField]
    private RectTransform topConter_;
    [SerializeField]
    private RectTransform conter_;
    [SerializeField]
    private RectTransform lastconter_;

    /// <summary>
    /// Last fetched own-server champion, own-guild entry and list; the three matching fields below
    /// hold the all-server results.
    /// </summary>
    private SocietyRankData topRankMyServer_;
    private SocietyRankData myRankMyServer_;
    private SocietyRankData[] rankDataMyServer_;
    private SocietyRankData topRankAllServer_;
    private SocietyRankData myRankAllServer_;
    private SocietyRankData[] rankDataAllServer_;
    /// <summary>
    /// Row-building coroutine started by load, kept so the next load can stop it.
    /// </summary>
    private IEnumerator reloadGuildRankIEnumerator_;
    private int lastWeekMatchLevel_;
    /// <summary>
    /// Incremented by buttonSelect on every tab switch. Each fetch coroutine captures it at start
    /// and drops its result if it has changed, so only the latest request fills the board.
    /// </summary>
    private int rankRequestSerial_;

    private void Awake()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33959))
        {
            IFix.WrappersManagerImpl.GetPatch(33959).__Gen_Wrap_2(this); return;
        }

        // Listeners are added once here, so each click runs its handler once.
        allServerGuildBtn_.onClick.AddListener(allServerGuildClick);
        myServerGuildBtn_.onClick.AddListener(myServerGuildClick);
        GuildRuleButton_.onClick.AddListener(GuildRuleButton_click);
    }

    private void OnEnable()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33990))
        {
            IFix.WrappersManagerImpl.GetPatch(33990).__Gen_Wrap_2(this); return;
        }

        // The champion placeholder starts hidden; LoadTop decides whether it shows.
        noChampion.SetActive(false);
        myServerGuildClick();
    }

    IEnumerator GuildRankings()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33982))
        {
            return IFix.WrappersManagerImpl.GetPatch(33982).__Gen_Wrap_11(this);
        }

        // Returns this routine's enumerator unless a registered patch supplies one.
        return GuildRankingsRoutine();
    }

    IEnumerator GuildRankingsRoutine()
    {
        // Captured before the request and compared after the reply, because the request can take
        // several frames.
        int serial = rankRequestSerial_;
        var getRank = new GetSocietyRankWrapper();
        getRank.societyId = GM.current.playerClub.societyId;
        yield return StartCoroutine(getRank.sync());
        if (!getRank.hasServerError)
        {
            getRank.syncToMemory();
            // A tab switch during the wait has changed the serial, so this stale reply stops here
            // and does not write over the other tab's rows.
            if (serial != rankRequestSerial_)
            {
                yield break;
            }
            rankDataMyServer_ = getRank.list;
            myRankMyServer_ = getRank.selfInfo;
            topRankMyServer_ = getRank.champion;
            // The tip appears when the list is null or empty.
            tip_.gameObject.SetActive(rankDataMyServer_ == null || rankDataMyServer_.Length == 0);
            tip_.text = "没有本服公会排行信息！";
            LoadTop(topRankMyServer_, false);
            load(rankDataMyServer_, myRankMyServer_, false);
        }
    }

    IEnumerator AllServerGuildRankings()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33962))
        {
            return IFix.WrappersManagerImpl.GetPatch(33962).__Gen_Wrap_11(this);
        }

        return AllServerGuildRankingsRoutine();
    }

    IEnumerator AllServerGuildRankingsRoutine()
    {
        // Same flow as the own-server routine, but it uses the world-rank wrapper and fills
        // lastconter_.
        int serial = rankRequestSerial_;
        var getRank = new GetSocietyWorldRankWrapper();
        getRank.societyId = GM.current.playerClub.societyId;
        yield return StartCoroutine(getRank.sync());
        if (!getRank.hasServerError)
        {
            getRank.syncToMemory();
            if (serial != rankRequestSerial_)
            {
                yield break;
            }
            rankDataAllServer_ = getRank.list;
            myRankAllServer_ = getRank.selfInfo;
            topRankAllServer_ = getRank.champion;
            tip_.gameObject.SetActive(rankDataAllServer_ == null || rankDataAllServer_.Length == 0);
            tip_.text = "没有全服公会排行信息！";
            // On the all-server tab LoadTop only hides the placeholder, so no champion row is
            // added.
            LoadTop(topRankAllServer_, true);
            load(rankDataAllServer_, myRankAllServer_, true);
        }
    }

    private void GuildRuleButton_click()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33989))
        {
            IFix.WrappersManagerImpl.GetPatch(33989).__Gen_Wrap_2(this); return;
        }

        // Opens the LeagueRule view with the guild rules and sets its title.
        CMM.current.playSoundEffect("Audio/hitButton");
        var lgameView = CMM.current.ui.show<LeagueRule>();
        lgameView.load(RuleType.GuildRule);
        lgameView.setTitleText("排行规则");
    }

    private void buttonSelect(bool current)
    {
        if (IFix.WrappersManagerImpl.IsPatched(33961))
        {
            IFix.WrappersManagerImpl.GetPatch(33961).__Gen_Wrap_51(this, current); return;
        }

        // Incremented before anything else, so a fetch still in flight for the other tab is
        // dropped when its reply arrives.
        rankRequestSerial_++;
        myServerGuildSelect_.SetActive(current);
        allServerGuildSelect_.SetActive(!current);
        myServerTitleTop_.SetActive(current);
        allServerTitleTop_.SetActive(!current);
        // The champion container is visible only on the own-server tab (current is true).
        topConter_.gameObject.SetActive(current);
        // All three containers are emptied, so the new tab starts with no rows.
        UIExtend.CCRemoveAllChildren(topConter_);
        UIExtend.CCRemoveAllChildren(conter_);
        UIExtend.CCRemoveAllChildren(lastconter_);
    }

    private void myServerGuildClick()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33981))
        {
            IFix.WrappersManagerImpl.GetPatch(33981).__Gen_Wrap_2(this); return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        // buttonSelect has to run before the fetch starts, so the fetch captures the new serial.
        buttonSelect(true);
        StartCoroutine(GuildRankings());
    }

    public void allServerGuildClick()
    {
        if (IFix.WrappersManagerImpl.IsPatched(33960))
        {
            IFix.WrappersManagerImpl.GetPatch(33960).__Gen_Wrap_2(this); return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        buttonSelect(false);
        StartCoroutine(AllServerGuildRankings());
    }

    public void load(SocietyRankData[] rankData, SocietyRankData selfRankData, bool isAllServer)
    {
        if (IFix.WrappersManagerImpl.IsPatched(33970))
        {
            IFix.WrappersManagerImpl.GetPatch(33970).__Gen_Wrap_186(this, rankData, selfRankData, isAllServer); return;
        }

        // Stopping the earlier builder stops two coroutines adding rows to the containers at once.
        if (reloadGuildRankIEnumerator_ != null)
        {
            StopCoroutine(reloadGuildRankIEnumerator_);
        }
        reloadGuildRankIEnumerator_ = IELoad(rankData, selfRankData, isAllServer);
        StartCoroutine(reloadGuildRankIEnumerator_);
    }

    IEnumerator IELoad(SocietyRankData[] rankData, SocietyRankData selfRankData, bool isAllServer)
    {
        if (IFix.WrappersManagerImpl.IsPatched(33971))
        {
            return IFix.WrappersManagerImpl.GetPatch(33971).__Gen_Wrap_854(this, rankData, selfRankData, isAllServer);
        }

        return IELoadRoutine(rankData, selfRankData, isAllServer);
    }

    IEnumerator IELoadRoutine(SocietyRankData[] rankData, SocietyRankData selfRankData, bool isAllServer)
    {
        // Own-server rows go into conter_ and all-server rows into lastconter_.
        RectTransform rectTransform = conter_;
        if (isAllServer)
        {
            rectTransform = lastconter_;
        }
        // A null list adds nothing, not even the own-guild row.
        if (rankData != null)
        {
            // The own-guild entry goes first with Pos_First; a rank of -99 skips it.
            if (selfRankData != null && selfRankData.rank != -99)
            {
                CMM.current.ui.show<RankSociety>(rectTransform).loadSocietyData(selfRankData, isAllServer, SocietyPos.Pos_First);
            }

            // Yielding after each row spreads the work across frames, so a list of 50 entries
            // finishes after 50 frames.
            for (int i = 0, n = rankData.Length; i < n; i++)
            {
                CMM.current.ui.show<RankSociety>(rectTransform).loadSocietyData(rankData[i], isAllServer, SocietyPos.Pos_Normal);
                yield return new WaitForEndOfFrame();
            }
        }
    }

    private void LoadTop(SocietyRankData topRankData, bool isAllServer)
    {
        if (IFix.WrappersManagerImpl.IsPatched(33966))
        {
            IFix.WrappersManagerImpl.GetPatch(33966).__Gen_Wrap_222(this, topRankData, isAllServer); return;
        }

        // The all-server tab shows neither a champion row nor the placeholder.
        if (isAllServer)
        {
            noChampion.SetActive(false);
            return;
        }

        // A null champion, or one with rank -99, shows the "no champion" placeholder instead of a
        // row.
        if (topRankData != null && topRankData.rank != -99)
        {
            noChampion.SetActive(false);
            CMM.current.ui.show<RankSociety>(topConter_).loadSocietyData(topRankData, isAllServer, SocietyPos.Pos_Top);
        }
        else
        {
            noChampion.SetActive(true);
        }
    }
}
