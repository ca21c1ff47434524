/*
 * Fills the champions view with two rank lists. Loading shows the rank content, clears the main
 * container and shows it while hiding the year, season and month containers. It then reads the
 * qualify rank list and the society list from the player club, passing 10 as the count argument
 * each time, and loads them into the first and second loading groups. LoadData ignores its flag
 * and always reloads both lists.
 */
using UnityEngine;

public class PRIVORAChampionsBoard : MonoBehaviour
{
        [SerializeField]
        private RectTransform content_;

        [SerializeField]
        private RectTransform contentYear_;

        [SerializeField]
	private RectTransform contentSeason_;

        [SerializeField]
	private RectTransform contentMonth_;

        [SerializeField]
	private PRIVORARankLoadingGroup rankHomePageGroup1_;

        [SerializeField]
	private PRIVORARankLoadingGroup rankHomePageGroup2_;

        [SerializeField]
        private GameObject rankContent;

        private void Start()
        {
        }

        //刷新
        public void LoadData(bool randomAllMoth)
        {
                this.LoadRankData();
        }

        //加载所有数据
        protected void LoadRankData()
	{
		rankContent.SetActive(true);
                // Old children are removed first so entries from an earlier load don't stay in the
                // container.
                content_.CCRemoveAllChildren();
		content_.gameObject.SetActive(true);
		contentYear_.gameObject.SetActive(false);
		contentSeason_.gameObject.SetActive(false);
		contentMonth_.gameObject.SetActive(false);

                LoadWorldlisthData();
                LoadSocietyData();
	}

        //世界排行榜
        protected void LoadWorldlisthData()
	{
                PRIVORAHomePageRankData[] list = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORAHomePageRankData>(DFCGM.current.PRIVORAPlayerClub.LoadingQualifyRankList, null, true, 10);
		rankHomePageGroup1_.gameObject.SetActive(true);
		rankHomePageGroup1_.load(0, list, true, false);
	}

        protected void LoadSocietyData()
        {
                // The society data is requested with its own type but handled as the same
                // home-page rank array as the world list.
                PRIVORAHomePageRankData[] list = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORASocietyRankData>(DFCGM.current.PRIVORAPlayerClub.LoadingSocietyList, null, true, 10);
		rankHomePageGroup2_.gameObject.SetActive(true);
		rankHomePageGroup2_.load(3, list, true, false);
        }
}
