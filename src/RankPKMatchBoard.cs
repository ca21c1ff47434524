/*
 * Shows the PK match prize rankings in two tabs, and Awake opens the daily tab at once. Each tab
 * clears the list, plays a click sound and runs a coroutine that syncs one request. The coroutine
 * then either feeds its rankList to a UIWarpContent or shows the empty-list tip. The lastWeek
 * button requests the cumulative ranking.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class RankPKMatchBoard : CCMaskBehaviour
{
    [SerializeField]
    Button lastWeekBtn_;
    [SerializeField]
    Button weekBtn_;
    [SerializeField]
    GameObject weekSelect_;
    [SerializeField]
    GameObject lastWeekSelect_;
    [SerializeField]
    Text tip_;
    [SerializeField]
    RectTransform conter_;

    [SerializeField]
    protected Scrollbar bar_;
    UIWarpContent warpContent;

    [SerializeField]
    private Text titleText_;

    private RankPKMatchListInfo[] rankPKMatchListInfo_;
    void Awake()
    {
        lastWeekBtn_.onClick.AddListener(lastWeekClick);
        weekBtn_.onClick.AddListener(weekClick);
        // Loads the daily ranking as soon as the board wakes.
        weekClick();
    }

    void weekClick()
    {
        weekSelect_.SetActive(true);
        lastWeekSelect_.SetActive(false);
        UIExtend.CCRemoveAllChildren(conter_);
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnweekClick());
    }
    IEnumerator OnweekClick()
    {
        var getAppearanceCards = new GetWinGoldenAwardsDayRank();
        yield return StartCoroutine(getAppearanceCards.sync());
        // On a server error the coroutine stops with the list already cleared and the title and
        // tip unchanged.
        if (getAppearanceCards.hasServerError == true)
        {
            yield break;
        }
        getAppearanceCards.syncToMemory();
        titleText_.text = "今日彩金";
        if (getAppearanceCards.rankList != null && getAppearanceCards.rankList.Length > 0)
        {
            load(getAppearanceCards.rankList);
        }
        else
        {
            tip_.gameObject.SetActive(true);
            tip_.text = "暂无PK赛今日排行信息！";
        }
    }

    void lastWeekClick()
    {
        weekSelect_.SetActive(false);
        lastWeekSelect_.SetActive(true);
        UIExtend.CCRemoveAllChildren(conter_);
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(OnlastweekClick());
    }
    IEnumerator OnlastweekClick ()
    {
        var getAppearanceCards = new GetWinGoldenAwardsSumRank();
        yield return StartCoroutine(getAppearanceCards.sync());
        if (getAppearanceCards.hasServerError == true)
        {
            yield break;
        }
        getAppearanceCards.syncToMemory();
        titleText_.text = "累计彩金";
        if (getAppearanceCards.rankList != null && getAppearanceCards.rankList.Length > 0)
        {
            load(getAppearanceCards.rankList);
        }
        else
        {
            tip_.gameObject.SetActive(true);
            tip_.text = "暂无PK赛累计排行信息！";
        }
    }

    /// <summary>
    /// rankPKMatchListInfo_ is stored before Init because scheduleonInitializeItem reads it by
    /// index; the scrollbar is set to 1 and the tip hidden before rows appear.
    /// </summary>
    void load(RankPKMatchListInfo[] list)
    {
        bar_.value = 1f;
        tip_.gameObject.SetActive(false);
        rankPKMatchListInfo_ = list;
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        warpContent.onInitializeItem = scheduleonInitializeItem;
        warpContent.Init(rankPKMatchListInfo_.Length);
    }

    void scheduleonInitializeItem(GameObject go, int dataIndex)
    {
        // go is the row object the warp content hands over, and its RankPKMatchInfo shows the
        // entry at dataIndex.
        go.transform.GetComponent<RankPKMatchInfo>().load(rankPKMatchListInfo_[dataIndex]);
    }
}
