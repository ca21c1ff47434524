/*
 * Drives the loading screen. Start may pick a random champion to show behind the bar, then resets
 * the shared CMM loading counter and picks a random cap. LateUpdate then advances that counter by
 * one each frame and draws it on the bar. RandomChampion feeds the type ids collected by
 * GetChampionType into GetRandomChampion and stores the result on the player club.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UniLinq;

public class LoadingBoard : MonoBehaviour
{
    [SerializeField]
    protected CCLoadingBar loadingBar_;

    [SerializeField]
    protected Button tempButon;

    [SerializeField]
    protected ChampionsBgSwitch championsBgSwitch_;

    [SerializeField]
    protected Text firstMemo_;

    [SerializeField]
    protected string[] firstText_;

    /// <summary>
    /// Cap for the counter in LateUpdate. Start replaces it with a value from 80 to 89, because
    /// Random.Range excludes the int upper bound.
    /// </summary>
    int progress = 90;

    /// <summary>
    /// Tells GetChampionType which champion field to collect, so it must be set before each call.
    /// </summary>
    bool randomAllMoth = false;

    void Start()
    {
        if (GM.current.playerClub != null &&
            GM.current.playerClub.enterGame &&
            CMM.current.uiStay != null &&
            GM.current.playerClub.ShowLoadingRank())
        {
            // RandomChampion must run first, because it sets randomAllMoth and randomChampion,
            // which are copied to the club and used below.
            RandomChampion();
            GM.current.playerClub.randomAllMoth = randomAllMoth;

            championsBgSwitch_.ShowBg(GM.current.playerClub.randomChampionMatch, GM.current.playerClub.randomChampion);

            // A ChampionsBoard is added only if none is already under uiStay, so repeated Start
            // calls do not stack boards.
            if (CMM.current.uiStay.GetComponentInChildren<ChampionsBoard>() == null)
            {
                CMM.current.ui.show<ChampionsBoard>(CMM.current.uiStay.gameObject.transform).LoadData(randomAllMoth);
            }
        }

        tempButon.onClick.AddListener(ontempButonclick);
        CMM.current.loadingProgress = 0;
        GM.current.buildLoadingMemo();
        progress = UnityEngine.Random.Range(80, 90);
    }

    public void loadFirstDate()
    {
        StartCoroutine(IEFirst());
    }

    IEnumerator IEFirst()
    {
        if (CMM.current.isFirstForGM && firstMemo_ != null)
        {
            // firstText_ must not be empty here, or the index is out of range.
            firstMemo_.text = firstText_[UnityEngine.Random.Range(0, firstText_.Length)];
        }
        yield return new WaitForSeconds(0.8f);
    }

    void RandomChampion()
    {
        // Range(9, 11) yields 9 or 10, so each branch is taken about half the time.
        if (UnityEngine.Random.Range(9, 11) == 9)
        {
            List<int> list = new List<int>();
            randomAllMoth = false;
            ChampionData[] cds = GM.current.playerClub.championClubs;
            // The club and society lists are merged into one list without duplicates.
            list = GetChampionType(ref list, cds);

            cds = GM.current.playerClub.championSocietys;
            list = GetChampionType(ref list, cds);

            GM.current.playerClub.randomChampionMatch = ChampionType.CupMatch;
            GetRandomChampion(list);
        }
        else
        {

            randomAllMoth = true;
            List<int> list = new List<int>();
            ChampionData[] cds = GM.current.playerClub.championAllClubs;
            list = GetChampionType(ref list, cds);

            cds = GM.current.playerClub.championAllSocietys;
            list = GetChampionType(ref list, cds);

            GetRandomChampion(list);

            int type = UnityEngine.Random.Range(9, 11);
            ChampionClub[] champion_cs = GM.current.playerClub.championAllClubs.Where(a =>
                            {
                                return a.getChampionType == GM.current.playerClub.randomChampion;
                            }).ToArray();

            ChampionSociety[] champion_so = GM.current.playerClub.championAllSocietys.Where(a =>
            {
                return a.getChampionType == GM.current.playerClub.randomChampion;
            }).ToArray();

            // The roll is always 9 or 10, so the match is CupMatch in every case. randomAllMoth
            // ends false only when no entry in championAllClubs has the picked champion type.
            if (type == 9 && champion_cs != null && champion_cs.Length > 0)
            {
                GM.current.playerClub.randomChampionMatch = ChampionType.CupMatch;
            }
            else if (type == 10 && champion_cs != null && champion_cs.Length > 0)
            {
                GM.current.playerClub.randomChampionMatch = ChampionType.CupMatch;
            }
            else
            {
                randomAllMoth = false;
                GM.current.playerClub.randomChampionMatch = ChampionType.CupMatch;
            }
        }
    }

    public List<int> GetChampionType(ref List<int> typeList, ChampionData[] championDatas)
    {
        if (championDatas != null && championDatas.Length > 0)
        {
            int i = 0, l = championDatas.Length;
            for (; i < l; i++)
            {
                // In all-month mode every entry's getChampionType value is kept; otherwise only
                // championType values 7, 8 or 9 are kept.
                if (randomAllMoth)
                {
                    if (!typeList.Contains((int)championDatas[i].getChampionType))
                    {
                        typeList.Add((int)championDatas[i].getChampionType);
                    }
                }
                else
                {
                    if (!typeList.Contains(championDatas[i].championType) && championDatas[i].championType > 6 && championDatas[i].championType < 10)
                    {
                        typeList.Add(championDatas[i].championType);
                    }
                }
            }
        }
        // The same list that was passed in is returned. A null or empty array leaves it unchanged.
        return typeList;
    }


    void GetRandomChampion(List<int> typeList)
    {
        if (typeList.Count > 0)
        {
            // For example, a list of {7, 9} gives index 0 or 1, so champion type 7 or 9.
            int index = UnityEngine.Random.Range(0, typeList.Count);
            int typeid = typeList[index];
            GM.current.playerClub.randomChampion = (CupMatchChampionsType)typeid;
        }
        else
        {
            GM.current.playerClub.randomChampion = CupMatchChampionsType.None;
        }
    }

    void LateUpdate()
    {
        // With progress 85, the bar shows 0 up to 85 over 86 frames, and the counter stops at 86.
        if (CMM.current.loadingProgress <= progress)
        {
            loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100f);
            CMM.current.loadingProgress++;
        }
    }

    private void ontempButonclick()
    {
    }


}
