/*
 * Fills a rank panel with rows. load hides every title and shows the no-data text only when the
 * array is null or empty. Indexes 0 and 3 get their own message. It then starts Show, which clears
 * Content_ and adds one item per entry.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankLoadingGroup : PRIVORARankHomePageGroup
{
    public override void load(int index, PRIVORAHomePageRankData[] homePageRankData, bool FromRankBoard = true, bool TacticianCup = false)
    {
        index_ = index;
        // Every title starts hidden, and nothing in this override turns any of them back on.
        for (int i = 0; i < this.Title_.Length; i++)
        {
            this.Title_[i].SetActive(false);
        }

        this.NoData_.gameObject.SetActive(homePageRankData == null || homePageRankData.Length == 0);

        // Only indexes 0 and 3 replace the message; any other index keeps whatever text NoData_
        // already holds.
        switch (index_)
        {
            case 0:
                this.NoData_.text = "暂无个人排行";
                break;

            case 3:
                this.NoData_.text = "暂无公会排行";
                break;
        }

        StartCoroutine(this.Show(index, homePageRankData));
    }

    protected override IEnumerator Show(int groupIndex, PRIVORAHomePageRankData[] homePageRankData)
    {
        UIDFCExtend.PRIVORARemoveAllChildren(this.Content_);
        // A null array stops after the clear, which leaves the panel empty.
        if (homePageRankData == null)
        {
            yield break;
        }
        var homePageRankDataLength = homePageRankData.Length;
        for (int i = 0; i < homePageRankDataLength; i++)
        {
            CMM.current.ui.show<PRIVORARankHomePageItem>("Prefabs/UI/Rank/", this.Content_).loadingShow(homePageRankData[i]);
            // One row is added per frame, so a long list fills in over several frames.
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// The override is empty, so a click on this group does nothing.
    /// </summary>
    protected override void OnWatchClick()
    {
    }
}
