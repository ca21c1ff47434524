/*
 * Builds a home-page ranking panel from two server-fetched groups shown under Content_. Every
 * enable clears the panel and runs LoadData. That fetches the qualify ranking into key 0 of
 * HomePageData, then the society ranking into key 1, and only after both finish does Show create
 * the group views. HomePageData is made once in Awake and lasts across disable and enable, so a
 * key already present is never fetched again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARankHomePageBoard : MonoBehaviour
{
    [SerializeField]
    private RectTransform Content_;

    private Dictionary<int, PRIVORAHomePageRankData[]> HomePageData;

    private void Awake()
    {
        HomePageData = new Dictionary<int, PRIVORAHomePageRankData[]>();
    }

    private void OnEnable()
    {
        StartCoroutine(LoadData());
    }

    private void Start()
    {
        UIDFCExtend.PRIVORAPlayRightAnimator(transform);
    }

    protected System.Collections.IEnumerator LoadData()
    {
        UIDFCExtend.PRIVORARemoveAllChildren(Content_);

        yield return StartCoroutine(LoadData(HomePageData));

        yield return StartCoroutine(LoadSocietyData(HomePageData));

        yield return StartCoroutine(Show(HomePageData));
    }

    /// <summary>
    /// Keeps the entry for key 0. An empty or missing list is stored as null, so "no data" is
    /// cached too and not requested again. A server error stores nothing, so the next enable tries
    /// again.
    /// </summary>
    protected System.Collections.IEnumerator LoadData(Dictionary<int, PRIVORAHomePageRankData[]> HomePageData)
    {
        if (HomePageData.ContainsKey(0))
        {
            yield break;
        }
        PRIVORAGetAllShortRankListWrapper wrapper = new PRIVORAGetAllShortRankListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.qualifyRankList != null && wrapper.qualifyRankList.Length > 0)
        {
            var homePageRankData = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORAHomePageRankData>(wrapper.qualifyRankList, wrapper.clubRankInfo);
            HomePageData.Add(0, homePageRankData);
        }
        else
        {
            HomePageData.Add(0, null);
        }
    }
    /// <summary>
    /// Mirrors the key 0 loader for key 1: null is cached for an empty society list, and nothing is
    /// stored on a server error.
    /// </summary>
    protected System.Collections.IEnumerator LoadSocietyData(Dictionary<int, PRIVORAHomePageRankData[]> HomePageData)
    {
        if (HomePageData.ContainsKey(1))
        {
            yield break;
        }
        PRIVORAGetSocietyRankListWrapper wrapper = new PRIVORAGetSocietyRankListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError == true)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.societyRanklist != null && wrapper.societyRanklist.Length > 0)
        {
            PRIVORAHomePageRankData[] homePageRankData = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORASocietyRankData>(wrapper.societyRanklist, wrapper.selfInfo);
            HomePageData.Add(1, homePageRankData);
        }
        else
        {
            HomePageData.Add(1, null);
        }
    }

    private System.Collections.IEnumerator Show(Dictionary<int, PRIVORAHomePageRankData[]> homePageData)
    {
        // Both groups are created even when a fetch failed, and a group whose key is missing is
        // never loaded and keeps its prefab state. Yielding a frame after each group spreads the
        // instancing over frames.
        int allGroupCount = 2;
        for (int i = 0; i < allGroupCount; i++)
        {
            PRIVORARankHomePageGroup group = CMM.current.ui.show<PRIVORARankHomePageGroup>("Prefabs/UI/Rank/", Content_);

            if (homePageData.ContainsKey(i))
            {
                group.load(i, homePageData[i]);
            }

            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
}
