/*
 * Fetches a cross-cup ranking from the server and shows it in a recycled scroll list. weekClick
 * starts OnweekClick, which syncs GetCrossCupRank for the player club's clickRankType. It fills
 * the club's own entry from local club data, then passes the world list, own entry and champion to
 * load. load restarts the IELoad coroutine, which rebuilds the champion slot and the showWorldlist
 * array that reload hands to UIWarpContent. onInitializeItem then reads that shared array by index
 * as rows appear, and RuleClick opens the rule board for the current rank type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScoreRankBoard : CCMaskBehaviour
{
	[SerializeField]
    Button ruleBtn_;

	[SerializeField]
	UnityEngine.RectTransform conter_;
    
	[SerializeField]
	UnityEngine.RectTransform selfConter_;


	[SerializeField]
    protected Scrollbar scrollbar_;

    [SerializeField]
    Text tip_;

	RankWorldListInfo[] worldlist;

    RankWorldListInfo championinfo;

    private void Awake()
    {
        ruleBtn_.onClick.AddListener(RuleClick);
    }

    public void weekClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnweekClick());
    }

    IEnumerator OnweekClick() {
        GetCrossCupRank instance = new GetCrossCupRank();
        instance.rankType = (int)GM.current.playerClub.clickRankType;
        yield return StartCoroutine(instance.sync());
        // On a server error nothing on the board changes, so the previous list and tip stay as
        // they were.
        if (instance.hasServerError)
        {
            yield break;
        }
        instance.syncToMemory();
        worldlist = instance.list;
        RankWorldListInfo selft_ = instance.selfInfo;
        // A rank of zero or below means the club is unranked, so its entry is dropped and no own
        // row is added. A ranked entry has its name, level, badge, border and highest overwritten
        // from the local club.
        if (selft_.rank > 0)
        {
            selft_.name = GM.current.playerClub.name;
            selft_.level = GM.current.playerClub.level;
            selft_.badgeId = GM.current.playerClub.badgeId;
            selft_.borderId = GM.current.playerClub.borderId;
            selft_.highest = GM.current.playerClub.highest;
        }
        else {
            selft_ = null;
        }
        championinfo = instance.champion;

        // An empty world list shows the tip instead, but load still runs so both containers get
        // cleared.
        if (worldlist.Length < 1)
        {
            tip_.text = "暂无排行消息！";
            tip_.gameObject.SetActive(true);
        }
        else
        {
            tip_.gameObject.SetActive(false);
        }
        load(worldlist, selft_,championinfo);
	}
    IEnumerator reloadWorldRankIEnumerator_;

    void load(RankWorldListInfo[] worldlist,RankWorldListInfo selflist,RankWorldListInfo championinfo)
    {
        // Stopping the running coroutine keeps an earlier, slower load from overwriting the list
        // after a newer click.
        if (reloadWorldRankIEnumerator_ != null)
        {
            StopCoroutine(reloadWorldRankIEnumerator_);
        }
        reloadWorldRankIEnumerator_ = IELoad(worldlist, selflist, championinfo);
        StartCoroutine(reloadWorldRankIEnumerator_);
    }

    IEnumerator IELoad(RankWorldListInfo[] worldlist, RankWorldListInfo selflist, RankWorldListInfo championinfo)
    {
        UIExtend.CCRemoveAllChildren(conter_);
        UIExtend.CCRemoveAllChildren(selfConter_);
        // The champion goes into selfConter_ only when it has a positive badgeId.
        if (championinfo != null && championinfo.badgeId > 0)
        {
            CrossCupRankInfo selfClubCrossCupRankInfo = CMM.current.ui.show<CrossCupRankInfo>(selfConter_.transform);
            selfClubCrossCupRankInfo.load(championinfo, false, true, false);
        }
        // The own entry is flagged isSelf and put in front, so a world list of 10 becomes 11 rows
        // with the club at index 0.
        if (selflist!=null&&selflist.rank>0) {
            selflist.isSelf = true;
            List<RankWorldListInfo> list = worldlist.ToList();
            list.Insert(0, selflist);
            showWorldlist = list.ToArray();
        }
        else
        {
            showWorldlist = worldlist;
        }
        yield return new WaitForEndOfFrame();
        reload(showWorldlist);
    }


	UIWarpContent warpContent;

    RankWorldListInfo[] showWorldlist;
	/// <summary>
	/// showWorldlist must already be set, because the item callback reads that field rather than
	/// this parameter.
	/// </summary>
	void reload(RankWorldListInfo[] worldlist) {
        scrollbar_.value = 1;
		warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
		warpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(onInitializeItem);
		warpContent.Init(worldlist.Length);
	}

	//对准备显示的子对象进行初始化
	void onInitializeItem(GameObject go, int dataIndex)
	{
		CrossCupRankInfo crossCup_ = go.transform.GetComponent<CrossCupRankInfo>();
        // The own row, the champion and the other rows each pass a different flag set to
        // CrossCupRankInfo.load.
        if (showWorldlist[dataIndex].isSelf)
        {
            crossCup_.load(showWorldlist[dataIndex], true, false, false);
        }
        else {
            crossCup_.load(showWorldlist[dataIndex], false, false, true);
        }
	}

    int rankType;
    void RuleClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        RuleBoard rule_ = CMM.current.ui.show<RuleBoard>();
        // Each of the four rank types picks its own rule entry, and any other type opens the board
        // without calling onload.
        if (GM.current.playerClub.clickRankType == RankType.RankSupercupMonth)
        {
            rule_.onload(48);
        }
        if (GM.current.playerClub.clickRankType == RankType.RankSupercupYear)
        {
            rule_.onload(47);
        }

        if (GM.current.playerClub.clickRankType == RankType.RankTacticiancupYear)
        {
            rule_.onload(45);
        }

        if (GM.current.playerClub.clickRankType == RankType.RankTacticiancupMonth)
        {
            rule_.onload(46);
        }
    }
}
