/*
 * Qualifying ranking panel: each time it is enabled it requests the ranking, lets the wrapper
 * store it in the shared player club, reads it back and builds a recycled list through
 * DFCUIWarpContent. The player's own entry, when its rank is positive, is put first so index 0 can
 * be highlighted. Only one build coroutine runs at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualiyingRankBorad : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Scrollbar scrollbar_;

    [SerializeField]
    private Text tip_;

    [SerializeField]
    private RectTransform conter_;

    private IEnumerator reloadQualiyingIEnumerator_;
    private PRIVORAQualifyingClub[] rankInfoList;
    private PRIVORAQualifyingClub selfRankInfo;
    private DFCUIWarpContent warpContent;
    private PRIVORAQualifyingClub[] allRankQualifInfoList;

    void OnEnable()
    {
        weekClick();
    }


    private void weekClick()
    {
        StartCoroutine(OnweekClick());
    }

    IEnumerator OnweekClick()
    {
        var reloadDataWrapper = new PRIVORAGetQualifyRankListWrapper();
        yield return StartCoroutine(reloadDataWrapper.sync());
        // On a server error nothing is rebuilt, so the panel keeps whatever rows it already had.
        if (reloadDataWrapper.hasServerError)
        {
            yield break;
        }
        reloadDataWrapper.syncToMemory();

        rankInfoList = DFCGM.current.PRIVORAPlayerClub.rankInfoList;
        selfRankInfo = DFCGM.current.PRIVORAPlayerClub.selfRankInfo;
        load(rankInfoList, selfRankInfo);
    }

    void load(PRIVORAQualifyingClub[] rankInfoList, PRIVORAQualifyingClub selfRankInfo)
    {
        // Stopping the previous build keeps two quick reloads from filling the same containers at
        // once.
        if (reloadQualiyingIEnumerator_ != null)
            StopCoroutine(reloadQualiyingIEnumerator_);
        reloadQualiyingIEnumerator_ = IELoad(rankInfoList, selfRankInfo);
        StartCoroutine(reloadQualiyingIEnumerator_);
    }

    private IEnumerator IELoad(PRIVORAQualifyingClub[] rankInfoList, PRIVORAQualifyingClub selfRankInfo)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(conter_);

        // The tip shows only when there is no negative-rank own entry exception and no listed
        // club; a rank of exactly 0 passes this check but is not added below, since that test
        // needs rank above 0.
        if (selfRankInfo.rank < 0 && rankInfoList.Length<1)
        {
            tip_.gameObject.SetActive(true);
            yield break;
        }

        tip_.gameObject.SetActive(false);

        var rankInfoListList = new System.Collections.Generic.List<PRIVORAQualifyingClub>();

        // Example: with own rank 5 and 20 listed clubs, the warp list gets 21 items with the own
        // entry at index 0.
        if (selfRankInfo.rank > 0)
        {
            rankInfoListList.Add(selfRankInfo);
        }
        for (int i = 0; i < rankInfoList.Length; i++)
        {
            rankInfoListList.Add(rankInfoList[i]);
        }
        allRankQualifInfoList = rankInfoListList.ToArray();

        scrollbar_.value = 1;
        warpContent = GetComponentInChildren<DFCUIWarpContent>();
        UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content);
        warpContent.onInitializeItem = new DFCUIWarpContent.OnInitializeItem(onInitializeItem);
        warpContent.Init(allRankQualifInfoList.Length);
    }

    private void onInitializeItem(GameObject go, int dataIndex)
    {
        var trans = go.transform;

        var value = trans.GetComponent<PRIVORARankQualifInfo>();
        value.load(allRankQualifInfoList[dataIndex], false);

        // Index 0 is reloaded with the highlight flag only when the own entry was prepended; this
        // reads the selfRankInfo field, which OnweekClick sets before load, so it agrees with the
        // test used in IELoad.
        if (dataIndex == 0 && selfRankInfo.rank > 0)
        {
            value.load(allRankQualifInfoList[dataIndex], true);
        }
    }
}
