/*
 * Fetches the society ranking of the player's server each time the board is enabled and fills
 * conter_ with PRIVORARankSociety rows. The player's own society is pinned at the top. Loading
 * runs as a single tracked coroutine that every load call restarts, and rows are added one per
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildRankingsBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    private Text tip_;
    [SerializeField]
    private RectTransform conter_;

    private PRIVORASocietyRankData myRankMyServer_;
    private PRIVORASocietyRankData[] rankDataMyServer_;
    private IEnumerator reloadGuildRankIEnumerator_;
    void Awake()
    {
    }
    /// <summary>
    /// Every enable refetches the list and plays the button sound through myServerGuildClick.
    /// </summary>
    void OnEnable()
    {
        myServerGuildClick();
    }

    private IEnumerator GuildRankings()
    {
        var data = new PRIVORAGetSocietyRankListWrapper();
        yield return StartCoroutine(data.sync());
        // On a server error the coroutine stops, and the rows and tip built earlier stay as they
        // were.
        if (data.hasServerError)
        {
            yield break;
        }
        data.syncToMemory();
        rankDataMyServer_ = data.societyRanklist;
        myRankMyServer_ = data.selfInfo;
        // The tip shows when the list is null or empty; its text is set in either case.
        tip_.gameObject.SetActive(rankDataMyServer_ == null || rankDataMyServer_.Length == 0);
        tip_.text = DFCI.DFClocalize("没有本服公会排行信息！");
        load(rankDataMyServer_, myRankMyServer_);
    }

    private void myServerGuildClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(GuildRankings());
    }

    public void load(PRIVORASocietyRankData[] rankData, PRIVORASocietyRankData selfRankData)
    {
        // Stopping the previous IELoad first keeps two loads from adding rows into the same
        // container.
        if (reloadGuildRankIEnumerator_ != null)
        {
            StopCoroutine(reloadGuildRankIEnumerator_);
        }
        reloadGuildRankIEnumerator_ = IELoad(rankData, selfRankData);
        StartCoroutine(reloadGuildRankIEnumerator_);
    }

    IEnumerator IELoad(PRIVORASocietyRankData[] rankData, PRIVORASocietyRankData selfRankData)
    {
        RectTransform conter = conter_;
        UIExtend.CCRemoveAllChildren(conter);
        if (rankData != null)
        {

            // The self row is added only when rankData is not null and the player's society has a
            // positive rank.
            if(selfRankData != null && selfRankData.rank > 0)
            {
                CMM.current.ui.show<PRIVORARankSociety>("Prefabs/UI/Rank/", conter).loadSocietyData(selfRankData, PRIVORASocietyPos.Pos_First); ;
            }
            for (int i = 0; i < rankData.Length; i++)
            {
                CMM.current.ui.show<PRIVORARankSociety>("Prefabs/UI/Rank/", conter).loadSocietyData(rankData[i], PRIVORASocietyPos.Pos_Normal);
                // Waiting one frame per row spreads the instantiation over frames instead of
                // creating the whole list at once.
                yield return new WaitForEndOfFrame();
            }

        }
    }
}
