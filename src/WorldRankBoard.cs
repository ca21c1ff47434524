/*
 * Shows a world ranking board with two tabs: the current ranking and a cross-server
 * previous-period ranking. Each tab click fetches its own request into shared fields (worldlist,
 * selfinfo, championinfo). Any fetch still running from the other tab is stopped first. load then
 * rebuilds the display: it clears the containers, shows the champion and title rows, and builds
 * showWorldlist with the player's own entry first. A UIWarpContent finally renders rows from that
 * array through onInitializeItem. The isServer flag set by the tabs reaches each non-self row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class WorldRankBoard : CCMaskBehaviour
{
    //上周排行榜按钮
    [SerializeField]
    private Button lastWeekBtn_;
    //本周排行榜按钮
    [SerializeField]
    private Button weekBtn_;
    //上周上期选中
    [SerializeField]
    private GameObject weekSelect_;
    //本周选中状态
    [SerializeField]
    private GameObject lastWeekSelect_;
    //提示文字
    [SerializeField]
    private Text tip_;
    //本周个人排行
    [SerializeField]
    private RectTransform conter_;
    //上周排行
    [SerializeField]
    private RectTransform lastconter_;
    //最高排行
    [SerializeField]
    private RectTransform selfConter_;
    //本周排行底层滚动条
    [SerializeField]
    protected Scrollbar scrollbar_;
    //上周排行底层滚动条
    [SerializeField]
    protected Scrollbar lastScrollbar_;
    //本周标题栏
    [SerializeField]
    private GameObject title1;
    //上周标题栏
    [SerializeField]
    private GameObject title2;
    
    [SerializeField]
    private Button ruleBtn_;
    [SerializeField]
    private Text rewardtip_;

    /// <summary>
    /// Holds the running IELoad rebuild so that a new load can stop it.
    /// </summary>
    private IEnumerator reloadWorldRankIEnumerator_;//加载世界排行榜数据的协程
    /// <summary>
    /// Holds the running tab fetch. Whichever tab is clicked next stops it, so a slow earlier
    /// response cannot overwrite the newer tab.
    /// </summary>
    private Coroutine fetchCoroutine_;

    private RankWorldListInfo[] worldlist;
    private RankWorldListInfo selfinfo;
    private RankWorldListInfo championinfo;

    /// <summary>
    /// Sent to every non-self row as the last argument of RankWorldRankInfo.load. Only the
    /// previous-period tab sets it to true.
    /// </summary>
    private bool isServer;  //是否是上期排行

    private void Awake()
    {
        this.lastWeekBtn_.onClick.AddListener(this.lastWeekClick);
        this.weekBtn_.onClick.AddListener(this.weekClick);
        this.ruleBtn_.onClick.AddListener(this.RuleClick);

        // The board opens on the current-ranking tab.
        weekClick();
    }

    private void RuleClick()
    {
        CMM.current.ui.show<RankWordRuleBoard>();
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void weekClick()
    {
        weekSelect_.SetActive(true);
        lastWeekSelect_.SetActive(false);
        // The column label reads "reward" on this tab and "server" on the previous-period tab.
        rewardtip_.text = "奖励";
        isServer = false;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (fetchCoroutine_ != null)
            StopCoroutine(fetchCoroutine_);
        fetchCoroutine_ = StartCoroutine(OnweekClick());
    }

    private IEnumerator OnweekClick()
    {
        GetWorldRankList worldrankactivity = new GetWorldRankList();
        yield return StartCoroutine(worldrankactivity.sync());
        if (worldrankactivity.hasServerError)
        {
            yield break;
        }
        worldrankactivity.syncToMemory();
        this.worldlist = worldrankactivity.list;
        this.selfinfo = worldrankactivity.selfInfo;
        // Name, level, badge, border and highest are overwritten with the local player's club
        // values, whatever the server returned for them.
        selfinfo.name = GM.current.playerClub.name;
        selfinfo.level = GM.current.playerClub.level;
        selfinfo.badgeId = GM.current.playerClub.badgeId;
        selfinfo.borderId = GM.current.playerClub.borderId;
        selfinfo.highest = GM.current.playerClub.highest;
        // Only this tab provides a champion. The previous-period tab clears it, which makes IELoad
        // show title2.
        this.championinfo = worldrankactivity.champion;

        // An empty list shows the "no world ranking yet" tip, but the board still rebuilds, with
        // zero rows.
        if (this.worldlist.Length < 1){
            tip_.text = "暂无世界排行消息！";
            tip_.gameObject.SetActive(true);
        }else
            tip_.gameObject.SetActive(false);

        load(this.worldlist, this.selfinfo, this.championinfo);
    }

    private void lastWeekClick()
    {
        weekSelect_.SetActive(false);
        lastWeekSelect_.SetActive(true);
        rewardtip_.text = "服务器";
        isServer = true;
        CMM.current.playSoundEffect("Audio/hitButton");
        if (fetchCoroutine_ != null)
            StopCoroutine(fetchCoroutine_);
        fetchCoroutine_ = StartCoroutine(OnlastweekClick());
    }

    private IEnumerator OnlastweekClick()
    {
        GetCrossWorldRank worldrankactivity = new GetCrossWorldRank();
        yield return StartCoroutine(worldrankactivity.sync());
        if (worldrankactivity.hasServerError)
        {
            yield break;
        }
        worldrankactivity.syncToMemory();
        this.worldlist = worldrankactivity.list;

        // The previous-period response may have no self entry; selfinfo is then null and no self
        // row is shown.
        this.selfinfo = worldrankactivity.selfInfo;
        if (this.selfinfo != null)
        {
            selfinfo.name = GM.current.playerClub.name;
            selfinfo.level = GM.current.playerClub.level;
            selfinfo.badgeId = GM.current.playerClub.badgeId;
            selfinfo.borderId = GM.current.playerClub.borderId;
            selfinfo.highest = GM.current.playerClub.highest;
        }
       
        this.championinfo = null;

        if (this.worldlist.Length < 1)
        {
            tip_.text = "暂无世界排行消息！";
            tip_.gameObject.SetActive(true);
        }else
            tip_.gameObject.SetActive(false);

        load(this.worldlist, this.selfinfo, this.championinfo);
    }

    private void load(RankWorldListInfo[] worldlist, RankWorldListInfo selflist, RankWorldListInfo championinfo)
    {
        if (reloadWorldRankIEnumerator_ != null)
            StopCoroutine(reloadWorldRankIEnumerator_);
        reloadWorldRankIEnumerator_ = IELoad(worldlist, selflist, championinfo);
        StartCoroutine(reloadWorldRankIEnumerator_);
    }

    private IEnumerator IELoad(RankWorldListInfo[] worldlist, RankWorldListInfo selflist, RankWorldListInfo championinfo)
    {
        // All three containers are cleared on every rebuild, including the champion row in
        // selfConter_.
        UIExtend.CCRemoveAllChildren(conter_);
        UIExtend.CCRemoveAllChildren(selfConter_);
        UIExtend.CCRemoveAllChildren(lastconter_);

        if (championinfo != null)
        {
            // A champion without a positive badgeId gets no row and is titled like the no-champion
            // case.
            if (championinfo.badgeId > 0)
            {
                CMM.current.ui.show<RankWorldRankInfo>(selfConter_).load(championinfo, false, true, false);
                title1.SetActive(true);
                title2.SetActive(false);
            }
            else
            {
                title1.SetActive(false);
                title2.SetActive(true);
            }
        }
        else
        {
            title1.SetActive(false);
            title2.SetActive(true);
        }

        // The player's entry is prepended only when it exists and has a positive rank. Example: 50
        // listed players plus the player at rank 120 give 51 rows, with row 0 marked isSelf.
        if (selflist != null && selflist.rank > 0)
        {
            selflist.isSelf = true;
            List<RankWorldListInfo> list = worldlist.ToList();
            list.Insert(0, selflist);
            this.showWorldlist = list.ToArray();
        }
        else
            this.showWorldlist = worldlist;

        // Building the list waits until the end of the frame, after the clears above.
        yield return new WaitForEndOfFrame();

        reload(this.showWorldlist);
    }

    /// <summary>
    /// This is the array that onInitializeItem indexes. Its length is the count passed to Init, so
    /// the two must stay in step.
    /// </summary>
    private RankWorldListInfo[] showWorldlist;

    private void reload(RankWorldListInfo[] worldlist)
    {
        // Both tabs' scrollbars are reset, whichever tab is active.
        scrollbar_.value = 1;
        lastScrollbar_.value = 1;

        // The first UIWarpContent found under this board gets the row callback and the row count.
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(worldlist.Length);
    }

    /// <summary>
    /// 列表初始化
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    private void onInitializeItem(GameObject go, int dataIndex)
    {
        RankWorldRankInfo item = go.transform.GetComponent<RankWorldRankInfo>();

        // The self row passes true as its second argument and always false for the server flag.
        // Other rows pass isServer instead.
        if (showWorldlist[dataIndex].isSelf)
            item.load(showWorldlist[dataIndex], true, false, false);
        else
            item.load(showWorldlist[dataIndex], false, false, isServer);
    }
    UIWarpContent warpContent;
}
