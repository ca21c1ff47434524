/*
 * Fetches the one-on-one ranking and prepends the player's club when it has a positive rank. The
 * combined array goes to a DFCUIWarpContent, which creates row views on demand. The warp content
 * calls onInitializeItem with an index into allOneOnOneRankList, so that array must be built
 * before Init is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneOnOneRankBorad : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Scrollbar scrollbar_;
    [SerializeField]
    private Text tip_;
    [SerializeField]
    private RectTransform conter_;

    /// <summary>
    /// 排行榜信息
    /// </summary>
    PRIVORAOneOnOneClub[] rankInfoList;

    /// <summary>
    /// 俱乐部自己排名信息
    /// </summary>
    PRIVORAOneOnOneClub selfRankInfo;
    DFCUIWarpContent warpContent;
    PRIVORAOneOnOneClub[] allOneOnOneRankList;
    IEnumerator reloadQualiyingIEnumerator_;
    void OnEnable()
    {
            StartCoroutine(IELoadData());
    }

    /// <summary>
    /// A server error ends loading and leaves the board as it was.
    /// </summary>
    IEnumerator IELoadData()
    {
        var needDailyInstance = new PRIVORAGetOneOnOneRankListWrapper();
        yield return StartCoroutine(needDailyInstance.sync());
        if (needDailyInstance.hasServerError)
        {
            yield break;
        }
        needDailyInstance.syncToMemory();
        rankInfoList = needDailyInstance.rankList;
        selfRankInfo = needDailyInstance.clubRankInfo;
        Load(rankInfoList, selfRankInfo);
    }

    private void Load(PRIVORAOneOnOneClub[] rankInfoList, PRIVORAOneOnOneClub selfRankInfo)
    {
        // The previous load coroutine is stopped before a new one starts, so only one rebuild runs
        // at a time.
        if (reloadQualiyingIEnumerator_ != null)
        {
            StopCoroutine(reloadQualiyingIEnumerator_);
        }
        reloadQualiyingIEnumerator_ = IELoad(rankInfoList, selfRankInfo);
        StartCoroutine(reloadQualiyingIEnumerator_);
    }

    IEnumerator IELoad(PRIVORAOneOnOneClub[] rankInfoList, PRIVORAOneOnOneClub selfRankInfo)
    {

        var conter = conter_;
        UIDFCExtend.PRIVORARemoveAllChildren(conter);
        // The tip appears only when the club has a negative rank and the list is empty. A rank of
        // 0 with an empty list shows neither the tip nor any rows.
        if (selfRankInfo.rank < 0 && (rankInfoList.Length < 1) ) //自己没排名也没有排行榜
        {
            tip_.gameObject.SetActive(true);
            yield break;
        }
        tip_.gameObject.SetActive(false);
        var tempList = new List<PRIVORAOneOnOneClub>();
        // For example, a self rank of 12 and 50 listed clubs give 51 entries, with index 0 holding
        // the player's own club.
        if (selfRankInfo.rank > 0)
        {
            tempList.Add(selfRankInfo);
        }

        for (int i = 0; i < rankInfoList.Length; i++)
        {
            tempList.Add(rankInfoList[i]);
        }
        allOneOnOneRankList = tempList.ToArray();

        // The scrollbar is set to value 1 before the rebuild, so a reload does not keep the
        // previous scroll position.
        scrollbar_.value = 1;
        warpContent = gameObject.transform.GetComponentInChildren<DFCUIWarpContent>();
		// Existing children of the warp content are removed so that Init starts from empty
		// content.
		UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content);
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(allOneOnOneRankList.Length);
    }


    /// <summary>
    /// Called for each view the warp content shows or recycles, so every call reloads the whole row
    /// from dataIndex.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex)
    { 
        var item = go.transform.GetComponent<PRIVORAOneOnOneRankItem>();
        item.load(allOneOnOneRankList[dataIndex], false);
        // 第一个项特殊处理个人信息
        if (dataIndex == 0 && selfRankInfo.rank > 0)
        {
            // This is reached only when the player's entry was prepended, so index 0 is the
            // player's own club and gets the self background.
            item.load(allOneOnOneRankList[dataIndex], true);
        }
    }
}
