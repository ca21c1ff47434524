/*
 * Drives a champions panel that shows either a grid of past champion slots or a current-champion
 * card with two rank lists. LoadData picks the mode: the grid path clears the year, season and
 * month containers and fills one of them with 1, 4 or 12 ChampionsCupItem slots, while the rank
 * path shows one ChampionsItem and loads world and society rankings into the two RankLoadingGroup
 * fields. Both paths read the period filter GM.current.playerClub.randomChampion, so it must be
 * set before LoadData is called.
 */
using IFix.Core;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChampionsBoard : MonoBehaviour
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
    private RankLoadingGroup rankHomePageGroup1_;
    [SerializeField]
    private RankLoadingGroup rankHomePageGroup2_;
    [SerializeField]
    private GameObject rankContent;
    #region MonoBehaviour
    void Start()
    {
    }
    #endregion
    #region mehtod
    /// <summary>
    /// A true flag builds the champion slot grid through a coroutine; false builds the current
    /// champion card and rank lists directly.
    /// </summary>
    public void LoadData(bool randomAllMoth)
    {
        if (randomAllMoth)
        {
            StartCoroutine(LoadChampionData());
        }
        else
        {
            LoadRankData();
        }
    }
    IEnumerator LoadChampionData()
    {
        // Hides the rank view and shows all three period containers, then empties them so repeated
        // calls do not stack old items on top of new ones.
        rankContent.SetActive(false);
        content_.gameObject.SetActive(false);
        contentYear_.gameObject.SetActive(true);
        contentSeason_.gameObject.SetActive(true);
        contentMonth_.gameObject.SetActive(true);
        UIExtend.CCRemoveAllChildren(contentYear_);
        UIExtend.CCRemoveAllChildren(contentSeason_);
        UIExtend.CCRemoveAllChildren(contentMonth_);
        // Only one container is filled, chosen by the period: Year gives 1 slot, Season 4 and
        // Month 12. Month uses club data unless the match type is SocietyLeagueMatch, which uses
        // society data, or CupMatch, which matches no branch and leaves the containers empty.
        if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Year)
        {
            yield return StartCoroutine(loadDataPerson(contentYear_, 1));
        }
        else if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Season)
        {
            yield return StartCoroutine(loadDataPerson(contentSeason_, 4));
        }
        else if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Month &&
            GM.current.playerClub.randomChampionMatch != ChampionType.SocietyLeagueMatch &&
            GM.current.playerClub.randomChampionMatch != ChampionType.CupMatch)
        {
            yield return StartCoroutine(loadDataPerson(contentMonth_, 12));
        }
        else if (GM.current.playerClub.randomChampion == CupMatchChampionsType.Month &&
            GM.current.playerClub.randomChampionMatch == ChampionType.SocietyLeagueMatch)
        {
            yield return StartCoroutine(loadDataSociety(contentMonth_, 12));
        }
        yield return null;
    }
    /// <summary>
    /// 加载公会数据
    /// </summary>
    IEnumerator loadDataSociety(RectTransform content, int length)
    {
        // Keeps only societies whose period equals the current filter, in source order; the last
        // element's month type later decides which slot is highlighted.
        ChampionSociety[] championSocietys = (GM.current.playerClub.championAllSocietys.Where((ChampionSociety a) => { return a.getChampionType == GM.current.playerClub.randomChampion; })).ToArray();
        int championSocietysLength = championSocietys.Length;

        for (int i = 0; i < length; i++)
        {
            ChampionsCupItem championsCupItem = null;
            // The item prefab follows the period filter, not the content container passed in.
            switch (GM.current.playerClub.randomChampion)
            {
                case CupMatchChampionsType.Month:
                    championsCupItem = CMM.current.ui.show<MonthChampionsCupItem>(content);
                    break;
                case CupMatchChampionsType.Season:
                    championsCupItem = CMM.current.ui.show<SeasonChampionsCupItem>(content);
                    break;
                case CupMatchChampionsType.Year:
                    championsCupItem = CMM.current.ui.show<YearChampionsCupItem>(content);
                    break;
                default:
                    break;
            }
            bool currentData = false;
            int currentindex = 0;
            // Scans every entry, so when several share a slot number the last one wins. Example
            // with month types [1, 3] and length 12: slot 1 gets entry 0, slot 3 gets entry 1 and
            // is highlighted because the last entry's month is 3, and the other ten slots get
            // placeholders.
            for (int j = 0; j < championSocietysLength; j++)
            {
                if ((i + 1) == championSocietys[j].getMonthType)
                {
                    currentData = true;
                    currentindex = j;
                }
            }
            if (currentData)
            {
                championsCupItem.loadData(championSocietys[currentindex], championSocietys[championSocietysLength - 1].getMonthType == (i + 1));
            }
            else
            {
                // No champion for this slot, so the item only shows its period title.
                championsCupItem.loadData(i + 1);
            }
        }
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// 加载联赛数据
    /// </summary>
    IEnumerator loadDataPerson(RectTransform content, int length)
    {
        // Same filter as the society loader, applied to club champions.
        ChampionClub[] championClubs = (GM.current.playerClub.championAllClubs.Where(a => { return a.getChampionType == GM.current.playerClub.randomChampion; })).ToArray();
        int championClubLength = championClubs.Length;

        for (int i = 0; i < length; i++)
        {
            ChampionsCupItem championsCupItem = null;
            switch (GM.current.playerClub.randomChampion)
            {
                case CupMatchChampionsType.Month:
                    championsCupItem = CMM.current.ui.show<MonthChampionsCupItem>(content);
                    break;
                case CupMatchChampionsType.Season:
                    championsCupItem = CMM.current.ui.show<SeasonChampionsCupItem>(content);
                    break;
                case CupMatchChampionsType.Year:
                    championsCupItem = CMM.current.ui.show<YearChampionsCupItem>(content);
                    break;
                default:
                    break;
            }
            bool currentData = false;
            int currentindex = 0;
            // Same last-match-wins scan as the society loader, keyed on each club's slot number.
            for (int j = 0; j < championClubLength; j++)
            {
                if ((i + 1) == championClubs[j].getMonthType)
                {
                    currentData = true;
                    currentindex = j;
                }
            }
            if (currentData)
            {
                // The highlight goes to the last club's slot, except in Year mode where the single
                // slot is never highlighted.
                championsCupItem.loadData(championClubs[currentindex], championClubs[championClubLength - 1].getMonthType == (i + 1) && (GM.current.playerClub.randomChampion != CupMatchChampionsType.Year));
                currentData = false;
            }
            else
            {
                championsCupItem.loadData(i + 1);
            }
        }
        yield return new WaitForEndOfFrame();
    }
    public ChampionData GetChampionData(ChampionData[] championDatas)
    {
        // Returns the first entry whose championType equals the current period filter cast to int,
        // or null for a null or empty array or when none matches.
        if (championDatas != null && championDatas.Length > 0)
        {
            for (int i = 0, length = championDatas.Length; i < length; i++)
            {
                if (championDatas[i].championType == (int)GM.current.playerClub.randomChampion)
                {
                    return championDatas[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 如果是启动的 则加载最新的。
    /// </summary>
    protected void LoadRankData()
    {
        // Mirror of the grid setup: shows the rank content and the single card container, clears
        // that container and hides the three period containers.
        rankContent.SetActive(true);
        UIExtend.CCRemoveAllChildren(content_);
        content_.gameObject.SetActive(true);
        contentYear_.gameObject.SetActive(false);
        contentSeason_.gameObject.SetActive(false);
        contentMonth_.gameObject.SetActive(false);
        // The as cast yields null when no entry matches or the entry is not a ChampionClub, and
        // ChampionsItem then shows its empty state.
        ChampionClub championClub = GetChampionData(GM.current.playerClub.championClubs) as ChampionClub;
        CMM.current.ui.show<ChampionsItem>(content_).loadData(championClub);
        LoadWorldlisthData();
        LoadSocietyData();
    }
    protected void LoadWorldlisthData()
    {
        // Loads the world ranking into the first group under the World rank type.
        HomePageRankData[] rankWorld = GM.current.playerClub.GetHomePageRankData<RankWorldListInfo>(GM.current.playerClub.LoadingWorldList, null, true, 10);
        rankHomePageGroup1_.gameObject.SetActive(true);
        rankHomePageGroup1_.load((int)HomePageRankType.World, rankWorld);
    }
    protected void LoadSocietyData()
    {
        // Despite the local name, this is the society ranking, shown in the second group under the
        // Grade rank type.
        HomePageRankData[] rankWorld = GM.current.playerClub.GetHomePageRankData<RankData>(GM.current.playerClub.LoadingSocietyList, null, true, 10);
        rankHomePageGroup2_.gameObject.SetActive(true);
        rankHomePageGroup2_.load((int)HomePageRankType.Grade, rankWorld);
    }
    #endregion
}
