/*
 * Fills a rank list: load hides every title and shows NoData_ when the array is null or empty,
 * then Show recreates one RankHomePageItem per entry, adding one row per frame.
 */
using UnityEngine;
using System.Collections;
public class RankLoadingGroup : RankHomePageGroup
{
    public override void load(int index, HomePageRankData[] homePageRankData, bool FromRankBoard = true, bool TacticianCup = false )
    {
        index_ = index;
        for(int i=0;i<Title_.Length;i++)
        {
            Title_[i].SetActive(false);
        }

        NoData_.gameObject.SetActive(homePageRankData == null || homePageRankData.Length == 0);
        // Only indices 0 and 3 set their own empty-list text; other indices keep the current text.
        switch (index_)
        {
            case 0:
                NoData_.text = "暂无世界排行";
                break;
            case 3:
                NoData_.text = "暂无公会排行";
                break;
        }

        StartCoroutine(Show(index, homePageRankData));
    }
    protected override IEnumerator Show(int groupIndex, HomePageRankData[] homePageRankData)
    {
        UIExtend.CCRemoveAllChildren(Content_);
        if (homePageRankData == null)
        {
            yield break;
        }
        for (int i = 0, max = homePageRankData.Length; i < max; i++)
        {
            var cell = CMM.current.ui.show<RankHomePageItem>(Content_);
            cell.loadingShow(homePageRankData[i]);
            // Waiting after each row spreads item creation over frames.
            yield return new WaitForEndOfFrame();
        }
    }

    protected override void OnWatchClick()
    {

    }
}
